/// <summary>
/// Manager for ResType.eRT_CsvList whose CreateResource wraps each ResInfo in a CsvListResource.
/// </summary>
public class CsvListResourceManager : ResourceManager
{
    public CsvListResourceManager() : base(ResType.eRT_CsvList)
    {
    }

    protected override Resource CreateResource(ResInfo resInfo)
    {
        return new CsvListResource(ref resInfo);
    }
}
