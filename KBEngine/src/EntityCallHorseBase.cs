namespace KBEngine
{
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Calls to the base part of Horse on the server, one method for each base method EntityDef registers;
	/// each writes the method utype and its arguments in definition order.
	/// </summary>
	public class EntityBaseEntityCall_HorseBase : EntityCall
	{
		public EntityBaseEntityCall_HorseBase(Int32 eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_BASE;
		}

		public void reqEnterHorseGame(Byte arg1)
		{
			Bundle pBundle = newCall("reqEnterHorseGame", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint8(arg1);
			sendCall(null);
		}

		public void reqLeaveHorseGame()
		{
			Bundle pBundle = newCall("reqLeaveHorseGame", 0);
			if(null == pBundle)
				return;

			sendCall(null);
		}
	}

	/// <summary>
	/// Calls to the cell part of Horse on the server, one method for each cell method EntityDef registers;
	/// each writes the method utype and its arguments in definition order.
	/// </summary>
	public class EntityCellEntityCall_HorseBase : EntityCall
	{
		public EntityCellEntityCall_HorseBase(Int32 eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_CELL;
		}

		public void jump()
		{
			Bundle pBundle = newCall("jump", 0);
			if(null == pBundle)
				return;

			sendCall(null);
		}
	}
}
