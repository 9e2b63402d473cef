namespace KBEngine
{
/// <summary>
/// Serializer for a top-up order reply; fields in the order of ORDER_INFO in KBETypes.cs.
/// </summary>
public class DATATYPE_ORDER_INFO : DATATYPE_BASE
{
    public 	DATATYPE_ORDER_INFO(){}
	public 	ORDER_INFO	createFromStreamEx(MemoryStream stream)
	{
		ORDER_INFO v = new ORDER_INFO();
		v.code = stream.readUint8();
		v.orderID = stream.readUnicode();
		v.count = stream.readUint8();
		v.payway = stream.readUint8();
		v.pageHtml = stream.readUnicode();
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, ORDER_INFO v)
	{
		stream.writeUint8(v.code);
		stream.writeUnicode(v.orderID);
		stream.writeUint8(v.count);
		stream.writeUint8(v.payway);
		stream.writeUnicode(v.pageHtml);
	}

}
}
