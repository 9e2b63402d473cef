/*
 * Plain data holders for horse, message, task, order and activity records: each class is only
 * public fields with defaults, and there are no methods. HorseDataList wraps a list of HorseData.
 * Each HorseData owns a HorseAllInfo, which owns lists of GameRecordData and ConsanguinityData,
 * plus two HORSE_DATA values from KBEngine. Every list and nested object is created along with its
 * owner, so a new instance can be filled in without null checks on them.
 */
using System.Collections.Generic;
using KBEngine;

/// <summary>
/// 马匹数据列表
/// </summary>
public class HorseDataList
{
    /// <summary>
    /// 马匹对象
    /// </summary>
    public List<HorseData> horseDatas = new List<HorseData>();
}

/// <summary>
/// 马匹对象
/// </summary>
public class HorseData
{
    public string hid = string.Empty;
    /// <summary>
    /// 是否在交易
    /// </summary>
    public byte isTrade = 0;
    public ulong horseUID = 0;
    public string horseName = string.Empty;
    public double price = 0;
    public string race = string.Empty;
    public string comment = string.Empty;
    public byte severalGenerations = 0;
    public string ptime = string.Empty;
    public uint grade = 0;
    public string gene = string.Empty;
    public byte sex = 0;
    public int horseType = 0;

    /// <summary>
    /// Created with each HorseData, as are fhorseid and mhorseid below, so none of them is null on
    /// a new instance.
    /// </summary>
    public HorseAllInfo horseAllInfo = new HorseAllInfo();
    public byte isshangjia = 0;
    /// <summary>
    /// horseSum has no initializer and starts at 0.
    /// </summary>
    public int horseSum;
    public string createtime = string.Empty;
    public HORSE_DATA fhorseid = new HORSE_DATA();
    public HORSE_DATA mhorseid = new HORSE_DATA();
    /// <summary>
    /// Unlike the other strings, horseState has no initializer and is null until assigned.
    /// </summary>
    public string horseState;
    public double pvbc = 0;
    public string owner_name = string.Empty;
    public string procreate_time = string.Empty;
    public string buy_time = string.Empty;
    public string costume = string.Empty;
    public ulong backtime = 0;
    public uint confid = 0;
    public uint restTime = 0;
    public byte cstate = 0;
    public byte rstate = 0;
    public ushort brcount = 0;
    public uint waittime = 0;
    public short upinistr = 0;
    public short upiniacc = 0;
    public short upinista = 0;
    public short upinipow = 0;
    public short upiniski = 0;
    public short purinistr = 0;
    public short puriniacc = 0;
    public short purinista = 0;
    public short purinipow = 0;
    public short puriniski = 0;
}

public class HorseAllInfo
{
    public uint birthTime = 0;
    public short tili = 0;
    public short chongci = 0;
    public short zhuangtai = 0;
    public short baofa = 0;
    public short iniski = 0;
    public byte xuetong = 0;
    /// <summary>
    /// Both lists start empty rather than null, so a horse with no records has Count 0.
    /// </summary>
    public List<GameRecordData> gameRecordDatas = new List<GameRecordData>();
    public List<ConsanguinityData> consanguinityDatas = new List<ConsanguinityData>();
}

public class GameRecordData
{
    public int ranking = 0;
    public string RecordTime = string.Empty;
    public int reward = 0;
}

public class ConsanguinityData
{
    public string race = string.Empty;
    public int horseID = 0;
    public int relationship = 0;
    public int severalGenerations = 0;
}

public class MessageListData
{
    public ulong uuid = 0;
    public int msgId = 0;
    public string hid = string.Empty;
    public string race = string.Empty;
    public string instime = string.Empty;
    public string stime = string.Empty;
    public double vbc = 0;
    public string buyer = string.Empty;
    public ushort rank = 0;
    public byte num1 = 0;
    public byte num2 = 0;
    public byte num3 = 0;
    public byte state = 0;
}

public class TaskListData
{
    /// <summary>
    /// Starts as an empty list, so a TaskListData with no tasks has Count 0 rather than a null
    /// list.
    /// </summary>
    public List<TaskData> values = new List<TaskData>();
}

public class TaskData
{
    public uint taskid = 0;
    public byte currentDone = 0;
    public byte maxcount = 0;
    public byte fstate = 0;
    public byte type = 0;
}

public class OrderInfoData
{
    public byte code = 0;
    public string orderID = string.Empty;
    public byte count = 0;
    public byte payway = 0;
    public string pageHtml = string.Empty;
}

public class ActivityData
{
    public uint activityID = 0;
    public string content = string.Empty;
}
