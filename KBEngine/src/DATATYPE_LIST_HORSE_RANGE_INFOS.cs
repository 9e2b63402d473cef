/*
 * Reads and writes LIST_HORSE_RANGE_INFOS through a nested child-array serializer that handles the
 * values list, using one DATATYPE_HORSE_RANGE_INFOS instance for every element. The outer class
 * adds nothing to the stream, so its encoding is exactly that of the list.
 */
namespace KBEngine
{
using System;
using System.Collections.Generic;

/// <summary>
/// List of market page entries; a 32-bit count followed by each entry.
/// </summary>
public class DATATYPE_LIST_HORSE_RANGE_INFOS : DATATYPE_BASE
{
	public class DATATYPE__LIST_HORSE_RANGE_INFOS_values_ArrayType_ChildArray : DATATYPE_BASE
	{
		DATATYPE_HORSE_RANGE_INFOS itemType = new DATATYPE_HORSE_RANGE_INFOS();

		public	List<HORSE_RANGE_INFOS>	createFromStreamEx(MemoryStream stream)
		{
			// Elements follow one another with no separators, so each item read must consume
			// exactly its own bytes; a count of 3 runs the loop three times, with count at 3, 2
			// and 1.
			uint count = stream.readUint32();
			List<HORSE_RANGE_INFOS> datas = new List<HORSE_RANGE_INFOS>();
			while(count > 0){
				count--;
				datas.Add(itemType.createFromStreamEx(stream));
			};
			return datas;
		}

		public	void	addToStreamEx(Bundle stream, List<HORSE_RANGE_INFOS> v)
		{
			stream.writeUint32((uint)v.Count);
			for(int i=0; i<v.Count; i++){
				itemType.addToStreamEx(stream, v[i]);
			};
		}
	}

	DATATYPE__LIST_HORSE_RANGE_INFOS_values_ArrayType_ChildArray values_DataType = new DATATYPE__LIST_HORSE_RANGE_INFOS_values_ArrayType_ChildArray();

    public 	DATATYPE_LIST_HORSE_RANGE_INFOS(){}
	public 	LIST_HORSE_RANGE_INFOS	createFromStreamEx(MemoryStream stream)
	{
		LIST_HORSE_RANGE_INFOS v = new LIST_HORSE_RANGE_INFOS();
		v.values = values_DataType.createFromStreamEx(stream);
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, LIST_HORSE_RANGE_INFOS v)
	{
		values_DataType.addToStreamEx(stream, v.values);
	}

}
}
