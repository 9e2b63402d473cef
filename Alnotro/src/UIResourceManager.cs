/// <summary>
/// Manager for ResType.eRT_UI that builds a UIResource from each ResInfo.
/// </summary>
public class UIResourceManager : ResourceManager
{
    public UIResourceManager() : base(ResType.eRT_UI)
    {
    }

    protected override Resource CreateResource(ResInfo resInfo)
    {
        return new UIResource(ref resInfo);
    }
}
