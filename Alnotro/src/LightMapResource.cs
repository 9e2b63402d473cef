/*
 * Holds every Texture2D found in a lightmap asset bundle. SetResource copies them into m_Tex,
 * GetTex hands out that array, and Destroy releases both the textures and the bundle.
 */
using UnityEngine;

public class LightMapResource : Resource
{
    private Texture2D[] m_Tex = null;

    public LightMapResource(ResInfo res)
        : base(ref res)
    {
    }

    public override void Destroy()
    {
        // Destroy keeps the shared count and size totals itself, lowering them by one and by this
        // entry's iSize.
        --m_curTotalNums;
        m_curTotalSize -= m_resInfo.iSize;

        // 释放掉贴图
        if (m_Tex != null)
        {
            foreach (Texture2D t in m_Tex)
                GameObject.DestroyImmediate(t, true);

            m_Tex = null;
        }

        // 卸载资源
        if (m_assertBundle != null)
        {
            m_assertBundle.Unload(true);
            Object.Destroy(m_assertBundle);
            m_assertBundle = null;
        }
    }

    public override bool SetResource(ref WWW www)
    {
        base.SetResource(ref www);

        // An empty bundle gives a zero-length array, which still counts as loaded and valid.
        Object[] tex = m_assertBundle.LoadAllAssets(typeof(Texture2D));
        m_Tex = new Texture2D[tex.Length];
        for(int i = 0; i < tex.Length; ++i)
        {
            m_Tex[i] = (Texture2D)tex[i];
        }
        return true;
    }

    public override bool IsLoad()
    {
        return m_assertBundle != null || m_Tex != null;
    }

    public Texture2D[] GetTex()
    {
        return m_Tex;
    }

    protected override bool IsValildResource()
    {
        return m_Tex != null;
    }
}
