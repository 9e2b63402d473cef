namespace KBEngine
{
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Calls to the base part of Task on the server. EntityDef registers no base methods for it.
	/// </summary>
	public class EntityBaseEntityCall_TaskBase : EntityCall
	{
		public EntityBaseEntityCall_TaskBase(Int32 eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_BASE;
		}

	}

	/// <summary>
	/// Calls to the cell part of Task on the server. EntityDef registers no cell methods for it.
	/// </summary>
	public class EntityCellEntityCall_TaskBase : EntityCall
	{
		public EntityCellEntityCall_TaskBase(Int32 eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_CELL;
		}

	}
}
