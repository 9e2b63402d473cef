/*
 * Reads and writes a list of HORSE_HOME_INFO as a 32-bit element count followed by the elements in
 * order. A single DATATYPE_HORSE_HOME_INFO does the work for every element.
 */
namespace KBEngine
{
using System;
using System.Collections.Generic;

/// <summary>
/// HORSE_HOME_INFO[] (onReqBusinessHorseList); a 32-bit count followed by each horse.
/// </summary>
public class DATATYPE_AnonymousArray_53 : DATATYPE_BASE
{
	DATATYPE_HORSE_HOME_INFO itemType = new DATATYPE_HORSE_HOME_INFO();

    public 	DATATYPE_AnonymousArray_53(){}
	public 	List<HORSE_HOME_INFO>	createFromStreamEx(MemoryStream stream)
	{
		uint count = stream.readUint32();
		List<HORSE_HOME_INFO> datas = new List<HORSE_HOME_INFO>();
		while(count > 0){
			count--;
			datas.Add(itemType.createFromStreamEx(stream));
		};
		return datas;
	}
	
	public 	void	addToStreamEx(Bundle stream, List<HORSE_HOME_INFO> v)
	{
		// An empty list writes only the count 0.
		stream.writeUint32((uint)v.Count);
		for(int i=0; i<v.Count; i++){
			itemType.addToStreamEx(stream, v[i]);
		};
	}

}
}
