/// <summary>
/// Manager for ResType.eRT_LightMap that wraps each ResInfo in a LightMapResource.
/// </summary>
public class LightMapResourceManager : ResourceManager
{
    public LightMapResourceManager():base(ResType.eRT_LightMap)
    {

    }

    protected override Resource CreateResource(ResInfo resInfo)
    {
        return new LightMapResource(resInfo);
    }
}
