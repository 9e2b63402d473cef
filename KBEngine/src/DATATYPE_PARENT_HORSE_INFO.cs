/*
 * Converts a PARENT_HORSE_INFO record to and from the wire as a string, a uint64, two bytes and a
 * string; DATATYPE_LIST_PARENT_HORSE_INFO uses it per item.
 */
namespace KBEngine
{
public class DATATYPE_PARENT_HORSE_INFO : DATATYPE_BASE
{
    public 	DATATYPE_PARENT_HORSE_INFO(){}
	/// <summary>
	/// Reads in write order; rstate comes before cstate on the wire.
	/// </summary>
	public 	PARENT_HORSE_INFO	createFromStreamEx(MemoryStream stream)
	{
		PARENT_HORSE_INFO v = new PARENT_HORSE_INFO();
		v.hid = stream.readUnicode();
		v.uuid = stream.readUint64();
		v.rstate = stream.readUint8();
		v.cstate = stream.readUint8();
		v.procreate_time = stream.readUnicode();
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, PARENT_HORSE_INFO v)
	{
		stream.writeUnicode(v.hid);
		stream.writeUint64(v.uuid);
		stream.writeUint8(v.rstate);
		stream.writeUint8(v.cstate);
		stream.writeUnicode(v.procreate_time);
	}

}
}
