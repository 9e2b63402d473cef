/*
 * Converts a HORSE_DATA record to and from the wire as a string, a uint32, a byte and a string.
 */
namespace KBEngine
{
public class DATATYPE_HORSE_DATA : DATATYPE_BASE
{
    public 	DATATYPE_HORSE_DATA(){}
	/// <summary>
	/// Field order here and in addToStreamEx must match.
	/// </summary>
	public 	HORSE_DATA	createFromStreamEx(MemoryStream stream)
	{
		HORSE_DATA v = new HORSE_DATA();
		v.hid = stream.readUnicode();
		v.confid = stream.readUint32();
		v.generation = stream.readUint8();
		v.gene = stream.readUnicode();
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, HORSE_DATA v)
	{
		stream.writeUnicode(v.hid);
		stream.writeUint32(v.confid);
		stream.writeUint8(v.generation);
		stream.writeUnicode(v.gene);
	}

}
}
