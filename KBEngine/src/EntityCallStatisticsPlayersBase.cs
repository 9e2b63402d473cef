namespace KBEngine
{
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Calls to the base part of StatisticsPlayers on the server. EntityDef registers no base methods for it.
	/// </summary>
	public class EntityBaseEntityCall_StatisticsPlayersBase : EntityCall
	{
		public EntityBaseEntityCall_StatisticsPlayersBase(Int32 eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_BASE;
		}

	}

	/// <summary>
	/// Calls to the cell part of StatisticsPlayers on the server. EntityDef registers no cell methods for it.
	/// </summary>
	public class EntityCellEntityCall_StatisticsPlayersBase : EntityCall
	{
		public EntityCellEntityCall_StatisticsPlayersBase(Int32 eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_CELL;
		}

	}
}
