/*
 * Converts a list of HORSE_RANGE_INFOS to and from the stream as a 32-bit count, then each entry
 * through one shared DATATYPE_HORSE_RANGE_INFOS.
 */
namespace KBEngine
{
using System;
using System.Collections.Generic;

/// <summary>
/// HORSE_RANGE_INFOS[] (onReqHorseSort); a 32-bit count followed by each entry.
/// </summary>
public class DATATYPE_AnonymousArray_57 : DATATYPE_BASE
{
	DATATYPE_HORSE_RANGE_INFOS itemType = new DATATYPE_HORSE_RANGE_INFOS();

    public 	DATATYPE_AnonymousArray_57(){}
	public 	List<HORSE_RANGE_INFOS>	createFromStreamEx(MemoryStream stream)
	{
		uint count = stream.readUint32();
		List<HORSE_RANGE_INFOS> datas = new List<HORSE_RANGE_INFOS>();
		while(count > 0){
			count--;
			datas.Add(itemType.createFromStreamEx(stream));
		};
		return datas;
	}
	
	public 	void	addToStreamEx(Bundle stream, List<HORSE_RANGE_INFOS> v)
	{
		// The count goes first so the reader knows how many entries to read back.
		stream.writeUint32((uint)v.Count);
		for(int i=0; i<v.Count; i++){
			itemType.addToStreamEx(stream, v[i]);
		};
	}

}
}
