/*
 * Client-side horse-game entity that relays requests between the UI event system and the server.
 * __init__ registers in-events, so firing reqEnterHorseGame, reqLeaveHorseGame or jump calls the
 * same-named method here. Those methods forward to the base entity call for enter and leave, and
 * to the cell entity call for jump. Server replies arrive in onReqEnterHorseGame and
 * onReqLeaveHorseGame, which fire a matching out-event on success.
 */
namespace KBEngine
{
  using UnityEngine;
  using System;

  // 引擎生成的基础模块在命名空间： KBEngine
  // 并且这些模块是可以直接访问的， 通常这里面的模块用于手动封包
  using KBEngine;

	public class Horse : HorseBase
	{
		public Horse()
		{
            Debug.LogWarning("Horse()");
		}

		public override void __init__()
		{
			Event.registerIn("reqEnterHorseGame", this, "reqEnterHorseGame");
			Event.registerIn("reqLeaveHorseGame", this, "reqLeaveHorseGame");
			Event.registerIn("jump",this,"jump");
		}

		public override void onDestroy()
		{
			// Drops the registrations made in __init__, so the events no longer reach a destroyed
			// entity.
			Event.deregisterIn(this);
		}
		public override void onEntityNOChanged(UInt32 oldValue)
		{
		}
		public override void onModelScaleChanged(Byte oldValue)
		{
		}
		public override void onNameChanged(string oldValue)
		{
		}
		public override void onUidChanged(UInt32 oldValue)
		{
		}
		public override void onReqEnterHorseGame(Byte arg1)
		{
            Debug.LogWarning("Horse:onReqEnterHorseGame");
            // Zero means success; any other value fires onServerCode with a failure message
            // instead.
            if (arg1 == 0)
			{
				Event.fireOut("onReqEnterHorseGame");
			}
			else
			{
				
				Event.fireOut("onServerCode","进入赛马场失败");//服务器错误码
			}
		}
		public override void onReqLeaveHorseGame(Byte arg1)
		{
            Debug.LogWarning("Horse:onReqLeaveHorseGame");
            if (arg1 == 0)
			{
				Event.fireOut("onReqLeaveHorseGame");
			}
			else
			{
				
				Event.fireOut("onServerCode","离开赛马场失败");//服务器错误码
			}
		}
		public override void onJump()
		{
            Debug.LogWarning("Horse:onJump");
		}
		public void reqEnterHorseGame(Byte arg1)
		{
            Dbg.DEBUG_MSG("Horse::reqEnterHorseGame");
			baseEntityCall.reqEnterHorseGame(arg1);
			//拿到一个entity的baseEntityCall，调用哪个方法，chellEntityCall

		}
		public void reqLeaveHorseGame()
		{
            Dbg.DEBUG_MSG("Horse::reqLeaveHorseGame");
            baseEntityCall.reqLeaveHorseGame();
            //拿到一个entity的baseEntityCall，调用哪个方法，chellEntityCall

        }
		public void jump()
		{
            Dbg.DEBUG_MSG("Horse::jump");
            cellEntityCall.jump();
           
        }
	}
} 
