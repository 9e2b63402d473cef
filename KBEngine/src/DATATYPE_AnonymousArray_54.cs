/*
 * Converts a list of NEW_PROCREATE_INFO to and from the stream: first a 32-bit count, then each
 * entry, all handled by one DATATYPE_NEW_PROCREATE_INFO.
 */
namespace KBEngine
{
using System;
using System.Collections.Generic;

/// <summary>
/// NEW_PROCREATE_INFO[] (onReqGetNewProcreateHorseList); a 32-bit count followed by each entry.
/// </summary>
public class DATATYPE_AnonymousArray_54 : DATATYPE_BASE
{
	DATATYPE_NEW_PROCREATE_INFO itemType = new DATATYPE_NEW_PROCREATE_INFO();

    public 	DATATYPE_AnonymousArray_54(){}
	public 	List<NEW_PROCREATE_INFO>	createFromStreamEx(MemoryStream stream)
	{
		uint count = stream.readUint32();
		List<NEW_PROCREATE_INFO> datas = new List<NEW_PROCREATE_INFO>();
		// Each entry consumes its own bytes in turn, so the count must match what the writer put
		// down.
		while(count > 0){
			count--;
			datas.Add(itemType.createFromStreamEx(stream));
		};
		return datas;
	}
	
	public 	void	addToStreamEx(Bundle stream, List<NEW_PROCREATE_INFO> v)
	{
		stream.writeUint32((uint)v.Count);
		for(int i=0; i<v.Count; i++){
			itemType.addToStreamEx(stream, v[i]);
		};
	}

}
}
