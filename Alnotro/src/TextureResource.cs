/*
 * Takes the bundle's main asset as a Texture2D, exposed through GetTexture and dropped on Destroy.
 */
using UnityEngine;

public class TextureResource : Resource
{
    Texture2D m_Tex = null;

    public TextureResource( ref ResInfo res )
        :base( ref res )
    {
    }

    public override void Destroy()
    {
        base.Destroy();
        m_Tex = null;
    }

    public override bool SetResource(ref WWW www)
    {
        base.SetResource(ref www);

        object tex = m_assertBundle.mainAsset;
        // A main asset of another type makes this cast throw InvalidCastException.
        m_Tex = (Texture2D)tex;
        return true;
    }

    public Texture2D GetTexture()
    {
        return m_Tex;
    }
}
