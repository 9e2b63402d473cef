/*
 * Converts a MESSAGE_NOTIFY_INFO record to and from the wire in one fixed order, mixing a uint64,
 * a signed 32-bit id, strings, a double, a uint16 and several bytes.
 * DATATYPE_LIST_MESSAGE_NOTIFY_INFO uses it for each list element.
 */
namespace KBEngine
{
public class DATATYPE_MESSAGE_NOTIFY_INFO : DATATYPE_BASE
{
    public 	DATATYPE_MESSAGE_NOTIFY_INFO(){}
	/// <summary>
	/// Each read's width must match its write: msgId is signed 32-bit, rank is 16-bit, and num1
	/// through state are single bytes.
	/// </summary>
	public 	MESSAGE_NOTIFY_INFO	createFromStreamEx(MemoryStream stream)
	{
		MESSAGE_NOTIFY_INFO v = new MESSAGE_NOTIFY_INFO();
		v.uuid = stream.readUint64();
		v.msgId = stream.readInt32();
		v.hid = stream.readUnicode();
		v.race = stream.readUnicode();
		v.vbc = stream.readDouble();
		v.instime = stream.readUnicode();
		v.stime = stream.readUnicode();
		v.rank = stream.readUint16();
		v.num1 = stream.readUint8();
		v.num2 = stream.readUint8();
		v.num3 = stream.readUint8();
		v.state = stream.readUint8();
		v.buyer = stream.readUnicode();
		return v;
	}
	
	/// <summary>
	/// Writes in the same order the reader expects; changing one side alone misaligns every later
	/// field.
	/// </summary>
	public 	void	addToStreamEx(Bundle stream, MESSAGE_NOTIFY_INFO v)
	{
		stream.writeUint64(v.uuid);
		stream.writeInt32(v.msgId);
		stream.writeUnicode(v.hid);
		stream.writeUnicode(v.race);
		stream.writeDouble(v.vbc);
		stream.writeUnicode(v.instime);
		stream.writeUnicode(v.stime);
		stream.writeUint16(v.rank);
		stream.writeUint8(v.num1);
		stream.writeUint8(v.num2);
		stream.writeUint8(v.num3);
		stream.writeUint8(v.state);
		stream.writeUnicode(v.buyer);
	}

}
}
