/*
 * Defines the data shapes this program passes around. Seven structs wrap a single primitive and
 * convert implicitly to and from it, so a bare uint, byte, ulong or string can be assigned where
 * the struct is expected and back again without a cast. The classes are plain records with public
 * fields and no behaviour. Every string, nested record and list field starts initialised, so a
 * freshly constructed object has no null members. The LIST_ classes hold a List of one record
 * type.
 */
using System;

namespace KBEngine
{
/// <summary>
/// No arithmetic or comparison operators are defined here, so an expression such as t + 1 goes
/// through the conversion to uint and yields a uint, which converts back implicitly only when
/// assigned to a TIME.
/// </summary>
public struct TIME
{
	/// <summary>
	/// default(TIME) and an unassigned field hold 0, the same as MinValue.
	/// </summary>
	private uint value;
	/// <summary>
	/// The constructor is private, so outside code creates a value only through the implicit
	/// conversion from uint or through default.
	/// </summary>
	private TIME(uint value) {
		this.value = value;
	}

	public static implicit operator uint(TIME value) {
		return value.value;
	}

	public static implicit operator TIME(uint value) {
		return new TIME(value);
	}

	/// <summary>
	/// Returns the underlying uint (4294967295), not a TIME, so comparisons against it use uint
	/// rules.
	/// </summary>
	public static uint MaxValue
		{
			get { return uint.MaxValue; }
		} 
 
		/// <summary>
		/// The wrapped type is unsigned, so 0 is the real lower bound.
		/// </summary>
		public static uint MinValue
		{
			get { return 0; }
		} 
}

/// <summary>
/// Follows the same pattern as TIME over a byte, so the range is 0 to 255.
/// </summary>
public struct SPACE_TYPE
{
	private byte value;
	private SPACE_TYPE(byte value) {
		this.value = value;
	}

	public static implicit operator byte(SPACE_TYPE value) {
		return value.value;
	}

	public static implicit operator SPACE_TYPE(byte value) {
		return new SPACE_TYPE(value);
	}

	/// <summary>
	/// Returns a byte, not a SPACE_TYPE.
	/// </summary>
	public static byte MaxValue
		{
			get { return Byte.MaxValue; }
		} 
 
		public static byte MinValue
		{
			get { return 0; }
		} 
}

/// <summary>
/// Follows the same pattern over a 64-bit unsigned value. MaxValue returns UInt64.MaxValue,
/// 18446744073709551615.
/// </summary>
public struct SPACE_KEY
{
	private ulong value;
	private SPACE_KEY(ulong value) {
		this.value = value;
	}

	public static implicit operator ulong(SPACE_KEY value) {
		return value.value;
	}

	public static implicit operator SPACE_KEY(ulong value) {
		return new SPACE_KEY(value);
	}

	public static ulong MaxValue
		{
			get { return UInt64.MaxValue; }
		} 
 
		public static ulong MinValue
		{
			get { return 0; }
		} 
}

/// <summary>
/// Identical in shape to TIME: it wraps a uint, converts both ways and has bounds 0 to 4294967295.
/// </summary>
public struct VBCMONEY
{
	private uint value;
	private VBCMONEY(uint value) {
		this.value = value;
	}

	public static implicit operator uint(VBCMONEY value) {
		return value.value;
	}

	public static implicit operator VBCMONEY(uint value) {
		return new VBCMONEY(value);
	}

	public static uint MaxValue
		{
			get { return uint.MaxValue; }
		} 
 
		public static uint MinValue
		{
			get { return 0; }
		} 
}

/// <summary>
/// Wraps a ulong like SPACE_KEY. The record classes below declare their uuid fields as plain ulong,
/// and the implicit conversions let a UUID be assigned to them directly.
/// </summary>
public struct UUID
{
	private ulong value;
	private UUID(ulong value) {
		this.value = value;
	}

	public static implicit operator ulong(UUID value) {
		return value.value;
	}

	public static implicit operator UUID(ulong value) {
		return new UUID(value);
	}

	public static ulong MaxValue
		{
			get { return UInt64.MaxValue; }
		} 
 
		public static ulong MinValue
		{
			get { return 0; }
		} 
}

/// <summary>
/// Byte wrapper with the same shape as SPACE_TYPE. The records below store their state fields as
/// plain byte, which converts to and from STATE implicitly.
/// </summary>
public struct STATE
{
	private byte value;
	private STATE(byte value) {
		this.value = value;
	}

	public static implicit operator byte(STATE value) {
		return value.value;
	}

	public static implicit operator STATE(byte value) {
		return new STATE(value);
	}

	public static byte MaxValue
		{
			get { return Byte.MaxValue; }
		} 
 
		public static byte MinValue
		{
			get { return 0; }
		} 
}

/// <summary>
/// Unlike the other wrappers it has no MaxValue or MinValue. Because it is a struct,
/// default(HORSE_ID) holds null rather than string.Empty, so converting an unassigned HORSE_ID to
/// string yields null.
/// </summary>
public struct HORSE_ID
{
	private string value;
	private HORSE_ID(string value) {
		this.value = value;
	}

	public static implicit operator string(HORSE_ID value) {
		return value.value;
	}

	public static implicit operator HORSE_ID(string value) {
		return new HORSE_ID(value);
	}

}
/// <summary>
/// hid and gene start as string.Empty, so code reading a new instance sees empty text rather than
/// null.
/// </summary>
public class HORSE_DATA
{
	public string hid = string.Empty;
	public uint confid;
	public string gene = string.Empty;
	public byte generation;
}
/// <summary>
/// This is the widest record. The stats come in groups of five: ini, upini and purini, each with
/// str, acc, sta, pow and ski. In the ini group, iniski is declared apart from the other four, so
/// field order does not follow the group.
/// </summary>
public class HORSE_INFOS
{
	public string hid = string.Empty;
	public ulong uuid;
	public ulong dbid;
	public uint confid;
	public string name = string.Empty;
	public byte generation;
	public uint qua;
	public uint grade;
	public string race = string.Empty;
	public string comment = string.Empty;
	public string gene = string.Empty;
	public uint rtime;
	public uint brtime;
	public byte state;
	public string createtime = string.Empty;
	public short inistr;
	public short iniacc;
	public short inista;
	public short inipow;
	/// <summary>
	/// Both nested records are created with every instance, so fhorseid and mhorseid start non-null
	/// even when no data has been filled in.
	/// </summary>
	public HORSE_DATA fhorseid = new HORSE_DATA();
	public HORSE_DATA mhorseid = new HORSE_DATA();
	public byte cstate;
	public byte rstate;
	public ushort brcount;
	public uint waittime;
	public string owner_name = string.Empty;
	public string procreate_time = string.Empty;
	public string buy_time = string.Empty;
	public byte sex;
	public short iniski;
	public string costume = string.Empty;
	public ulong pub_btime;
	public string pub_curtime = string.Empty;
	public short upinistr;
	public short upiniacc;
	public short upinista;
	public short upinipow;
	public short upiniski;
	public short purinistr;
	public short puriniacc;
	public short purinista;
	public short purinipow;
	public short puriniski;
	public double pub_vbc;
	public byte isTrade;
}
/// <summary>
/// Callers reach the entries through values, which starts as an empty list.
/// </summary>
public class HORESR_INFOS_LIST
{
	public System.Collections.Generic.List<HORSE_INFOS> values = new System.Collections.Generic.List<HORSE_INFOS>();
}
/// <summary>
/// It shares many field names with HORSE_INFOS but the classes are unrelated types, so moving data
/// between them means copying field by field.
/// </summary>
public class PUBLISH_HORSE_INFO
{
	public string hid = string.Empty;
	public uint confid;
	public string name = string.Empty;
	public double vbc;
	public byte generation;
	public uint qua;
	public uint grade;
	public string race = string.Empty;
	public string comment = string.Empty;
	public string gene = string.Empty;
	public double pvbc;
	public string ptime = string.Empty;
	public uint rtime;
	public uint brtime;
	public string createtime = string.Empty;
	public ulong backtime;
	public short inistr;
	public short iniacc;
	public short inista;
	public short inipow;
	public byte sex;
	public short iniski;
	public string costume = string.Empty;
	public short upinistr;
	public short upiniacc;
	public short upinista;
	public short upinipow;
	public short upiniski;
	public short purinistr;
	public short puriniacc;
	public short purinista;
	public short purinipow;
	public short puriniski;
	public ulong uuid;
}
public class LIST_PUBLISH_HORSE_INFO
{
	public System.Collections.Generic.List<PUBLISH_HORSE_INFO> values = new System.Collections.Generic.List<PUBLISH_HORSE_INFO>();
}
/// <summary>
/// It has the same fields in the same order as PUBLISH_HORSE_INFO, plus rstate and brcount after
/// inipow.
/// </summary>
public class PROCREATE_HORSE_INFO
{
	public string hid = string.Empty;
	public uint confid;
	public string name = string.Empty;
	public double vbc;
	public byte generation;
	public uint qua;
	public uint grade;
	public string race = string.Empty;
	public string comment = string.Empty;
	public string gene = string.Empty;
	public double pvbc;
	public string ptime = string.Empty;
	public uint rtime;
	public uint brtime;
	public string createtime = string.Empty;
	public ulong backtime;
	public short inistr;
	public short iniacc;
	public short inista;
	public short inipow;
	public byte rstate;
	public ushort brcount;
	public byte sex;
	public short iniski;
	public string costume = string.Empty;
	public short upinistr;
	public short upiniacc;
	public short upinista;
	public short upinipow;
	public short upiniski;
	public short purinistr;
	public short puriniacc;
	public short purinista;
	public short purinipow;
	public short puriniski;
	public ulong uuid;
}
public class LIST_PROCREATE_HORSE_INFO
{
	public System.Collections.Generic.List<PROCREATE_HORSE_INFO> values = new System.Collections.Generic.List<PROCREATE_HORSE_INFO>();
}
public class PARENT_HORSE_INFO
{
	public string hid = string.Empty;
	public string procreate_time = string.Empty;
	public ulong uuid;
	public byte rstate;
	public byte cstate;
}
/// <summary>
/// Unlike the other LIST_ classes it derives from List instead of wrapping one in a values field,
/// so callers use Add, Count and the indexer on the object itself.
/// </summary>
public class LIST_PARENT_HORSE_INFO : System.Collections.Generic.List<PARENT_HORSE_INFO>
{
}
/// <summary>
/// btime is a 64-bit unsigned value, while pvbc and vbc are double.
/// </summary>
public class COMMIT_HORSE_INFO
{
	public string hid = string.Empty;
	public ulong uuid;
	public double pvbc;
	public double vbc;
	public ulong btime;
}
/// <summary>
/// newid is a signed int and type is an sbyte (-128 to 127). The other records use unsigned types
/// for ids and byte-sized fields.
/// </summary>
public class PROPERTY_DATA
{
	public string hid = string.Empty;
	public uint grade;
	public string gene = string.Empty;
	public int newid;
	public sbyte type;
	public short inistr;
	public short iniacc;
	public short inista;
	public short inipow;
	public short iniski;
	public uint qua;
}
/// <summary>
/// num1, num2, num3 and state are bytes, so each holds 0 to 255.
/// </summary>
public class MESSAGE_NOTIFY_INFO
{
	public ulong uuid;
	public string hid = string.Empty;
	public string race = string.Empty;
	public int msgId;
	public double vbc;
	public ushort rank;
	public string instime = string.Empty;
	public string stime = string.Empty;
	public string buyer = string.Empty;
	public byte num1;
	public byte num2;
	public byte num3;
	public byte state;
}
public class LIST_MESSAGE_NOTIFY_INFO
{
	public System.Collections.Generic.List<MESSAGE_NOTIFY_INFO> values = new System.Collections.Generic.List<MESSAGE_NOTIFY_INFO>();
}
/// <summary>
/// curcount and maxcount are bytes, so each is limited to 255, and nothing here keeps curcount at
/// or below maxcount.
/// </summary>
public class TASK_INFO
{
	public uint taskid;
	public byte curcount;
	public byte maxcount;
	public byte fstate;
	public byte type;
}
public class LIST_TASK_INFO
{
	public System.Collections.Generic.List<TASK_INFO> values = new System.Collections.Generic.List<TASK_INFO>();
}
/// <summary>
/// It carries only the five ini stats alongside dbid, hid and horse_name.
/// </summary>
public class HORSE_SUB_INFO
{
	public ulong dbid;
	public string hid = string.Empty;
	public string horse_name = string.Empty;
	public short inistr;
	public short iniacc;
	public short inista;
	public short inipow;
	public short iniski;
}
public class LIST_HORSE_SUB_INFO
{
	public System.Collections.Generic.List<HORSE_SUB_INFO> values = new System.Collections.Generic.List<HORSE_SUB_INFO>();
}
/// <summary>
/// pageHtml starts as string.Empty, as does orderID.
/// </summary>
public class ORDER_INFO
{
	public byte code;
	public string orderID = string.Empty;
	public byte count;
	public byte payway;
	public string pageHtml = string.Empty;
}
/// <summary>
/// It holds a fixed set of fields, all public and unvalidated.
/// </summary>
public class HORSE_RANGE_INFOS
{
	public ulong uuid;
	public string hid = string.Empty;
	public uint confid;
	public string race = string.Empty;
	public byte generation;
	public uint qua;
	public double vbc;
	public uint grade;
	public byte sex;
	public string gene = string.Empty;
	public string costume = string.Empty;
}
public class LIST_HORSE_RANGE_INFOS
{
	public System.Collections.Generic.List<HORSE_RANGE_INFOS> values = new System.Collections.Generic.List<HORSE_RANGE_INFOS>();
}
/// <summary>
/// waittime is a uint, while procreate_time is kept as a string.
/// </summary>
public class NEW_PROCREATE_INFO
{
	public ulong uuid;
	public string hid = string.Empty;
	public uint confid;
	public string race = string.Empty;
	public string procreate_time = string.Empty;
	public byte generation;
	public uint waittime;
	public string costume = string.Empty;
}
/// <summary>
/// pub_vbc and vbc are double, and isTrade is a byte rather than a bool.
/// </summary>
public class HORSE_HOME_INFO
{
	public ulong uuid;
	public string hid = string.Empty;
	public uint confid;
	public string race = string.Empty;
	public byte generation;
	public uint qua;
	public double vbc;
	public uint grade;
	public byte state;
	public string gene = string.Empty;
	public byte cstate;
	public byte rstate;
	public ushort brcount;
	public byte sex;
	public string costume = string.Empty;
	public double pub_vbc;
	public byte isTrade;
}
/// <summary>
/// values starts empty, so a new list has Count 0 and is never null.
/// </summary>
public class LIST_HORSE_HOME_INFO
{
	public System.Collections.Generic.List<HORSE_HOME_INFO> values = new System.Collections.Generic.List<HORSE_HOME_INFO>();
}
}
