/*
 * Converts LIST_HORSE_SUB_INFO by handing its values list to a nested child-array type, which
 * reuses a single DATATYPE_HORSE_SUB_INFO for each element. No wrapper bytes are added, so the
 * output matches a bare list.
 */
namespace KBEngine
{
using System;
using System.Collections.Generic;

/// <summary>
/// List of race-horse records; a 32-bit count followed by each record.
/// </summary>
public class DATATYPE_LIST_HORSE_SUB_INFO : DATATYPE_BASE
{
	public class DATATYPE__LIST_HORSE_SUB_INFO_values_ArrayType_ChildArray : DATATYPE_BASE
	{
		DATATYPE_HORSE_SUB_INFO itemType = new DATATYPE_HORSE_SUB_INFO();

		public	List<HORSE_SUB_INFO>	createFromStreamEx(MemoryStream stream)
		{
			// A count of zero yields an empty list rather than null.
			uint count = stream.readUint32();
			List<HORSE_SUB_INFO> datas = new List<HORSE_SUB_INFO>();
			while(count > 0){
				count--;
				datas.Add(itemType.createFromStreamEx(stream));
			};
			return datas;
		}

		public	void	addToStreamEx(Bundle stream, List<HORSE_SUB_INFO> v)
		{
			// The uint count comes from v.Count; a null list throws on that access, before any
			// byte is written.
			stream.writeUint32((uint)v.Count);
			for(int i=0; i<v.Count; i++){
				itemType.addToStreamEx(stream, v[i]);
			};
		}
	}

	DATATYPE__LIST_HORSE_SUB_INFO_values_ArrayType_ChildArray values_DataType = new DATATYPE__LIST_HORSE_SUB_INFO_values_ArrayType_ChildArray();

    public 	DATATYPE_LIST_HORSE_SUB_INFO(){}
	public 	LIST_HORSE_SUB_INFO	createFromStreamEx(MemoryStream stream)
	{
		LIST_HORSE_SUB_INFO v = new LIST_HORSE_SUB_INFO();
		v.values = values_DataType.createFromStreamEx(stream);
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, LIST_HORSE_SUB_INFO v)
	{
		values_DataType.addToStreamEx(stream, v.values);
	}

}
}
