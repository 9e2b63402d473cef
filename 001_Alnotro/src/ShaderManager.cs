using System.Collections.Generic;
using UnityEngine;
using Alnotro;

// Shader 管理器：eShaderRes 的资源 id 对应的 shader
public class ShaderManager : Singleton
{
    public static ShaderManager Inst;
    private ShaderShowEnd m_onShaderLoaded;

    public Dictionary<int, Shader> m_dicShader = new Dictionary<int, Shader>();

    private int minId = (int)eShaderRes.eButtonDark;
    private int maxId = (int)eShaderRes.eMax - 1;
    private int curId = 0;

    public ShaderManager()
        : base(true)
    {
    }

    /// <summary>
    /// Loads the ids of eShaderRes in order. A failed load is skipped, and the callback fires after
    /// the last id.
    /// </summary>
    public void LoadAllShader(ShaderShowEnd loaded)
    {
        m_onShaderLoaded = loaded;
        curId = minId;
        LoadRes(curId);
    }

    private void LoadRes(int resId)
    {
        Client.Inst().m_gameInit.m_curItemNum = curId - minId;
        Client.Inst().m_gameInit.m_maxItemNum = maxId - minId;
        ResourceFactory.Inst.LoadResource((uint)resId, OnShaderLoaded, (re) => { Par(); });
    }

    private void OnShaderLoaded(Resource res)
    {
        if (res == null) return;
        m_dicShader[(int)res.GetResInfo().nResID] = res.m_assertBundle.LoadAsset<Shader>(res.GetResInfo().strName);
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

    // 没有加载的 id 返回 null
    public Shader GetShader(eShaderRes eRes)
    {
        Shader shader;
        m_dicShader.TryGetValue((int)eRes, out shader);
        return shader;
    }
}
