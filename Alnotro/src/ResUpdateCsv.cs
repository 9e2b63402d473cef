/*
 * Keeps a per-resource record of whether each resource has been updated locally, backed by
 * resupdate.csv in the app's persistent data folder. Inst lazily creates the wrapper and loads the
 * file; if loading fails, it sets up the three column titles instead. _Load copies rows into the
 * static m_dicData dictionary, and the Get and Set methods read and change that dictionary. _Save
 * rewrites every row from it in ResID order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

using UnityEngine;

// 资源更新表 资源存不存在 客户端要用
public class ResUpdateCsvData
{
    public uint ResID;
    public string ResName;
    public int LocalExist;
}
public class ResUpdateCsv : CsvExWrapper
{
    public static ResUpdateCsv m_loadCsv = null;
    public static ResUpdateCsv Inst()
    {
        if (m_loadCsv == null)
        {
            m_loadCsv = (ResUpdateCsv)ResUpdateCsv.CreateCSV();
            bool bLoadCsv = m_loadCsv.Load(Application.persistentDataPath + "/resupdate.csv",Encoding.Default);
            if (!bLoadCsv)
            {
                Debug.Log("create resUpdate csv");
                string[] ColName = new string[3]{"ResID","ResName","LocalExist"};
                string[] ColDes = new string[3] { "ResID", "文件名", "本地是否更新过 0为无 1为有" };
                CsvEx.eTypes[] Typ = new CsvEx.eTypes[3]{CsvEx.eTypes.TypeUint,CsvEx.eTypes.TypeString,CsvEx.eTypes.TypeInt};
                m_loadCsv.SetTitle(ColName, ColDes, Typ);


            }
            
        }
        return m_loadCsv;
    }

    public static CsvExWrapper CreateCSV()
    {
        return new ResUpdateCsv();
    }

    /// <summary>
    /// Static, so it is shared by all instances; _Load adds to it without clearing it first.
    /// </summary>
    public static Dictionary<uint, ResUpdateCsvData> m_dicData = new Dictionary<uint, ResUpdateCsvData>();
    protected override void _Save()
    {
        Clear();
        List<ResUpdateCsvData> rlist = new List<ResUpdateCsvData>(m_dicData.Values);
        // Compares explicitly instead of subtracting, since subtracting uint IDs would wrap
        // around; rows for IDs 30, 5 and 12 are written as 5, 12, 30.
        rlist.Sort(delegate(ResUpdateCsvData x, ResUpdateCsvData y)
        {
            if (x.ResID == y.ResID)
            {
                return 0;
            }
            else if (x.ResID > y.ResID)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        });

        foreach (ResUpdateCsvData rd in rlist)
        {
            int row = m_csv.AddRow();
            m_csv.SetData(row, (int)eResUpdateCsv.ResID, rd.ResID.ToString());
            m_csv.SetData(row, (int)eResUpdateCsv.ResName, rd.ResName);
            m_csv.SetData(row, (int)eResUpdateCsv.LocalExist, rd.LocalExist.ToString());
        }
    }
    protected override void _Load()
    {
        for (int i = 0; i < m_csv.GetRows(); ++i)
        {
            ResUpdateCsvData rdata = new ResUpdateCsvData();
            rdata.ResID = (uint)m_csv.GetIntData(i, (int)eResUpdateCsv.ResID);
            rdata.ResName = m_csv.GetData(i, (int)eResUpdateCsv.ResName);
            rdata.LocalExist = m_csv.GetIntData(i, (int)eResUpdateCsv.LocalExist);
            // Dictionary.Add throws if two rows share a ResID.
            m_dicData.Add(rdata.ResID, rdata);
        }

    }
    public ResUpdateCsvData GetData(uint csvId)
    {
        ResUpdateCsvData data;
        if (m_dicData.TryGetValue(csvId, out data))
        {
            return data;
        }
        return null;
    }
    public bool GetLocalIsExist(uint csvId)
    {
        ResUpdateCsvData data;
        if (m_dicData.TryGetValue(csvId, out data))
        {
            // Only the value 1 means updated; 0, any other number, or a missing ID all give false.
            return data.LocalExist == 1 ? true : false ;
        }
        return false ;

    }

    /// <summary>
    /// Marks an ID as updated in memory only; for an existing entry the stored name is kept and the
    /// name argument is ignored.
    /// </summary>
    public void SetLocalIsExist(uint csvId,string name)
    {
        if (!m_dicData.ContainsKey(csvId))
        {
            ResUpdateCsvData data = new ResUpdateCsvData();
            data.ResID = csvId;
            data.ResName = name;
            data.LocalExist = 1;
            m_dicData.Add(csvId,data);
            Debug.Log("插入新的"+csvId);
        }
        else
        {
            m_dicData[csvId].LocalExist = 1;
            Debug.Log("修改新的" + csvId);
        }
    }
    
}
