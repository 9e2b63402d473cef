/// <summary>
/// 逻辑单例的基类。LogicSystem.InitModule 创建后交给 SingletonManager，由它统一 Init、Update 和 Destroy。
/// </summary>
public class Singleton
{
    // 是否每帧更新
    public bool m_bUpdate = true;

    public Singleton(bool bUpdate)
    {
        m_bUpdate = bUpdate;
    }

    public virtual void Init()
    {
    }

    public virtual void Update(float fTime, float fDTime)
    {
    }

    public virtual void Destroy()
    {
    }
}
