namespace KBEngine
{
using System;
using System.Collections.Generic;

/// <summary>
/// No client method takes this array, so its element type cannot be read from the client
/// definitions; it is taken as UUID[] (UINT64 ids): a 32-bit count followed by each id.
/// </summary>
public class DATATYPE_AnonymousArray_56 : DATATYPE_BASE
{
    public 	DATATYPE_AnonymousArray_56(){}
	public 	List<ulong>	createFromStreamEx(MemoryStream stream)
	{
		uint count = stream.readUint32();
		List<ulong> datas = new List<ulong>();
		while(count > 0){
			count--;
			datas.Add(stream.readUint64());
		};
		return datas;
	}
	
	public 	void	addToStreamEx(Bundle stream, List<ulong> v)
	{
		stream.writeUint32((uint)v.Count);
		for(int i=0; i<v.Count; i++){
			stream.writeUint64(v[i]);
		};
	}

}
}
