/*
 * Converts one HORSE_HOME_INFO record between its object form and the network stream, reading and
 * writing seventeen fields. Besides four Unicode strings, the record holds 44 bytes of fixed-width
 * fields: for example uuid takes 8, vbc and pub_vbc take 8 each, and brcount takes 2.
 */
namespace KBEngine
{
/// <summary>
/// Serializer for a horse of the player's stable; fields in the order of HORSE_HOME_INFO in KBETypes.cs.
/// </summary>
public class DATATYPE_HORSE_HOME_INFO : DATATYPE_BASE
{
    public 	DATATYPE_HORSE_HOME_INFO(){}
	/// <summary>
	/// The read order here must match addToStreamEx field for field; a field added, removed or
	/// moved in only one of them shifts every later read.
	/// </summary>
	public 	HORSE_HOME_INFO	createFromStreamEx(MemoryStream stream)
	{
		HORSE_HOME_INFO v = new HORSE_HOME_INFO();
		v.uuid = stream.readUint64();
		v.hid = stream.readUnicode();
		v.confid = stream.readUint32();
		v.race = stream.readUnicode();
		v.generation = stream.readUint8();
		v.qua = stream.readUint32();
		v.vbc = stream.readDouble();
		v.grade = stream.readUint32();
		v.state = stream.readUint8();
		v.gene = stream.readUnicode();
		v.cstate = stream.readUint8();
		v.rstate = stream.readUint8();
		v.brcount = stream.readUint16();
		v.sex = stream.readUint8();
		v.costume = stream.readUnicode();
		v.pub_vbc = stream.readDouble();
		v.isTrade = stream.readUint8();
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, HORSE_HOME_INFO v)
	{
		stream.writeUint64(v.uuid);
		stream.writeUnicode(v.hid);
		stream.writeUint32(v.confid);
		stream.writeUnicode(v.race);
		stream.writeUint8(v.generation);
		stream.writeUint32(v.qua);
		stream.writeDouble(v.vbc);
		stream.writeUint32(v.grade);
		stream.writeUint8(v.state);
		stream.writeUnicode(v.gene);
		stream.writeUint8(v.cstate);
		stream.writeUint8(v.rstate);
		stream.writeUint16(v.brcount);
		stream.writeUint8(v.sex);
		stream.writeUnicode(v.costume);
		stream.writeDouble(v.pub_vbc);
		stream.writeUint8(v.isTrade);
	}

}
}
