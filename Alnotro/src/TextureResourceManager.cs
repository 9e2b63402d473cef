/*
 * Manager for ResType.eRT_Tex that wraps each ResInfo in a TextureResource.
 */
using UnityEngine;

public class TextureResourceManager : ResourceManager
{
    public TextureResourceManager():base(ResType.eRT_Tex)
    {
    }

    protected override Resource CreateResource(ResInfo resInfo)
    {
        return new TextureResource(ref resInfo);
    }
}
