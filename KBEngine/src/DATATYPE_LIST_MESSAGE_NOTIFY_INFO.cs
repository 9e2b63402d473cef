/*
 * Serializes LIST_MESSAGE_NOTIFY_INFO, a wrapper whose values list holds MESSAGE_NOTIFY_INFO
 * records. The nested array type writes a uint32 count, then each element through
 * DATATYPE_MESSAGE_NOTIFY_INFO; reading mirrors this.
 */
namespace KBEngine
{
using System;
using System.Collections.Generic;

public class DATATYPE_LIST_MESSAGE_NOTIFY_INFO : DATATYPE_BASE
{
	/// <summary>
	/// Encodes only the list body; the outer class wraps it into the record.
	/// </summary>
	public class DATATYPE__LIST_MESSAGE_NOTIFY_INFO_values_ArrayType_ChildArray : DATATYPE_BASE
	{
		DATATYPE_MESSAGE_NOTIFY_INFO itemType = new DATATYPE_MESSAGE_NOTIFY_INFO();

		public	List<MESSAGE_NOTIFY_INFO>	createFromStreamEx(MemoryStream stream)
		{
			// The count bounds the loop; a count of 0 yields an empty list and reads nothing more.
			uint count = stream.readUint32();
			List<MESSAGE_NOTIFY_INFO> datas = new List<MESSAGE_NOTIFY_INFO>();
			while(count > 0){
				count--;
				datas.Add(itemType.createFromStreamEx(stream));
			};
			return datas;
		}

		public	void	addToStreamEx(Bundle stream, List<MESSAGE_NOTIFY_INFO> v)
		{
			// A null list would throw here when Count is read, before anything is written.
			stream.writeUint32((uint)v.Count);
			for(int i=0; i<v.Count; i++){
				itemType.addToStreamEx(stream, v[i]);
			};
		}
	}

	DATATYPE__LIST_MESSAGE_NOTIFY_INFO_values_ArrayType_ChildArray values_DataType = new DATATYPE__LIST_MESSAGE_NOTIFY_INFO_values_ArrayType_ChildArray();

    public 	DATATYPE_LIST_MESSAGE_NOTIFY_INFO(){}
	/// <summary>
	/// The wrapper has no fields but values, so its wire form is just the list.
	/// </summary>
	public 	LIST_MESSAGE_NOTIFY_INFO	createFromStreamEx(MemoryStream stream)
	{
		LIST_MESSAGE_NOTIFY_INFO v = new LIST_MESSAGE_NOTIFY_INFO();
		v.values = values_DataType.createFromStreamEx(stream);
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, LIST_MESSAGE_NOTIFY_INFO v)
	{
		values_DataType.addToStreamEx(stream, v.values);
	}

}
}
