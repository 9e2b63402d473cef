/// <summary>
/// Tracks one load's progress fraction, status text and done flag; ResetLoadProcess clears all
/// three.
/// </summary>
public class LoadProcess
{
    // 当前进度百分比 0~1.0f
    public float fPercent;
    // 当前信息
    public string strCurInfo;

    public bool m_bDone;
    public void ResetLoadProcess()
    {
        fPercent = 0.0f;
        strCurInfo = string.Empty;
        m_bDone = false; 
    }
 
}
