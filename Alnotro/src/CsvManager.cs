/*
 * Keeps parsed csv tables in a dictionary keyed by resource name. CsvListResource adds each table
 * after its download, and Destroy empties the dictionary.
 */
using System.Collections.Generic;

/// <summary>
/// 表格管理：保存从文件服务器下载的 csv 表，按名字取。
/// </summary>
public class CsvManager : Singleton
{
    public static CsvManager Inst = null;

    private Dictionary<string, CsvEx> m_dicCsv = new Dictionary<string, CsvEx>();

    public CsvManager()
        : base(true)
    {
    }

    // 同名的表后到的覆盖先到的
    public void AddCsv(string name, CsvEx csv)
    {
        m_dicCsv[name] = csv;
    }

    public override void Destroy()
    {
        m_dicCsv.Clear();
    }
}
