/// <summary>
/// Model resource that only forwards its ResInfo to the base.
/// </summary>
public class ModelResource : Resource
{
    public ModelResource(ref ResInfo res ):base( ref res )
    {
    }
}
