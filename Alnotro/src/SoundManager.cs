/*
 * Loads AudioClip resources with IDs 51 through 99 in sequence and caches each clip by resource ID
 * for GetShader to return. Each load's success or failure handler calls Par. Par moves to the next
 * ID, and fires the completion callback when the ID equals maxId. A failed load is therefore
 * skipped rather than ending the chain.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using Alnotro;



// 声音管理器
public class SoundManager : Singleton
{
    public static SoundManager Inst;
    private SoundLoadEnd m_onShaderLoaded;

    public Dictionary<int, AudioClip> m_dicSound = new Dictionary<int, AudioClip>();

    private int minId = 51;
    private int maxId = 99;
    private int curId = 0;

    public SoundManager()
        : base(true)
    {
    }

    public void LoadAllSound(SoundLoadEnd loaded)
    {
        this.m_onShaderLoaded = loaded;
        this.curId = minId;
        LoadRes(curId);
    }

    private void LoadRes(int resId)
    {
        Client.Inst().m_gameInit.m_curItemNum = curId;
        Client.Inst().m_gameInit.m_maxItemNum = maxId;
        ResourceFactory.Inst.LoadResource((uint)resId, OnShaderLoaded, (re) => { Par(); });
    }

    private void OnShaderLoaded(Resource res)
    {
        if (res == null) return;
        Debug.Log("sound name" + res.GetResInfo().strName);

        // The direct cast throws if the asset named after the resource is not an AudioClip.
        AudioClip shader = (AudioClip)res.m_assertBundle.LoadAsset(res.GetResInfo().strName);
        this.m_dicSound[(int)res.GetResInfo().nResID] = shader;

        Par();

    }


    private void Par()
    {
        if (curId == maxId)
        {
            if (m_onShaderLoaded != null) m_onShaderLoaded();
        }
        else
        {
            curId++;
            LoadRes(curId);
        }
    }

    /// <summary>
    /// Returns null for an unknown ID, and also for a stored null clip, which is logged as a
    /// warning.
    /// </summary>
    public AudioClip GetShader(int resId)
    {
        if (!m_dicSound.ContainsKey(resId))
        {
            return null;
        }
        AudioClip shader = m_dicSound[resId];
        if (shader == null)
        {
            Debug.LogWarning("AudioClip is null:" + resId);
        }
        return shader;
    }
 
}
