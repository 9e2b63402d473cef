/*
 * Converts LIST_TASK_INFO through a nested child-array serializer for its values list, reusing one
 * DATATYPE_TASK_INFO for each element; the outer class adds no bytes of its own.
 */
namespace KBEngine
{
using System;
using System.Collections.Generic;

/// <summary>
/// List of tasks; a 32-bit count followed by each task.
/// </summary>
public class DATATYPE_LIST_TASK_INFO : DATATYPE_BASE
{
	public class DATATYPE__LIST_TASK_INFO_values_ArrayType_ChildArray : DATATYPE_BASE
	{
		DATATYPE_TASK_INFO itemType = new DATATYPE_TASK_INFO();

		public	List<TASK_INFO>	createFromStreamEx(MemoryStream stream)
		{
			// Elements follow the count back to back; a count of 0 reads nothing more and returns
			// an empty list.
			uint count = stream.readUint32();
			List<TASK_INFO> datas = new List<TASK_INFO>();
			while(count > 0){
				count--;
				datas.Add(itemType.createFromStreamEx(stream));
			};
			return datas;
		}

		public	void	addToStreamEx(Bundle stream, List<TASK_INFO> v)
		{
			stream.writeUint32((uint)v.Count);
			for(int i=0; i<v.Count; i++){
				itemType.addToStreamEx(stream, v[i]);
			};
		}
	}

	DATATYPE__LIST_TASK_INFO_values_ArrayType_ChildArray values_DataType = new DATATYPE__LIST_TASK_INFO_values_ArrayType_ChildArray();

    public 	DATATYPE_LIST_TASK_INFO(){}
	public 	LIST_TASK_INFO	createFromStreamEx(MemoryStream stream)
	{
		LIST_TASK_INFO v = new LIST_TASK_INFO();
		v.values = values_DataType.createFromStreamEx(stream);
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, LIST_TASK_INFO v)
	{
		// A null values list throws when its Count is read, before anything is written.
		values_DataType.addToStreamEx(stream, v.values);
	}

}
}
