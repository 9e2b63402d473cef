/// <summary>
/// Manager for ResType.eRT_Bone that builds a BoneResource from each ResInfo.
/// </summary>
public class BoneResourceManager : ResourceManager
{
    public BoneResourceManager() : base(ResType.eRT_Bone)
    {
    }

    protected override Resource CreateResource(ResInfo resInfo)
    {
        return new BoneResource(ref resInfo);
    }
}
