/// <summary>
/// Manager for ResType.eRT_AttachCompenont whose factory wraps each ResInfo in an
/// AttachCompenontResource.
/// </summary>
public class AttachCompenontResourceManager : ResourceManager
{
    public AttachCompenontResourceManager() : base(ResType.eRT_AttachCompenont)
    {

    }

	protected override Resource CreateResource(ResInfo resInfo)
	{
        return new AttachCompenontResource(ref resInfo);
	}
}
