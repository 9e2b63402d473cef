/// <summary>
/// UI resource that only forwards its ResInfo to the base.
/// </summary>
public class UIResource : Resource
{
    public UIResource( ref ResInfo res )
        :base( ref res )
    {

    }
}
