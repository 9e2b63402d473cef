/*
 * Converts a TASK_INFO record to and from the wire as a uint32 followed by four single bytes.
 */
namespace KBEngine
{
public class DATATYPE_TASK_INFO : DATATYPE_BASE
{
    public 	DATATYPE_TASK_INFO(){}
	/// <summary>
	/// Reads in write order; the four byte fields each hold 0 to 255.
	/// </summary>
	public 	TASK_INFO	createFromStreamEx(MemoryStream stream)
	{
		TASK_INFO v = new TASK_INFO();
		v.taskid = stream.readUint32();
		v.curcount = stream.readUint8();
		v.maxcount = stream.readUint8();
		v.fstate = stream.readUint8();
		v.type = stream.readUint8();
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, TASK_INFO v)
	{
		stream.writeUint32(v.taskid);
		stream.writeUint8(v.curcount);
		stream.writeUint8(v.maxcount);
		stream.writeUint8(v.fstate);
		stream.writeUint8(v.type);
	}

}
}
