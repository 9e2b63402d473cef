using System.Text;

/// <summary>
/// A typed csv table: subclasses turn the rows of m_csv into their own data in _Load and back in
/// _Save.
/// </summary>
public class CsvExWrapper
{
    protected CsvEx m_csv = new CsvEx();

    /// <summary>
    /// False when the file does not exist; then _Load is not called.
    /// </summary>
    public bool Load(string path, Encoding encoding)
    {
        if (!m_csv.Load(path, encoding))
            return false;
        _Load();
        return true;
    }

    public bool Save(string path, Encoding encoding)
    {
        _Save();
        return m_csv.Save(path, encoding);
    }

    public void SetTitle(string[] colName, string[] colDes, CsvEx.eTypes[] types)
    {
        m_csv.SetTitle(colName, colDes, types);
    }

    // 清空数据行
    public void Clear()
    {
        m_csv.Clear();
    }

    protected virtual void _Load()
    {
    }

    protected virtual void _Save()
    {
    }
}
