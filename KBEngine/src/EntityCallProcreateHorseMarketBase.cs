namespace KBEngine
{
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Calls to the base part of ProcreateHorseMarket on the server. EntityDef registers no base methods for it.
	/// </summary>
	public class EntityBaseEntityCall_ProcreateHorseMarketBase : EntityCall
	{
		public EntityBaseEntityCall_ProcreateHorseMarketBase(Int32 eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_BASE;
		}

	}

	/// <summary>
	/// Calls to the cell part of ProcreateHorseMarket on the server. EntityDef registers no cell methods for it.
	/// </summary>
	public class EntityCellEntityCall_ProcreateHorseMarketBase : EntityCall
	{
		public EntityCellEntityCall_ProcreateHorseMarketBase(Int32 eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_CELL;
		}

	}
}
