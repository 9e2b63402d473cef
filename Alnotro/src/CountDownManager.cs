/*
 * Steps a seconds value down to zero or up to an end value on TimeManager ticks, rewrites one Text
 * or a list of Texts on each tick, and calls a finish callback when the limit is reached. Callers
 * construct it, may add callbacks for exact second values, then start it with a
 * RegisterTriggerTime overload, which renders the current value at once. Each tick runs CountDown,
 * which steps m_allTime and reformats it through SwitchTimeFormat into a StringBuilder.
 * SetLabelValue then pushes that text into the labels. Stopping goes through the matching
 * UnRegisterTriggerTime overload, by key or by the CountDown delegate.
 */
using System.Text;
using UnityEngine.UI;
using System.Collections.Generic;

public class CountDownManager
{
    //回调
    private TimeCallBack m_callBack;

    //时间格式
    private TimeFormat m_timeFormat;

    //显示label集合
    private List<Text> m_textList;

    //显示label
    private Text m_text;

    //总时间
    private int m_allTime;

    //结束值
    private int m_endTime;

    //每次循环剪掉的时间
    private int m_intervalTime = 1;

    //正计时或倒计时
    private int m_isUpDown = 0;

    //精确时间的回调字典
    private Dictionary<int, List<TimeCallBack>> m_callbackList = new Dictionary<int, List<TimeCallBack>>();
   
    //天
    private string StrDay = "天";

    //时
    private string StrHour = "时";

    //分
    private string StrMinute = "分";

    //秒
    private string StrSecond = "秒";

    //字母分
    private string StrZMMinute = "m";

    //字母秒
    private string StrZMSecond = "s";

    //字符串转换
    private string m_StrFormat = "{0}";


    //构造中传值
    public CountDownManager(int time, Text text, TimeFormat timeformat, TimeCallBack callback, int isUpDown = 0)
    {
        // This overload leaves m_endTime at 0 and m_StrFormat at {0}; only the endtime overload
        // sets the limit used when m_isUpDown is non-zero.
        m_timeFormat = timeformat;

        m_allTime = time;

        m_text = text;

        m_callBack = callback;

        m_isUpDown = isUpDown;
    }
    //构造中传值
    public CountDownManager(int time, Text text, TimeFormat timeformat, TimeCallBack callback, string strFormat, int isUpDown = 0)
    {
        m_timeFormat = timeformat;

        m_allTime = time;

        m_text = text;

        m_callBack = callback;

        m_StrFormat = strFormat;

        m_isUpDown = isUpDown;
    }

    //构造中传值
    public CountDownManager(int time, Text text, TimeFormat timeformat, TimeCallBack callback, int endtime, int isUpDown = 0)
    {
        // A caller that passes an int after callback gets this overload rather than the strFormat
        // one, and endtime becomes the target for counting up.
        m_timeFormat = timeformat;

        m_allTime = time;

        m_text = text;

        m_callBack = callback;

        m_endTime = endtime;

        m_isUpDown = isUpDown;
    }

    //构造中传值
    public CountDownManager(int time, List<Text> textList, TimeFormat timeformat, TimeCallBack callback, string strFormat, int isUpDown = 0)
    {
        m_timeFormat = timeformat;

        m_allTime = time;

        // Only this overload fills m_textList and leaves m_text null, so every label in the list
        // gets the same text.
        m_textList = textList;

        m_callBack = callback;

        m_StrFormat = strFormat;

        m_isUpDown = isUpDown;
    }

    //析构函数
    ~CountDownManager()
    {
        if (m_textList != null)
        {
            m_textList.Clear();

            m_textList = null;
        }

        m_callbackList.Clear();

        m_callbackList = null;
    }

    //获得当前时间
    public int getNowTime()
    {
        return m_allTime;
    }

    //开始倒计时
    //key 计时器
    //intervalTime 时间倍率
    public void RegisterTriggerTime(string key, float intervalTime)
    {
        // The step is whole seconds, at least 1, and the timer ticks at that step, for example 1.5
        // and 0.5 both become a step of 1 each second.
        m_intervalTime = System.Math.Max(1, (int)intervalTime);

        // Renders the starting value at once, before any tick has changed it.
        SwitchTimeFormat();

        // Registered under key, so UnRegisterTriggerTime(key) is the matching way to stop it.
        TimeManager.GetManager().RegisterTriggerTime(key, m_intervalTime, true, CountDown, false);
    }

    //开始倒计时
    //intervalTime 时间倍率
    public void RegisterTriggerTime(float intervalTime)
    {
        m_intervalTime = System.Math.Max(1, (int)intervalTime);

        SwitchTimeFormat();

        // This keyless registration is stopped by UnRegisterTriggerTime(), which passes the
        // CountDown delegate; CountDown itself calls that overload when it finishes.
        TimeManager.GetManager().RegisterTriggerTime(m_intervalTime, true, CountDown, false);
    }

    //精确时间计时器
    public void RegisterTriggerTime(int secondTime, TimeCallBack callback)
    {
        // Several callbacks for the same second share one list and fire in the order they were
        // added. The key is compared with m_allTime only in the count-down branch of CountDown.
        if (m_callbackList.ContainsKey(secondTime))
        {
            List<TimeCallBack> callbackList = null;

            m_callbackList.TryGetValue(secondTime, out callbackList);

            callbackList.Add(callback);
        }
        else
        {
            List<TimeCallBack> callbackList = new List<TimeCallBack>();

            callbackList.Add(callback);

            m_callbackList.Add(secondTime, callbackList);
        }
    }

    //结束倒计时
    public void UnRegisterTriggerTime(string key)
    {
        TimeManager.GetManager().UnRegisterTriggerTime(key);
    }

    //结束倒计时
    public void UnRegisterTriggerTime()
    {
        TimeManager.GetManager().UnRegisterTriggerTime(CountDown);
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    private void CountDown()
    {
        // m_isUpDown 0 counts down; any other value counts up.
        if (m_isUpDown == 0)
        {
            // An exact-second callback fires only if the value lands on its key: starting at 9
            // with step 2, the values are 7, 5, 3, 1, -1, so a callback for 4 never runs.
            m_allTime = m_allTime - m_intervalTime;

            SwitchTimeFormat();

            //精确时间是否被注册
            if (m_callbackList.Count > 0 && m_callbackList.ContainsKey(m_allTime))
            {
                List<TimeCallBack> callbackList = null;

                m_callbackList.TryGetValue(m_allTime, out callbackList);

                for (int i = 0; i < callbackList.Count; i++)
                {
                    //回调
                    callbackList[i]();
                }

                //回调完成需要把这个移除字典
                m_callbackList.Remove(m_allTime);
            }

            // Testing for at or below zero, not exactly zero, catches a step that overshoots.
            // Clearing m_callBack makes the finish callback run only once, even if another tick
            // arrives.
            if (m_allTime <= 0 && m_callBack != null)
            {
                m_callBack();

                m_callBack = null;

                UnRegisterTriggerTime();
            }
        }
        else
        {
            // With the default m_endTime of 0, a count-up from a non-negative start meets the
            // condition below on its first tick.
            m_allTime = m_allTime + m_intervalTime;

            SwitchTimeFormat();

            // m_callBack is not cleared in this branch; UnRegisterTriggerTime() follows the call
            // to stop further ticks.
            if (m_allTime >= m_endTime && m_callBack != null)
            {
                m_callBack();

                UnRegisterTriggerTime();
            }
        }
    }

    //设置显示label值
    private void SetLabelValue(StringBuilder sb)
    {
        // With neither a single label nor a label list (the label is gone), the timer unregisters
        // itself.
        if (m_text != null)
        {
            // m_StrFormat wraps the formatted time; with the default {0}, the text is the time
            // itself.
            m_text.text = string.Format(m_StrFormat, sb.ToString());
        }
        else if (m_textList == null)
        {
            UnRegisterTriggerTime();
        }

        if(m_textList != null && m_textList.Count > 0)
        {
            for (int i = 0; i < m_textList.Count; i++)
            {
                m_textList[i].text = string.Format(m_StrFormat, sb.ToString());
            }
        }
    }

    //  xx:xx:xx
    private void ShowNoneHMS()
    {
        // Example: 3725 seconds gives H=1, M=2, S=5 and the text 01:02:05. Hours are not limited
        // to 24, so 90061 gives 25:01:01.
        int H = m_allTime / 3600;
        int M = (m_allTime % 3600) / 60;
        int S = m_allTime % 60;

        string hour = (H > 9 ? H.ToString() : ("0" + H));
        string minute = (M > 9 ? M.ToString() : ("0" + M));
        string second = (S > 9 ? S.ToString() : ("0" + S));

        StringBuilder sb = new StringBuilder();
        sb.Append(hour);
        sb.Append(":");
        sb.Append(minute);
        sb.Append(":");
        sb.Append(second);

        SetLabelValue(sb);
    }

    // xx:xx
    private void ShowNoneMS()
    {
        // Minutes are not capped at 60: 3725 seconds gives M=62, S=5, shown as 62:05.
        int M = m_allTime / 60;
        int S = m_allTime % 60;

        string minute = (M > 9 ? M.ToString() : ("0" + M));
        string second = (S > 9 ? S.ToString() : ("0" + S));

        StringBuilder sb = new StringBuilder();
        sb.Append(minute);
        sb.Append(":");
        sb.Append(second);

        SetLabelValue(sb);
    }

    // xx
    private void ShowNoneS()
    {
        // Writes the raw number through m_StrFormat directly instead of SetLabelValue, so this
        // format does not unregister when no label is set.
        if (m_text != null)
            m_text.text = string.Format(m_StrFormat, m_allTime);

        if (m_textList != null && m_textList.Count > 0)
        {
            for (int i = 0; i < m_textList.Count; i++)
            {
                m_textList[i].text = string.Format(m_StrFormat, m_allTime);
            }
        }
    }

    // xx天xx时
    private void ShowDH()
    {
        // Neither part is zero-padded: 90061 seconds gives D=1 and H=(90061 % 86400) / 3600 = 1,
        // shown as 1天1时; minutes and seconds are dropped.
        int D = m_allTime / 24 / 3600;
        int H = (m_allTime % 86400) / 3600;

        StringBuilder sb = new StringBuilder();
        sb.Append(D);
        sb.Append(StrDay);
        sb.Append(H);
        sb.Append(StrHour);

        SetLabelValue(sb);
    }

    // xx天xx:xx:xx
    private void ShowDHMS()
    {
        // Example: 90061 seconds gives D=1, H=1, M=1, S=1 and 1天01:01:01. With D=0, as for 3725,
        // the day part is left out and the result is 01:02:05.
        int D = m_allTime / 24 / 3600;
        int H = (m_allTime % 86400) / 3600;
        int M = (m_allTime % 3600) / 60;
        int S = m_allTime % 60;

        StringBuilder sb = new StringBuilder();

        if (D > 0)
        {
            sb.Append(D);
            sb.Append(StrDay);
        }

        if (H < 10)
            sb.Append("0");
        sb.Append(H);
        sb.Append(":");

        if (M < 10)
            sb.Append("0");
        sb.Append(M);
        sb.Append(":");

        if (S < 10)
            sb.Append("0");
        sb.Append(S);

        SetLabelValue(sb);
    }

    // xx时xx分
    private void ShowHM()
    {
        // Hours are total hours, not bounded by days: 90061 seconds gives 25时1分.
        int H = m_allTime / 60 / 60;
        int M = (m_allTime % 3600) / 60;

        StringBuilder sb = new StringBuilder();
        sb.Append(H);
        sb.Append(StrHour);
        sb.Append(M);
        sb.Append(StrMinute);

        SetLabelValue(sb);
    }

    // xx时xx分xx秒
    private void ShowHMS()
    {
        int H = m_allTime / 60 / 60;
        int M = (m_allTime % 3600) / 60;
        int S = m_allTime % 60;

        StringBuilder sb = new StringBuilder();
        sb.Append(H);
        sb.Append(StrHour);
        sb.Append(M);
        sb.Append(StrMinute);
        sb.Append(S);
        sb.Append(StrSecond);

        SetLabelValue(sb);
    }

    // xx分xx秒
    private void ShowMS()
    {
        // Minutes are total minutes and nothing is padded: 125 seconds gives 2分5秒.
        int M = m_allTime / 60;
        int S = m_allTime % 60;

        StringBuilder sb = new StringBuilder();
        sb.Append(M);
        sb.Append(StrMinute);
        sb.Append(S);
        sb.Append(StrSecond);

        SetLabelValue(sb);
    }

    // xxmxxs
    private void ShowZMMS()
    {
        // Same split as ShowMS with letter units: 125 seconds gives 2m5s.
        int M = m_allTime / 60;
        int S = m_allTime % 60;

        StringBuilder sb = new StringBuilder();
        sb.Append(M);
        sb.Append(StrZMMinute);
        sb.Append(S);
        sb.Append(StrZMSecond);

        SetLabelValue(sb);
    }

    /// <summary>
    /// 转换显示格式
    /// </summary>
    private void SwitchTimeFormat()
    {
        // A format with no case here writes nothing to the labels.
        switch (m_timeFormat)
        {
            case TimeFormat.None_H_M_S:
                {
                    ShowNoneHMS();
                }
                break;
            case TimeFormat.None_M_S:
                {
                    ShowNoneMS();
                }
                break;
            case TimeFormat.None_S:
                {
                    ShowNoneS();
                }
                break;
            case TimeFormat.H_M_S:
                {
                    ShowHMS();
                }
                break;
            case TimeFormat.H_M:
                {
                    ShowHM();
                }
                break;
            case TimeFormat.D_H:
                {
                    ShowDH();
                }
                break;
            case TimeFormat.D_H_M_S:
                {
                    ShowDHMS();
                }
                break;
            case TimeFormat.M_S:
                {
                    ShowMS();
                }
                break;
            case TimeFormat.ZM_M_S:
                {
                    ShowZMMS();
                }
                break;
            default:
                break;
        }
    }
}
