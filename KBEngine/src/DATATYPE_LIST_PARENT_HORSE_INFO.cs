/*
 * Serializes LIST_PARENT_HORSE_INFO directly as a list: a uint32 count followed by that many
 * PARENT_HORSE_INFO records.
 */
namespace KBEngine
{
using System;

public class DATATYPE_LIST_PARENT_HORSE_INFO : DATATYPE_BASE
{
	DATATYPE_PARENT_HORSE_INFO itemType = new DATATYPE_PARENT_HORSE_INFO();

    public 	DATATYPE_LIST_PARENT_HORSE_INFO(){}
	public 	LIST_PARENT_HORSE_INFO	createFromStreamEx(MemoryStream stream)
	{
		// Unlike the wrapped list types, the result object itself receives the items. For example,
		// a count of 2 reads two records and adds both.
		uint count = stream.readUint32();
		LIST_PARENT_HORSE_INFO datas = new LIST_PARENT_HORSE_INFO();
		while(count > 0){
			count--;
			datas.Add(itemType.createFromStreamEx(stream));
		};
		return datas;
	}
	
	public 	void	addToStreamEx(Bundle stream, LIST_PARENT_HORSE_INFO v)
	{
		stream.writeUint32((uint)v.Count);
		
		for(int i=0; i<v.Count; i++){
			itemType.addToStreamEx(stream, v[i]);
		};
	}

}
}
