using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The resource table, a csv on the file server: three title rows (names, descriptions, types),
/// then one row per resource with the columns of eCSV_Enum. ResourceFactory reads m_listResInfo.
/// </summary>
public class ResInfosResource : Resource
{
    public List<ResInfo> m_listResInfo = new List<ResInfo>();
    private bool m_bParsed = false;

    public ResInfosResource(ref ResInfo res)
        : base(ref res)
    {
    }

    public override bool SetResource(ref WWW www)
    {
        wwwText = www.text;
        CsvEx csv = new CsvEx();
        csv.LoadFromString(wwwText);
        for (int i = 0; i < csv.GetRows(); ++i)
        {
            ResInfo info = new ResInfo();
            info.nResID = (uint)csv.GetIntData(i, (int)eCSV_Enum.eCE_ResID);
            info.strName = csv.GetData(i, (int)eCSV_Enum.eCE_ResName);
            info.iSize = csv.GetIntData(i, (int)eCSV_Enum.eCE_Size);
            info.strUrl = csv.GetData(i, (int)eCSV_Enum.eCE_url);
            info.eType = (ResType)csv.GetIntData(i, (int)eCSV_Enum.eCE_type);
            m_listResInfo.Add(info);
        }
        m_bParsed = true;
        return true;
    }

    public override bool IsLoad()
    {
        return m_bParsed;
    }
}
