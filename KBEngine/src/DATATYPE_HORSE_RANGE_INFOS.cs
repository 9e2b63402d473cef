/*
 * Converts one HORSE_RANGE_INFOS record to and from the stream, reading and writing eleven fields
 * in the same order. It holds a subset of the HORSE_HOME_INFO fields, but sex comes just before
 * gene rather than after brcount, so the two records cannot share a serializer.
 */
namespace KBEngine
{
/// <summary>
/// Serializer for a horse entry of a market page; fields in the order of HORSE_RANGE_INFOS in KBETypes.cs.
/// </summary>
public class DATATYPE_HORSE_RANGE_INFOS : DATATYPE_BASE
{
    public 	DATATYPE_HORSE_RANGE_INFOS(){}
	/// <summary>
	/// The fixed-width fields take 30 bytes (uuid 8, confid 4, generation 1, qua 4, vbc 8, grade 4,
	/// sex 1), placed around four Unicode strings.
	/// </summary>
	public 	HORSE_RANGE_INFOS	createFromStreamEx(MemoryStream stream)
	{
		HORSE_RANGE_INFOS v = new HORSE_RANGE_INFOS();
		v.uuid = stream.readUint64();
		v.hid = stream.readUnicode();
		v.confid = stream.readUint32();
		v.race = stream.readUnicode();
		v.generation = stream.readUint8();
		v.qua = stream.readUint32();
		v.vbc = stream.readDouble();
		v.grade = stream.readUint32();
		v.sex = stream.readUint8();
		v.gene = stream.readUnicode();
		v.costume = stream.readUnicode();
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, HORSE_RANGE_INFOS v)
	{
		stream.writeUint64(v.uuid);
		stream.writeUnicode(v.hid);
		stream.writeUint32(v.confid);
		stream.writeUnicode(v.race);
		stream.writeUint8(v.generation);
		stream.writeUint32(v.qua);
		stream.writeDouble(v.vbc);
		stream.writeUint32(v.grade);
		stream.writeUint8(v.sex);
		stream.writeUnicode(v.gene);
		stream.writeUnicode(v.costume);
	}

}
}
