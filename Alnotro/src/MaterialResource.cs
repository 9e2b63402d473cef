/// <summary>
/// Material resource that only forwards its ResInfo to the base.
/// </summary>
public class MaterialResource : Resource
{
    public MaterialResource( ref ResInfo res )
        :base( ref res )
    {
    }
}
