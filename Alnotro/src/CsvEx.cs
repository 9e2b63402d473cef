/*
 * Keeps a comma-separated table as three title arrays (names, descriptions, types) and rows of
 * strings. Loading takes the first three non-empty lines as the title and every later one as a
 * row, and Save writes that layout back with '\n' endings. Rows keep their own width, so GetData
 * returns an empty string past the end of a short row while SetData does not.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// 带表头的 csv 表。前三行是表头：列名、列说明、列类型（eTypes 的名字），之后每行一条数据。
/// 数据行号从 0 开始，不含表头。字段用逗号分隔，字段里不能有逗号和换行。
/// </summary>
public class CsvEx
{
    public enum eTypes
    {
        TypeString,
        TypeInt,
        TypeUint,
    }

    /// <summary>
    /// Empty by default so Save and AddRow work before any title is set; AddRow then adds
    /// zero-width rows.
    /// </summary>
    private string[] m_colName = new string[0];
    private string[] m_colDes = new string[0];
    private eTypes[] m_colType = new eTypes[0];
    private List<string[]> m_rows = new List<string[]>();

    public void SetTitle(string[] colName, string[] colDes, eTypes[] types)
    {
        m_colName = colName;
        m_colDes = colDes;
        m_colType = types;
    }

    /// <summary>
    /// False when the file does not exist.
    /// </summary>
    public bool Load(string path, Encoding encoding)
    {
        if (!File.Exists(path))
            return false;
        LoadFromString(File.ReadAllText(path, encoding));
        return true;
    }

    public void LoadFromString(string text)
    {
        m_rows.Clear();
        // Turning "\r\n" into "\n" first keeps a trailing '\r' out of each line's last field,
        // where it would spoil the type name or the value.
        string[] lines = text.Replace("\r\n", "\n").Split('\n');
        // Counts only non-empty lines, so blank lines before or between the title rows do not
        // shift them.
        int title = 0;
        for (int i = 0; i < lines.Length; ++i)
        {
            if (lines[i].Length == 0)
                continue;
            string[] fields = lines[i].Split(',');
            if (title == 0)
                m_colName = fields;
            else if (title == 1)
                m_colDes = fields;
            else if (title == 2)
            {
                m_colType = new eTypes[fields.Length];
                // An unknown type name leaves that column at TypeString, the value TryParse writes
                // when it fails.
                for (int j = 0; j < fields.Length; ++j)
                    Enum.TryParse(fields[j], out m_colType[j]);
            }
            else
                m_rows.Add(fields);
            ++title;
        }
    }

    public bool Save(string path, Encoding encoding)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(string.Join(",", m_colName)).Append('\n');
        sb.Append(string.Join(",", m_colDes)).Append('\n');
        string[] types = new string[m_colType.Length];
        for (int i = 0; i < m_colType.Length; ++i)
            types[i] = m_colType[i].ToString();
        sb.Append(string.Join(",", types)).Append('\n');
        for (int i = 0; i < m_rows.Count; ++i)
            sb.Append(string.Join(",", m_rows[i])).Append('\n');
        File.WriteAllText(path, sb.ToString(), encoding);
        return true;
    }

    // 清空数据行，保留表头
    public void Clear()
    {
        m_rows.Clear();
    }

    /// <summary>
    /// Adds an empty row as wide as the title and returns its index.
    /// </summary>
    public int AddRow()
    {
        string[] row = new string[m_colName.Length];
        for (int i = 0; i < row.Length; ++i)
            row[i] = string.Empty;
        m_rows.Add(row);
        return m_rows.Count - 1;
    }

    public int GetRows()
    {
        return m_rows.Count;
    }

    public void SetData(int row, int col, string value)
    {
        // Unlike GetData, a column past the row's width throws.
        m_rows[row][col] = value;
    }

    // 超出该行的列返回空串
    public string GetData(int row, int col)
    {
        string[] fields = m_rows[row];
        return col < fields.Length ? fields[col] : string.Empty;
    }

    // 空或不是数字时为 0
    public int GetIntData(int row, int col)
    {
        long value;
        // The text is parsed as a long and then cast, so only the low 32 bits remain in an
        // unchecked context: "4294967297" gives 1.
        long.TryParse(GetData(row, col), out value);
        return (int)value;
    }
}
