namespace KBEngine
{
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Calls to the base part of BusinessHorseMarket on the server. EntityDef registers no base methods for it.
	/// </summary>
	public class EntityBaseEntityCall_BusinessHorseMarketBase : EntityCall
	{
		public EntityBaseEntityCall_BusinessHorseMarketBase(Int32 eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_BASE;
		}

	}

	/// <summary>
	/// Calls to the cell part of BusinessHorseMarket on the server. EntityDef registers no cell methods for it.
	/// </summary>
	public class EntityCellEntityCall_BusinessHorseMarketBase : EntityCall
	{
		public EntityCellEntityCall_BusinessHorseMarketBase(Int32 eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_CELL;
		}

	}
}
