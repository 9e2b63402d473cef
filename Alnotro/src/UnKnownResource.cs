/// <summary>
/// Resource class adding nothing beyond handing its ResInfo to the base.
/// </summary>
public class UnKnownResource : Resource
{
    public UnKnownResource( ref ResInfo res ):base( ref res )
    {
    }
}
