using UnityEngine;

/// <summary>
/// A csv table from the file server. Once downloaded it is parsed and handed to CsvManager under
/// its resource name.
/// </summary>
public class CsvListResource : Resource
{
    public CsvEx m_csv = null;

    public CsvListResource(ref ResInfo res)
        : base(ref res)
    {
    }

    public override bool SetResource(ref WWW www)
    {
        wwwText = www.text;
        m_csv = new CsvEx();
        m_csv.LoadFromString(wwwText);
        CsvManager.Inst.AddCsv(m_resInfo.strName, m_csv);
        return true;
    }

    public override bool IsLoad()
    {
        return m_csv != null;
    }
}
