/*
 * Serializes LIST_PROCREATE_HORSE_INFO, whose values field is a list of PROCREATE_HORSE_INFO. The
 * nested array type writes a uint32 count, then hands each element to
 * DATATYPE_PROCREATE_HORSE_INFO; reading follows the same order.
 */
namespace KBEngine
{
using System;
using System.Collections.Generic;

public class DATATYPE_LIST_PROCREATE_HORSE_INFO : DATATYPE_BASE
{
	/// <summary>
	/// Holds the list codec; its one itemType instance is reused for each element.
	/// </summary>
	public class DATATYPE__LIST_PROCREATE_HORSE_INFO_values_ArrayType_ChildArray : DATATYPE_BASE
	{
		DATATYPE_PROCREATE_HORSE_INFO itemType = new DATATYPE_PROCREATE_HORSE_INFO();

		public	List<PROCREATE_HORSE_INFO>	createFromStreamEx(MemoryStream stream)
		{
			// Loops exactly count times. With a count of 0 the result is an empty list and the
			// stream stays where the count ended.
			uint count = stream.readUint32();
			List<PROCREATE_HORSE_INFO> datas = new List<PROCREATE_HORSE_INFO>();
			while(count > 0){
				count--;
				datas.Add(itemType.createFromStreamEx(stream));
			};
			return datas;
		}

		public	void	addToStreamEx(Bundle stream, List<PROCREATE_HORSE_INFO> v)
		{
			// The count is taken from the list at write time, so it always matches the number of
			// items written.
			stream.writeUint32((uint)v.Count);
			for(int i=0; i<v.Count; i++){
				itemType.addToStreamEx(stream, v[i]);
			};
		}
	}

	DATATYPE__LIST_PROCREATE_HORSE_INFO_values_ArrayType_ChildArray values_DataType = new DATATYPE__LIST_PROCREATE_HORSE_INFO_values_ArrayType_ChildArray();

    public 	DATATYPE_LIST_PROCREATE_HORSE_INFO(){}
	/// <summary>
	/// The wire form of the wrapper is just its values list.
	/// </summary>
	public 	LIST_PROCREATE_HORSE_INFO	createFromStreamEx(MemoryStream stream)
	{
		LIST_PROCREATE_HORSE_INFO v = new LIST_PROCREATE_HORSE_INFO();
		v.values = values_DataType.createFromStreamEx(stream);
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, LIST_PROCREATE_HORSE_INFO v)
	{
		values_DataType.addToStreamEx(stream, v.values);
	}

}
}
