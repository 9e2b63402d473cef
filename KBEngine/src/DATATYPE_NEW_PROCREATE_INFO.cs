/*
 * Converts one NEW_PROCREATE_INFO record to and from the stream: eight fields, four of them
 * Unicode strings including procreate_time, read and written in one shared order.
 */
namespace KBEngine
{
/// <summary>
/// Serializer for a new breeding pair entry; fields in the order of NEW_PROCREATE_INFO in KBETypes.cs.
/// </summary>
public class DATATYPE_NEW_PROCREATE_INFO : DATATYPE_BASE
{
    public 	DATATYPE_NEW_PROCREATE_INFO(){}
	/// <summary>
	/// The fixed-width fields take 17 bytes: uuid 8, confid 4, generation 1 and waittime 4.
	/// </summary>
	public 	NEW_PROCREATE_INFO	createFromStreamEx(MemoryStream stream)
	{
		NEW_PROCREATE_INFO v = new NEW_PROCREATE_INFO();
		v.uuid = stream.readUint64();
		v.hid = stream.readUnicode();
		v.confid = stream.readUint32();
		v.race = stream.readUnicode();
		v.procreate_time = stream.readUnicode();
		v.generation = stream.readUint8();
		v.waittime = stream.readUint32();
		v.costume = stream.readUnicode();
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, NEW_PROCREATE_INFO v)
	{
		stream.writeUint64(v.uuid);
		stream.writeUnicode(v.hid);
		stream.writeUint32(v.confid);
		stream.writeUnicode(v.race);
		stream.writeUnicode(v.procreate_time);
		stream.writeUint8(v.generation);
		stream.writeUint32(v.waittime);
		stream.writeUnicode(v.costume);
	}

}
}
