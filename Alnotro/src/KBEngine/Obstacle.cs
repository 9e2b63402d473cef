/*
 * Client-side obstacle entity with no behaviour of its own: it registers no events and ignores
 * every property change, logging only when created.
 */
namespace KBEngine
{
	using UnityEngine;
	using System;

	// 引擎生成的基础模块在命名空间： KBEngine
	// 并且这些模块是可以直接访问的， 通常这里面的模块用于手动封包
	using KBEngine;

	public class Obstacle : ObstacleBase
	{
		public Obstacle()
		{
			Dbg.DEBUG_MSG("Obstacle()");
		}

		public override void __init__()
		{

		}

		public override void onDestroy()
		{
			// Clears any event registrations held for this instance.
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
		
	}
}
