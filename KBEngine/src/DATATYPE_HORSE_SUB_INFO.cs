/*
 * Converts one HORSE_SUB_INFO record to and from the stream: a 64-bit dbid, two Unicode strings,
 * then five signed 16-bit values, read and written in the same order.
 */
namespace KBEngine
{
/// <summary>
/// Serializer for a short race-horse record; fields in the order of HORSE_SUB_INFO in KBETypes.cs.
/// </summary>
public class DATATYPE_HORSE_SUB_INFO : DATATYPE_BASE
{
    public 	DATATYPE_HORSE_SUB_INFO(){}
	/// <summary>
	/// The signed Int16 reads keep negative values; together with dbid, the five Int16 fields take
	/// 18 fixed bytes.
	/// </summary>
	public 	HORSE_SUB_INFO	createFromStreamEx(MemoryStream stream)
	{
		HORSE_SUB_INFO v = new HORSE_SUB_INFO();
		v.dbid = stream.readUint64();
		v.hid = stream.readUnicode();
		v.horse_name = stream.readUnicode();
		v.inistr = stream.readInt16();
		v.iniacc = stream.readInt16();
		v.inista = stream.readInt16();
		v.inipow = stream.readInt16();
		v.iniski = stream.readInt16();
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, HORSE_SUB_INFO v)
	{
		stream.writeUint64(v.dbid);
		stream.writeUnicode(v.hid);
		stream.writeUnicode(v.horse_name);
		stream.writeInt16(v.inistr);
		stream.writeInt16(v.iniacc);
		stream.writeInt16(v.inista);
		stream.writeInt16(v.inipow);
		stream.writeInt16(v.iniski);
	}

}
}
