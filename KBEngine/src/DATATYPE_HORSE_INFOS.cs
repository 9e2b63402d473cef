/*
 * Converts the large HORSE_INFOS record to and from the wire field by field. Fixed-width numbers,
 * strings and two nested HORSE_DATA records are read and written in one shared order. The field
 * fhorseid_DataType handles fhorseid and mhorseid_DataType handles mhorseid, each embedding a full
 * HORSE_DATA rather than an id. DATATYPE_HORESR_INFOS_LIST uses this class for each list element.
 */
namespace KBEngine
{
public class DATATYPE_HORSE_INFOS : DATATYPE_BASE
{
	/// <summary>
	/// Two separate instances hold no per-call state; each encodes one embedded HORSE_DATA.
	/// </summary>
	DATATYPE_HORSE_DATA fhorseid_DataType = new DATATYPE_HORSE_DATA();
	DATATYPE_HORSE_DATA mhorseid_DataType = new DATATYPE_HORSE_DATA();

    public 	DATATYPE_HORSE_INFOS(){}
	/// <summary>
	/// Reads every field in write order; there is no length prefix or version tag, so one extra or
	/// missing read shifts all fields after it.
	/// </summary>
	public 	HORSE_INFOS	createFromStreamEx(MemoryStream stream)
	{
		HORSE_INFOS v = new HORSE_INFOS();
		v.hid = stream.readUnicode();
		v.name = stream.readUnicode();
		v.uuid = stream.readUint64();
		v.dbid = stream.readUint64();
		v.confid = stream.readUint32();
		v.race = stream.readUnicode();
		v.generation = stream.readUint8();
		v.qua = stream.readUint32();
		v.grade = stream.readUint32();
		v.comment = stream.readUnicode();
		v.gene = stream.readUnicode();
		v.rtime = stream.readUint32();
		v.brtime = stream.readUint32();
		v.state = stream.readUint8();
		// The four ini stat fields, plus iniski later, are signed 16-bit; the up and pur groups
		// below use the same width.
		v.inistr = stream.readInt16();
		v.iniacc = stream.readInt16();
		v.inista = stream.readInt16();
		v.inipow = stream.readInt16();
		v.cstate = stream.readUint8();
		v.rstate = stream.readUint8();
		v.brcount = stream.readUint16();
		v.createtime = stream.readUnicode();
		v.waittime = stream.readUint32();
		// The nested records are read inline, so their bytes sit between waittime and owner_name
		// on the wire.
		v.fhorseid = fhorseid_DataType.createFromStreamEx(stream);
		v.mhorseid = mhorseid_DataType.createFromStreamEx(stream);
		v.owner_name = stream.readUnicode();
		v.procreate_time = stream.readUnicode();
		v.buy_time = stream.readUnicode();
		v.sex = stream.readUint8();
		v.iniski = stream.readInt16();
		v.upinistr = stream.readInt16();
		v.upiniacc = stream.readInt16();
		v.upinista = stream.readInt16();
		v.upinipow = stream.readInt16();
		v.upiniski = stream.readInt16();
		v.purinistr = stream.readInt16();
		v.puriniacc = stream.readInt16();
		v.purinista = stream.readInt16();
		v.purinipow = stream.readInt16();
		v.puriniski = stream.readInt16();
		v.costume = stream.readUnicode();
		v.pub_curtime = stream.readUnicode();
		v.pub_btime = stream.readUint64();
		v.pub_vbc = stream.readDouble();
		v.isTrade = stream.readUint8();
		return v;
	}
	
	/// <summary>
	/// Must mirror createFromStreamEx field for field and type for type, or a record written here
	/// will not read back.
	/// </summary>
	public 	void	addToStreamEx(Bundle stream, HORSE_INFOS v)
	{
		stream.writeUnicode(v.hid);
		stream.writeUnicode(v.name);
		stream.writeUint64(v.uuid);
		stream.writeUint64(v.dbid);
		stream.writeUint32(v.confid);
		stream.writeUnicode(v.race);
		stream.writeUint8(v.generation);
		stream.writeUint32(v.qua);
		stream.writeUint32(v.grade);
		stream.writeUnicode(v.comment);
		stream.writeUnicode(v.gene);
		stream.writeUint32(v.rtime);
		stream.writeUint32(v.brtime);
		stream.writeUint8(v.state);
		stream.writeInt16(v.inistr);
		stream.writeInt16(v.iniacc);
		stream.writeInt16(v.inista);
		stream.writeInt16(v.inipow);
		stream.writeUint8(v.cstate);
		stream.writeUint8(v.rstate);
		stream.writeUint16(v.brcount);
		stream.writeUnicode(v.createtime);
		stream.writeUint32(v.waittime);
		fhorseid_DataType.addToStreamEx(stream, v.fhorseid);
		mhorseid_DataType.addToStreamEx(stream, v.mhorseid);
		stream.writeUnicode(v.owner_name);
		stream.writeUnicode(v.procreate_time);
		stream.writeUnicode(v.buy_time);
		stream.writeUint8(v.sex);
		stream.writeInt16(v.iniski);
		stream.writeInt16(v.upinistr);
		stream.writeInt16(v.upiniacc);
		stream.writeInt16(v.upinista);
		stream.writeInt16(v.upinipow);
		stream.writeInt16(v.upiniski);
		stream.writeInt16(v.purinistr);
		stream.writeInt16(v.puriniacc);
		stream.writeInt16(v.purinista);
		stream.writeInt16(v.purinipow);
		stream.writeInt16(v.puriniski);
		stream.writeUnicode(v.costume);
		stream.writeUnicode(v.pub_curtime);
		stream.writeUint64(v.pub_btime);
		stream.writeDouble(v.pub_vbc);
		stream.writeUint8(v.isTrade);
	}

}
}
