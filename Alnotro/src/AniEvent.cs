/*
 * Drives an Animator's idle cycle from animation-event callbacks. DaiJiCall counts idle loops up
 * to a random limit and then fires the rest trigger. XiuXiCall resets the count, picks a new limit
 * and fires the idle trigger. While m_qieHuan is set, both callbacks do nothing. SetAnimation
 * fires a trigger by index, or a random one for -1.
 */
using UnityEngine;

public class AniEvent : MonoBehaviour
{
    /// <summary>
    /// 是否是玩家切换房间
    /// </summary>
    public bool m_qieHuan;
    private Animator m_animator;
    private int Daijinumber = 0;
    private int DaijinumberZhong = 0;
    /// <summary>
    /// SetAnimation uses this order: type 0 to 3 picks these trigger names. Any other value except
    /// -1 throws IndexOutOfRangeException, which is logged and rethrown.
    /// </summary>
    string[] m_nameAnimator = { "daiji", "pao1", "zou", "xiuxian" };
    void Start()
    {

        m_animator = GetComponent<Animator>();
        // The integer Range excludes its upper bound, so the first limit is 4 to 9 idle loops.
        // Later limits are 3 to 7.
        DaijinumberZhong = UnityEngine.Random.Range(4, 10);
    }

    /// <summary>
    /// 因为没有待机的姿势。
    /// 暂时先多弄一些休息姿势填充。
    /// </summary>
    public void DaiJiCall()
    {
        if (!m_qieHuan)
        {
            if (Daijinumber < DaijinumberZhong)
            {
                Daijinumber++;
            }
            else
            {
                //播放休息动画
                m_animator.SetTrigger("xiuxian");
            }
        }

    }
    /// <summary>
    /// 通知休息动画已经播放完成。现在改为待机
    /// </summary>
    public void XiuXiCall()
    {
        if (!m_qieHuan)
        {

            Daijinumber = 0;
            DaijinumberZhong = UnityEngine.Random.Range(3, 8);
            m_animator.SetTrigger("daiji");
        }
    }
    /// <summary>
    /// 播放相關動畫
    /// </summary>
    /// <param name="type">-1 标示不知道 使用随机动画</param>
    public void SetAnimation(int type)
    {
        try
        {

            if (type == -1)
            {
                int index = UnityEngine.Random.Range(0, m_nameAnimator.Length);
                string name = m_nameAnimator[index];
                m_animator.SetTrigger(name);

            }
            else
            {
                m_animator.SetTrigger(m_nameAnimator[type]);
            }
        }
        catch (System.Exception)
        {
            Debug.LogError("SetAnimation  " + type);
            throw;
        }

    }
}
