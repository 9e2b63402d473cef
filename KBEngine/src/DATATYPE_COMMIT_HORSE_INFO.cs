/*
 * Converts a COMMIT_HORSE_INFO record to and from the wire: a uint64, a string, two doubles and a
 * uint64, in that fixed order.
 */
namespace KBEngine
{
public class DATATYPE_COMMIT_HORSE_INFO : DATATYPE_BASE
{
    public 	DATATYPE_COMMIT_HORSE_INFO(){}
	/// <summary>
	/// Reads fields in exactly the order addToStreamEx writes them; reordering either side breaks
	/// decoding.
	/// </summary>
	public 	COMMIT_HORSE_INFO	createFromStreamEx(MemoryStream stream)
	{
		COMMIT_HORSE_INFO v = new COMMIT_HORSE_INFO();
		v.uuid = stream.readUint64();
		v.hid = stream.readUnicode();
		v.pvbc = stream.readDouble();
		v.vbc = stream.readDouble();
		v.btime = stream.readUint64();
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, COMMIT_HORSE_INFO v)
	{
		stream.writeUint64(v.uuid);
		stream.writeUnicode(v.hid);
		stream.writeDouble(v.pvbc);
		stream.writeDouble(v.vbc);
		stream.writeUint64(v.btime);
	}

}
}
