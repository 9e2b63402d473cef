/// <summary>
/// Resource class that adds nothing beyond passing its ResInfo to the base.
/// </summary>
public class AttachCompenontResource : Resource
{
    public AttachCompenontResource( ref ResInfo res ):base( ref res )
    {
    }
}
