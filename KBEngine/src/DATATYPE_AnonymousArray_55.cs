/*
 * Serializes a list of MESSAGE_NOTIFY_INFO as a 32-bit count followed by each message. One
 * DATATYPE_MESSAGE_NOTIFY_INFO reads and writes every element.
 */
namespace KBEngine
{
using System;
using System.Collections.Generic;

/// <summary>
/// MESSAGE_NOTIFY_INFO[] (onReqMessageNotifyList); a 32-bit count followed by each message.
/// </summary>
public class DATATYPE_AnonymousArray_55 : DATATYPE_BASE
{
	DATATYPE_MESSAGE_NOTIFY_INFO itemType = new DATATYPE_MESSAGE_NOTIFY_INFO();

    public 	DATATYPE_AnonymousArray_55(){}
	public 	List<MESSAGE_NOTIFY_INFO>	createFromStreamEx(MemoryStream stream)
	{
		// A count of 0 gives an empty list, not null.
		uint count = stream.readUint32();
		List<MESSAGE_NOTIFY_INFO> datas = new List<MESSAGE_NOTIFY_INFO>();
		while(count > 0){
			count--;
			datas.Add(itemType.createFromStreamEx(stream));
		};
		return datas;
	}
	
	public 	void	addToStreamEx(Bundle stream, List<MESSAGE_NOTIFY_INFO> v)
	{
		stream.writeUint32((uint)v.Count);
		for(int i=0; i<v.Count; i++){
			itemType.addToStreamEx(stream, v[i]);
		};
	}

}
}
