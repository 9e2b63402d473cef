/*
 * Static helpers shared across the game: a pointer-over-UI test, a 3D circumcenter solver,
 * delimiter splitting with int and float parsing, timestamp arithmetic, and horse display helpers.
 * The horse helpers sort a horse type number into one of four tiers. They use per-sex thresholds
 * read from UserDataJSONManager. Sprites are resolved through GetSpriteByTypeAndName or
 * SetSpriteByName, which use AtlasResManager when GameRunningManager.Instance.isHotFix is set and
 * an atlas prefab loaded from Resources otherwise. The time helpers turn spaces and colons into
 * dashes and then reuse the splitter, so a "yyyy-MM-dd HH:mm:ss" string becomes six integers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using LitJson;
using System.Security.Cryptography;
using UnityEngine.Networking;
using System;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
public static class GameFunc
{
    /// <summary>
    /// Brown given as 0–255 RGB values scaled to Unity's 0–1 range; alpha defaults to 1.
    /// </summary>
    public static Color BrownColor = new Color(125f/255f,76f/255f,1f/255f);

    /// <summary>
    /// 判断鼠标或是触摸点是否在UGUI上面 
    /// </summary>
    public static bool IsPointerOverUIObject()
    {
        // With no EventSystem in the scene there is nothing to raycast against, so the pointer
        // counts as not over UI.
        if (EventSystem.current == null)
        {
            return false;
        } 
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);

        // True if any raycaster registered with the EventSystem reported a hit at the mouse
        // position, not only UI graphics.
        return results.Count > 0;
    }
    /// <summary>
    /// 利用空间向量求外心坐标
    /// </summary>
    public static Vector3 GetCenter(Vector3 Point0, Vector3 Point1, Vector3 Point2)
    {
        // Solves for the point that is equally far from all three points and lies in their plane,
        // as a 3x3 linear system: two perpendicular-bisector planes plus the plane of the
        // triangle.
        float x01, x02, y01, y02, z01, z02, xy01, yz01, zx01;
        float xy02, yz02, zx02, MixX0, MixY0, MixZ0;
        float x, y, z;

        x01 = Point1.x - Point0.x;
        x02 = Point2.x - Point0.x;
        y01 = Point1.y - Point0.y;
        y02 = Point2.y - Point0.y;
        z01 = Point1.z - Point0.z;
        z02 = Point2.z - Point0.z;
        xy01 = Point1.x + Point0.x;
        xy02 = Point2.x + Point0.x;
        yz01 = Point1.y + Point0.y;
        yz02 = Point2.y + Point0.y;
        zx01 = Point1.z + Point0.z;
        zx02 = Point2.z + Point0.z;
        Vector3 vectorB = Point1 - Point0;
        Vector3 vectorC = Point2 - Point0;
        Vector3 norBC = Vector3.Cross(vectorB, vectorC);
        // Equals (|P1|² − |P0|²) / 2, the right side of the bisector plane (P1 − P0)·X = that
        // value; MixY0 does the same for P2.
        MixX0 = (x01 * xy01 + y01 * yz01 + z01 * zx01) / 2;
        MixY0 = (x02 * xy02 + y02 * yz02 + z02 * zx02) / 2;
        // Third equation: norBC·X = norBC·P0 keeps the result in the plane through the three
        // points.
        MixZ0 = norBC.x * Point0.x + norBC.y * Point0.y + norBC.z * Point0.z;
        // Cramer's rule: each coordinate is the determinant with that column replaced by the
        // right-hand sides, divided by countD. Example: P0=(0,0,0), P1=(2,0,0), P2=(0,2,0) gives
        // norBC=(0,0,4), MixX0=2, MixY0=2, MixZ0=0, countD=16, countDx=16, countDy=16, countDz=0,
        // so the centre is (1,1,0).
        float countD = countDeterminant(x01, y01, z01, x02, y02, z02, norBC.x, norBC.y, norBC.z);        
        float countDx = countDeterminant(MixX0, y01, z01, MixY0, y02, z02, MixZ0, norBC.y, norBC.z);        
        float countDy = countDeterminant(x01, MixX0, z01, x02, MixY0, z02, norBC.x, MixZ0, norBC.z);        
        float countDz = countDeterminant(x01, y01, MixX0, x02, y02, MixY0, norBC.x, norBC.y, MixZ0);        
        // When the points are collinear or repeated, norBC is zero and so is countD, and the float
        // divisions yield infinity or NaN.
        x = countDx / countD;
        y = countDy / countD;
        z = countDz / countD;
        return new Vector3(x, y, z);
    }
    /// <summary>
    /// 计算行列式
    /// </summary>
    static float countDeterminant(float a11, float a12, float a13, float a21, float a22, float a23, float a31, float a32, float a33)
    {
        // Rule of Sarrus; arguments are row-major, with a11 a12 a13 as the first row. For
        // diag(2,2,4) only the first term survives, giving 16.
        return a11 * a22 * a33 + a21 * a32 * a13 + a31 * a12 * a23 - a13 * a22 * a31 - a23 * a32 * a11 - a33 * a12 * a21;
    }

    /// <summary>
    /// Splits str on each occurrence of tagert and keeps empty pieces.
    /// </summary>
    public static List<string> getStrListWithChar(string str, string tagert)
    {
        List<string> valuelist = new List<string>();
        // A null or empty input returns an empty list, not a list holding one empty string.
        if (str != null && str != string.Empty)
        {
            int commaIndex = str.IndexOf(tagert);
            while (commaIndex != -1)
            {
                valuelist.Add(str.Substring(0, commaIndex));
                // Skips exactly one character past the match, so the separator is treated as one
                // character long; callers here pass "," and "-".
                str = str.Substring(commaIndex + 1, str.Length - commaIndex - 1);
                commaIndex = str.IndexOf(tagert);
            }
            // The remainder is always appended, so n separators give n+1 pieces: "a,,b" gives
            // "a","","b", and a trailing separator gives a trailing "".
            valuelist.Add(str);
        }
        return valuelist;
    }

    public static List<float> getFlatListWithChar(string str,string tagert)
    {
        List<float> valuelist = new List<float>();
        List<string> strlist = getStrListWithChar(str, tagert);
        foreach(var vstr in strlist)
        {
            float vfloat;
            // The provider-less TryParse uses the current culture. Pieces that fail, including
            // empty ones, are logged and dropped, so the result can be shorter than the split and
            // later values shift down an index.
            if(float.TryParse(vstr,out vfloat))
            {
                valuelist.Add(vfloat);
            }
            else
            {
                Debug.LogError(vstr + "can't covert to float");
            }
        }
        return valuelist;
    }

    public static List<int> getIntListWithChar(string str, string tagert)
    {
        List<int> valuelist = new List<int>();
        List<string> strlist = getStrListWithChar(str, tagert);
        foreach (var vstr in strlist)
        {
            int vInt;
            // Same dropping rule as the float version: "1,x,3" yields [1,3], not three entries.
            if (int.TryParse(vstr, out vInt))
            {
                valuelist.Add(vInt);
            }
            else
            {
                Debug.LogError(vstr + "can't covert to int");
            }
        }
        return valuelist;
    }
    /// <summary>
    /// 计算些时间
    /// </summary>
    public static TimeSpan CoutTimeNumber(string createtime)
    {
        // With spaces and colons turned into dashes, a "yyyy-MM-dd HH:mm:ss" string splits into
        // year, month, day, hour, minute and second.
        createtime = createtime.Replace(" ", "-");
        createtime = createtime.Replace(":", "-");
        List<int> intlist = GameFunc.getIntListWithChar(createtime, "-");
        // Needs at least six parsed fields, and any extra are ignored. Out-of-range values make
        // the DateTime constructor throw.
        DateTime DateCreateTime = new DateTime(intlist[0], intlist[1], intlist[2], intlist[3], intlist[4], intlist[5]);
        DateTime dt = DateTime.Now;
        TimeSpan currentTime = new TimeSpan(dt.Ticks);
        TimeSpan createTime = new TimeSpan(DateCreateTime.Ticks);
        // Duration drops the sign, so the result is the distance from the local current time
        // whether the given time is past or future.
        return currentTime.Subtract(createTime).Duration();
    }

    /// <summary>
    /// Returns true when time1 is the same as or later than time2, comparing fields from year down
    /// to second.
    /// </summary>
    public static bool CompareTwoTimeNumber(string time1,string time2)
    {
        time1 = time1.Replace(" ", "-");
        time1 = time1.Replace(":", "-");
        List<int> intlist = GameFunc.getIntListWithChar(time1, "-");

        time2 = time2.Replace(" ", "-");
        time2 = time2.Replace(":", "-");
        List<int> intlist2 = GameFunc.getIntListWithChar(time2, "-");

        // Bounded by time1's field count, so time2 must parse to at least as many fields. Example:
        // equal up to the hour, then minute 30 against 45, returns false at the minute field.
        for(int i = 0; i < intlist.Count; i++)
        {
            if (intlist[i]<intlist2[i])
                return false;
            if(intlist[i]>intlist2[i])
            {
                return true;
            }

        }
        // Every field is equal, so equal times count as true.
        return true;
    }

    public static bool CompareWithCurrTime(string time1)
    { 
        // Formatted in the same layout the comparer splits, so the result is true when time1 is
        // not earlier than now, to the second.
        string time2 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        return GameFunc.CompareTwoTimeNumber(time1, time2);
    }

    /// <summary>
    /// Names for the positions in a horse's comma-separated costume string. GetIconSprite pairs
    /// them by index with the parsed values, so "colour" is the first value.
    /// </summary>
    public static string[] Random_horse = new string[] { "colour","hair","figure","left1","left2","right1","right2" };

    public static Sprite GetHorseTypeImage(int horseType,byte sex)
    {
        Dictionary<int, D_grade> GradeDic = UserDataJSONManager.GetManager().LoadJsonD_grade();

        // Thresholds are checked in order and the first max not below horseType wins; anything
        // above thirdmax is the fourth tier. With firstmax 10, secondmax 20 and thirdmax 30, type
        // 15 gives "ui_co_xiyou". A sex byte with no entry makes the indexer throw
        // KeyNotFoundException.
        if (horseType <= GradeDic[sex].firstmax)
        {
            return GetSpriteByTypeAndName("Texture2D/Common", "ui_co_putong");
        }
        else if (horseType <= GradeDic[sex].secondmax)
        {
            return GetSpriteByTypeAndName("Texture2D/Common", "ui_co_xiyou");
        }
        else if (horseType <= GradeDic[sex].thirdmax)
        {
            return GetSpriteByTypeAndName("Texture2D/Common", "ui_co_shishi");
        }
        else
        {
            return GetSpriteByTypeAndName("Texture2D/Common", "ui_co_hanjian");
        }
    }
    /// <summary>
    /// 根据马的级别获取图片名字
    /// </summary>
    public static string GetHorseTypeImageName(int horseType, byte sex)
    {
        Dictionary<int, D_grade> GradeDic = UserDataJSONManager.GetManager().LoadJsonD_grade();
        // Same tier boundaries as GetHorseTypeImage, but returns only the sprite name, so no atlas
        // lookup happens.
        if (horseType <= GradeDic[sex].firstmax)
        {
            return "ui_co_putong";
        }
        else if (horseType <= GradeDic[sex].secondmax)
        {
            return "ui_co_xiyou";
        }
        else if (horseType <= GradeDic[sex].thirdmax)
        {
            return "ui_co_shishi";
        }
        else
        {
            return "ui_co_hanjian";
        }
    }
    /// <summary>
    /// 根据马的类型（稀有、史诗、普通）读取对应的名称
    /// </summary>
    public static string GetHorseTypeString(int horseType, byte sex)
    {
        D_develop data = UserDataJSONManager.GetManager().LoadJsonD_develop();
        List<int> grade0 = getIntListWithChar(data.first, ",");
        List<int> grade1 = getIntListWithChar(data.second, ",");
        List<int> grade2 = getIntListWithChar(data.third, ",");
        List<int> grade3 = getIntListWithChar(data.forth, ",");
        int horseRank = 1;
        Dictionary<int, D_grade> GradeDic = UserDataJSONManager.GetManager().LoadJsonD_grade();
        if (horseType <= GradeDic[sex].firstmax)
        {
            horseRank = 1;
        }
        else if (horseType <= GradeDic[sex].secondmax)
        {
            horseRank = 2;

        }
        else if (horseType <= GradeDic[sex].thirdmax)
        {
            horseRank = 3;
        }
        else
        {
            horseRank = 4;
        }
        // Tier 1–4 builds the key "L_HorseType1" to "L_HorseType4"; LocalizationManager returns
        // null if the key is absent.
        return LocalizationManager.GetValue("L_HorseType" + horseRank);
    }
    /// <summary>
    /// 根据马的等级获取类型
    /// </summary>
    public static int GetHorseTypeInt(int horseType,byte sex)
    {
        D_develop data = UserDataJSONManager.GetManager().LoadJsonD_develop();
        List<int> grade0 = getIntListWithChar(data.first, ",");
        List<int> grade1 = getIntListWithChar(data.second, ",");
        List<int> grade2 = getIntListWithChar(data.third, ",");
        List<int> grade3 = getIntListWithChar(data.forth, ",");
        int horseRank = 1;

        Dictionary<int, D_grade> GradeDic = UserDataJSONManager.GetManager().LoadJsonD_grade();
        // Same boundaries as the other tier helpers, returned as 1 to 4.
        if (horseType <= GradeDic[sex].firstmax)
            {
                horseRank = 1;
            }
            else if (horseType <= GradeDic[sex].secondmax)
            {
                horseRank = 2;

            }
            else if (horseType <= GradeDic[sex].thirdmax)
            {
                horseRank = 3;
            }
            else
            {
                horseRank = 4;
            }
        return horseRank;
    }
    /// <summary>
    /// 获得马的综合评分
    /// </summary>
    public static int GetPingFen(HorseData horseData)
    {
        // A null horse scores 0 instead of throwing.
        if (horseData == null)
            return 0;
        // Each stat scores only above its base: 60 for baofa and chongci, 40 for tili and
        // zhuangtai. Example: baofa 70 gives 49, tili 30 gives 0 after clamping, chongci 60 gives
        // 0 and zhuangtai 50 gives 31, for a total of 80.
        float baofa = (horseData.horseAllInfo.baofa - 60) * 4.9f;
        float tili = (horseData.horseAllInfo.tili - 40) * 5.8f;
        float chongci = (horseData.horseAllInfo.chongci - 60) * 4.7f;
        float zhuangtai = (horseData.horseAllInfo.zhuangtai - 40) * 3.1f;
        baofa= baofa > 0 ? baofa : 0;
        tili = tili > 0 ? tili : 0;
        chongci= chongci > 0 ? chongci : 0;
        zhuangtai = zhuangtai > 0 ? zhuangtai : 0;
        float fFenShu = baofa + tili + chongci + zhuangtai;
        // The cast truncates the fraction toward zero.
        return (int)fFenShu;
    }



    /// <summary>
    /// In hot-fix mode the atlas manager calls back once the sprite has loaded; otherwise the
    /// callback gets the sprite from the atlas prefab at once.
    /// </summary>
    public  static  void SetSpriteByName(string spriteName,OnLoadSpriteEnd onLoadSpriteEnd)
    {
        if (GameRunningManager.Instance.isHotFix)
        {
            Debug.Log("获取sprite="+spriteName);
            // The callback is handed on as given, even if null.
            AtlasResManager.Inst.GetSpriteByName(spriteName, onLoadSpriteEnd);
        }
        else if (onLoadSpriteEnd != null)
        {
            onLoadSpriteEnd(GetSpriteByTypeAndName("Texture2D/AtlasMaker", spriteName));
        }
    }


    public static UnityEngine.Sprite GetSpriteByTypeAndName(string prefab, string spriteName)
    {
        if (GameRunningManager.Instance.isHotFix)
        {
            Sprite sp=null;
            // Returns whatever the callback has stored by the time GetSpriteByName returns; if it
            // runs later, this method returns null.
            AtlasResManager.Inst.GetSpriteByName(spriteName,(mSprite) => {
                sp = mSprite;
            });
            Debug.Log("获取sprite"+spriteName+"="+sp);
            return sp;
        }
        else
        {
            // Always loads the "Texture2D/AtlasMaker" prefab on every call; the prefab argument
            // appears only in the error messages.
            GameObject aObj = Resources.Load("Texture2D/AtlasMaker") as GameObject;
            
            if (aObj == null)
            {
                Debug.LogError(string.Format("There is no prefab of {0}. Be sure that type is right and you had make atlas of type", prefab));
                return null;
            }
            AtlasMap atlasManger = aObj.GetComponent<AtlasMap>();
            if (atlasManger == null)
            {
                Debug.LogError(string.Format("There is no AtlasMap on prefab of {0}.Be sure MakeAtlasMaker work", prefab));
                return null;
            }
            return atlasManger.GetSpriteByName(spriteName);
        }
    
    }

    public static Sprite Get_SexImage(byte b)
    {
        // 1 maps to "ui_co_mu" and every other value to "ui_co_fu", the same mapping SetImageBySex
        // uses.
        if (b == 1)
        {
            return GetSpriteByTypeAndName("Texture2D/Common", "ui_co_mu");
        }
        else
        {
            return GetSpriteByTypeAndName("Texture2D/Common", "ui_co_fu");
        }
    }

    public static void SetImageBySex(byte sex,OnLoadSpriteEnd loadEnd)
    {

        string spriteName = sex == 1 ? "ui_co_mu" : "ui_co_fu";
        // Wrapping the callback makes a null loadEnd harmless.
        SetSpriteByName(spriteName, (sp) =>
        {
            if (loadEnd != null)
            {
                loadEnd(sp);
            }
        });
    }

    public static Sprite GetIconSprite(HorseData horse)
    {
        Sprite sp;
        string sprtiNameStart = "ui_ic_";
        if (horse.costume != string.Empty)
        {
            // The loop reads consts[i] for every Random_horse entry, so the costume must parse to
            // at least seven integers. A non-numeric field is dropped and shifts the rest.
            List<int> consts = GameFunc.getIntListWithChar(horse.costume, ",");
            Dictionary<string, int> constCount = new Dictionary<string, int>();
            for (int i = 0; i < Random_horse.Length; i++)
            {
                var name = Random_horse[i];
                constCount[name] = consts[i];
            }
            int colorNum = constCount["colour"];
            // Name is "ui_ic_" + confid + "_" + colour; for example, confid 1001001 with colour 3
            // gives "ui_ic_1001001_3".
            sp = GetSpriteByTypeAndName("Texture2D/Icon", sprtiNameStart + horse.confid + "_" + colorNum);
        }
        else
        {
            // An empty costume falls back to the fixed icon "ui_ic_1001001_1".
            sp = GetSpriteByTypeAndName("Texture2D/Icon", sprtiNameStart + "1001001_1");
        }
        return sp;
    }


    /// <summary>
    /// Callback form of GetIconSprite; uses the same naming and falls back to the same icon.
    /// </summary>
    public static void GetIconSprite(HorseData horse,OnLoadSpriteEnd loadEnd)
    {
        string sprtiNameStart = GameRunningManager.Instance.isHotFix?"ui_ic_" : "ui_ic_";
        if (horse.costume != string.Empty)
        {
            List<int> consts = GameFunc.getIntListWithChar(horse.costume, ",");
            Dictionary<string, int> constCount = new Dictionary<string, int>();
            for (int i = 0; i < Random_horse.Length; i++)
            {
                var name = Random_horse[i];
                constCount[name] = consts[i];
            }
            int colorNum = constCount["colour"];

            string spriteName = sprtiNameStart + horse.confid + "_" + colorNum;
            // The sprite arrives through loadEnd, possibly after this method returns when hot-fix
            // loading is used.
            SetSpriteByName(spriteName , loadEnd);
        }
        else
        {
            string spriteName = sprtiNameStart  + "1001001_1";
            SetSpriteByName(spriteName, loadEnd);
        }
    }

}
