/*
 * Converts a PROPERTY_DATA record to and from the wire: two strings, a uint32, a signed 32-bit id,
 * a signed byte, five signed 16-bit stats and a trailing uint32.
 */
namespace KBEngine
{
public class DATATYPE_PROPERTY_DATA : DATATYPE_BASE
{
    public 	DATATYPE_PROPERTY_DATA(){}
	/// <summary>
	/// The read order and widths must match addToStreamEx.
	/// </summary>
	public 	PROPERTY_DATA	createFromStreamEx(MemoryStream stream)
	{
		PROPERTY_DATA v = new PROPERTY_DATA();
		v.hid = stream.readUnicode();
		v.gene = stream.readUnicode();
		v.grade = stream.readUint32();
		v.newid = stream.readInt32();
		// type is a signed 8-bit value, unlike the unsigned bytes in the other records.
		v.type = stream.readInt8();
		v.inistr = stream.readInt16();
		v.iniacc = stream.readInt16();
		v.inista = stream.readInt16();
		v.inipow = stream.readInt16();
		v.iniski = stream.readInt16();
		v.qua = stream.readUint32();
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, PROPERTY_DATA v)
	{
		stream.writeUnicode(v.hid);
		stream.writeUnicode(v.gene);
		stream.writeUint32(v.grade);
		stream.writeInt32(v.newid);
		stream.writeInt8(v.type);
		stream.writeInt16(v.inistr);
		stream.writeInt16(v.iniacc);
		stream.writeInt16(v.inista);
		stream.writeInt16(v.inipow);
		stream.writeInt16(v.iniski);
		stream.writeUint32(v.qua);
	}

}
}
