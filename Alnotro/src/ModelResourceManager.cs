/// <summary>
/// Manager for ResType.eRT_Model that builds a ModelResource per ResInfo.
/// </summary>
public class ModelResourceManager : ResourceManager
{
    public ModelResourceManager() : base(ResType.eRT_Model)
    {

    }

	protected override Resource CreateResource(ResInfo resInfo)
	{
        return new ModelResource( ref resInfo );
	}
}
