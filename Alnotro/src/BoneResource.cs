/// <summary>
/// Bone resource that only forwards its ResInfo to the base Resource.
/// </summary>
public class BoneResource : Resource
{
    public BoneResource( ref ResInfo res ):base( ref res )
    {
    }
}
