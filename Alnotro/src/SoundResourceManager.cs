/*
 * Manager for ResType.eRT_Sound that creates a SoundResource from each ResInfo.
 */
using UnityEngine;

public class SoundResourceManager : ResourceManager
{
    public SoundResourceManager():base(ResType.eRT_Sound)
    {

    }

    protected override Resource CreateResource(ResInfo resInfo)
    {
        return new SoundResource(ref resInfo);
    }
}
