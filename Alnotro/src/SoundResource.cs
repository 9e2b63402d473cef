/*
 * Loads the AudioClip named by strName from the downloaded bundle and returns it through
 * GetAudioClip.
 */
using UnityEngine;

public class SoundResource :Resource
{
    AudioClip m_audioClip = null;

    public SoundResource( ref ResInfo res )
        :base( ref res )
    {

    }

    public override void Destroy()
    {
        base.Destroy();
        m_audioClip = null;
    }

    public override bool IsLoad()
    {
        return null != m_assertBundle;
    }

    public override bool SetResource(ref WWW www)
    {
        base.SetResource(ref www);

        object tex = m_assertBundle.LoadAsset(m_resInfo.strName);
        // A missing asset leaves the clip null, while IsLoad, which checks only the bundle, still
        // reports loaded.
        if (tex != null)
        {
            m_audioClip = (AudioClip)tex;
        }
        return true;
    }

    public AudioClip GetAudioClip()
    {
        return m_audioClip;
    }
}
