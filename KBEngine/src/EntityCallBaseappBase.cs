namespace KBEngine
{
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Calls to the base part of Baseapp on the server. EntityDef registers no base methods for it.
	/// </summary>
	public class EntityBaseEntityCall_BaseappBase : EntityCall
	{
		public EntityBaseEntityCall_BaseappBase(Int32 eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_BASE;
		}

	}

	/// <summary>
	/// Calls to the cell part of Baseapp on the server. EntityDef registers no cell methods for it.
	/// </summary>
	public class EntityCellEntityCall_BaseappBase : EntityCall
	{
		public EntityCellEntityCall_BaseappBase(Int32 eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_CELL;
		}

	}
}
