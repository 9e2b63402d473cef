/*
 * Serializes HORESR_INFOS_LIST, whose only field, values, is a list of HORSE_INFOS. The nested
 * array type writes a uint32 count followed by each item, and delegates each item to
 * DATATYPE_HORSE_INFOS.
 */
namespace KBEngine
{
using System;
using System.Collections.Generic;

public class DATATYPE_HORESR_INFOS_LIST : DATATYPE_BASE
{
	/// <summary>
	/// Handles only the list body; one itemType instance is reused for every element.
	/// </summary>
	public class DATATYPE__HORESR_INFOS_LIST_values_ArrayType_ChildArray : DATATYPE_BASE
	{
		DATATYPE_HORSE_INFOS itemType = new DATATYPE_HORSE_INFOS();

		public	List<HORSE_INFOS>	createFromStreamEx(MemoryStream stream)
		{
			uint count = stream.readUint32();
			List<HORSE_INFOS> datas = new List<HORSE_INFOS>();
			// Reads exactly count items. For example, a count of 3 reads three HORSE_INFOS, then
			// the stream is left at whatever follows.
			while(count > 0){
				count--;
				datas.Add(itemType.createFromStreamEx(stream));
			};
			return datas;
		}

		public	void	addToStreamEx(Bundle stream, List<HORSE_INFOS> v)
		{
			// The count is written first so the reader knows when to stop; an empty list writes
			// just a zero.
			stream.writeUint32((uint)v.Count);
			for(int i=0; i<v.Count; i++){
				itemType.addToStreamEx(stream, v[i]);
			};
		}
	}

	DATATYPE__HORESR_INFOS_LIST_values_ArrayType_ChildArray values_DataType = new DATATYPE__HORESR_INFOS_LIST_values_ArrayType_ChildArray();

    public 	DATATYPE_HORESR_INFOS_LIST(){}
	public 	HORESR_INFOS_LIST	createFromStreamEx(MemoryStream stream)
	{
		HORESR_INFOS_LIST v = new HORESR_INFOS_LIST();
		v.values = values_DataType.createFromStreamEx(stream);
		return v;
	}
	
	public 	void	addToStreamEx(Bundle stream, HORESR_INFOS_LIST v)
	{
		values_DataType.addToStreamEx(stream, v.values);
	}

}
}
