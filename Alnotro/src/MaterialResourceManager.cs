/// <summary>
/// Manager for ResType.eRT_Material; CreateResource wraps each ResInfo in a MaterialResource.
/// </summary>
public class MaterialResourceManager : ResourceManager
{
    public MaterialResourceManager() : base(ResType.eRT_Material)
    {
    
    }

    protected override Resource CreateResource(ResInfo resInfo)
    {
        return new MaterialResource(ref resInfo);
    }
}
