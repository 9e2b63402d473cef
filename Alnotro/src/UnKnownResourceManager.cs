/// <summary>
/// Manager for ResType.eRT_UnKnown that builds an UnKnownResource per ResInfo.
/// </summary>
public class UnKnownResourceManager : ResourceManager
{
    public UnKnownResourceManager():base(ResType.eRT_UnKnown)
    {
    }

	protected override Resource CreateResource(ResInfo resInfo)
	{
		return new UnKnownResource( ref resInfo );
	}
}
