/// <summary>
/// One row of the resource table: id, asset name, size in bytes, path on the file server and type.
/// </summary>
public class ResInfo
{
    public uint nResID;
    public string strName = string.Empty;
    public int iSize;
    // 相对文件服务器的路径
    public string strUrl = string.Empty;
    public ResType eType = ResType.eRT_UnKnown;
}
