using System.Collections.Generic;

/// <summary>
/// Holds the logic singletons by name and drives them in the order they were added.
/// </summary>
public class SingletonManager
{
    public static SingletonManager Inst = new SingletonManager();

    private Dictionary<string, Singleton> m_dicSingleton = new Dictionary<string, Singleton>();
    private List<Singleton> m_listSingleton = new List<Singleton>();

    /// <summary>
    /// A name that is already taken keeps its first singleton.
    /// </summary>
    public void AddSingleton(string name, Singleton single)
    {
        if (m_dicSingleton.ContainsKey(name))
            return;
        m_dicSingleton.Add(name, single);
        m_listSingleton.Add(single);
    }

    // 只移除，不调用 Destroy
    public void RemoveSingleton(string name)
    {
        Singleton single;
        if (m_dicSingleton.TryGetValue(name, out single))
        {
            m_dicSingleton.Remove(name);
            m_listSingleton.Remove(single);
        }
    }

    public void Init()
    {
        for (int i = 0; i < m_listSingleton.Count; ++i)
            m_listSingleton[i].Init();
    }

    public void Update(float fTime, float fDTime)
    {
        for (int i = 0; i < m_listSingleton.Count; ++i)
        {
            if (m_listSingleton[i].m_bUpdate)
                m_listSingleton[i].Update(fTime, fDTime);
        }
    }

    /// <summary>
    /// Destroys every singleton but keeps them registered; callers remove them afterwards.
    /// </summary>
    public void Destroy()
    {
        for (int i = 0; i < m_listSingleton.Count; ++i)
            m_listSingleton[i].Destroy();
    }
}
