/*
 * Converts a PROCREATE_HORSE_INFO record to and from the wire field by field, with no length
 * prefix. Strings, doubles, fixed-width integers and three groups of signed 16-bit stats share one
 * order between reader and writer. Its layout is close to PUBLISH_HORSE_INFO, but it adds rstate
 * and brcount between inipow and createtime. DATATYPE_LIST_PROCREATE_HORSE_INFO uses it for each
 * list element.
 */
namespace KBEngine
{
public class DATATYPE_PROCREATE_HORSE_INFO : DATATYPE_BASE
{
    public 	DATATYPE_PROCREATE_HORSE_INFO(){}
	/// <summary>
	/// Reads every field in the writer's order; since nothing marks field boundaries, one wrong
	/// width shifts everything after it.
	/// </summary>
	public 	PROCREATE_HORSE_INFO	createFromStreamEx(MemoryStream stream)
	{
		PROCREATE_HORSE_INFO v = new PROCREATE_HORSE_INFO();
		v.hid = stream.readUnicode();
		v.name = stream.readUnicode();
		v.confid = stream.readUint32();
		v.vbc = stream.readDouble();
		v.pvbc = stream.readDouble();
		v.backtime = stream.readUint64();
		v.race = stream.readUnicode();
		v.generation = stream.readUint8();
		v.qua = stream.readUint32();
		v.grade = stream.readUint32();
		v.comment = stream.readUnicode();
		v.gene = stream.readUnicode();
		v.rtime = stream.readUint32();
		v.brtime = stream.readUint32();
		v.ptime = stream.readUnicode();
		v.inistr = stream.readInt16();
		v.iniacc = stream.readInt16();
		v.inista = stream.readInt16();
		v.inipow = stream.readInt16();
		// These two fields are the ones PUBLISH_HORSE_INFO lacks.
		v.rstate = stream.readUint8();
		v.brcount = stream.readUint16();
		v.createtime = stream.readUnicode();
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
		// uuid is the last field, read after costume.
		v.uuid = stream.readUint64();
		return v;
	}
	
	/// <summary>
	/// Mirrors the reader exactly, from hid first to uuid last.
	/// </summary>
	public 	void	addToStreamEx(Bundle stream, PROCREATE_HORSE_INFO v)
	{
		stream.writeUnicode(v.hid);
		stream.writeUnicode(v.name);
		stream.writeUint32(v.confid);
		stream.writeDouble(v.vbc);
		stream.writeDouble(v.pvbc);
		stream.writeUint64(v.backtime);
		stream.writeUnicode(v.race);
		stream.writeUint8(v.generation);
		stream.writeUint32(v.qua);
		stream.writeUint32(v.grade);
		stream.writeUnicode(v.comment);
		stream.writeUnicode(v.gene);
		stream.writeUint32(v.rtime);
		stream.writeUint32(v.brtime);
		stream.writeUnicode(v.ptime);
		stream.writeInt16(v.inistr);
		stream.writeInt16(v.iniacc);
		stream.writeInt16(v.inista);
		stream.writeInt16(v.inipow);
		stream.writeUint8(v.rstate);
		stream.writeUint16(v.brcount);
		stream.writeUnicode(v.createtime);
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
		stream.writeUint64(v.uuid);
	}

}
}
