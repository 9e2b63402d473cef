/*
 * Serializes LIST_PUBLISH_HORSE_INFO, whose values field is a list of PUBLISH_HORSE_INFO. A uint32
 * count comes first, then each element is encoded by DATATYPE_PUBLISH_HORSE_INFO; decoding
 * reverses this.
 */
namespace KBEngine
{
using System;
using System.Collections.Generic;

public class DATATYPE_LIST_PUBLISH_HORSE_INFO : DATATYPE_BASE
{
	/// <summary>
	/// Encodes the list body only; the outer class wraps it.
	/// </summary>
	public class DATATYPE__LIST_PUBLISH_HORSE_INFO_values_ArrayType_ChildArray : DATATYPE_BASE
	{
		DATATYPE_PUBLISH_HORSE_INFO itemType = new DATATYPE_PUBLISH_HORSE_INFO();

		public	List<PUBLISH_HORSE_INFO>	createFromStreamEx(MemoryStream stream)
		{
			// For example, a count of 1 reads one record and returns a one-item list.
			uint count = stream.readUint32();
			List<PUBLISH_HORSE_INFO> datas = new List<PUBLISH_HORSE_INFO>();
			while(count > 0){
				count--;
				datas.Add(itemType.createFromStreamEx(stream));
			};
			return datas;
		}

		public	void	addToStreamEx(Bundle stream, List<PUBLISH_HORSE_INFO> v)
		{
			// Writing an empty list emits only a zero count.
			stream.writeUint32((uint)v.Count);
			for(int i=0; i<v.Count; i++){
				itemType.addToStreamEx(stream, v[i]);
			};
		}
	}

	DATATYPE__LIST_PUBLISH_HORSE_INFO_values_ArrayType_ChildArray values_DataType = new DATATYPE__LIST_PUBLISH_HORSE_INFO_values_ArrayType_ChildArray();

    public 	DATATYPE_LIST_PUBLISH_HORSE_INFO(){}
	/// <summary>
	/// Nothing but the values list is on the wire for this wrapper.
	/// </summary>
	public 	LIST_PUBLISH_HORSE_INFO	createFromStreamEx(MemoryStream stream)
	{
		LIST_PUBLISH_HORSE_INFO v = new LIST_PUBLISH_HORSE_INFO();
		v.values = values_DataType.createFromStreamEx(stream);
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, LIST_PUBLISH_HORSE_INFO v)
	{
		values_DataType.addToStreamEx(stream, v.values);
	}

}
}
