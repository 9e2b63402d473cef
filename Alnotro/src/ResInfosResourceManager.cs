/// <summary>
/// Manager for ResType.eRT_ResInfos whose factory wraps each ResInfo in a ResInfosResource.
/// </summary>
public class ResInfosResourceManager : ResourceManager
{
    public ResInfosResourceManager()
        : base(ResType.eRT_ResInfos)
    {
    }

    protected override Resource CreateResource(ResInfo resInfo)
    {
        return new ResInfosResource(ref resInfo);
    }
}
