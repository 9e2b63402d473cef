/// <summary>
/// 全局配置
/// </summary>
public class GlobleConfig
{
    /// <summary>
    /// Base address of the hot-update file server, ending in '/', e.g. "http://127.0.0.1:8000/".
    /// It is set at start-up.
    /// </summary>
    public static string m_fileServerPath = string.Empty;

    public static string GetFileServerPath()
    {
        return m_fileServerPath;
    }
}
