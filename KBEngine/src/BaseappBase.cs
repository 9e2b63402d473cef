/*
 * Gives the Baseapp entity the same decode path as Account, but with nothing to dispatch for
 * methods: onRemoteMethodCall reads and resolves a header, and its switch has no cases.
 * onUpdatePropertys handles position, direction and one 32-bit value that it reads and discards.
 * callPropertysSetMethods replays the position and direction hooks, and onGetBase and onGetCell
 * create the entity-call fields that onLoseCell clears.
 */
namespace KBEngine
{
	public abstract class BaseappBase : Entity
	{
		/// <summary>
		/// Both proxies stay null until onGetBase or onGetCell runs, and the cell proxy returns to
		/// null after onLoseCell.
		/// </summary>
		public EntityBaseEntityCall_BaseappBase baseEntityCall = null;
		public EntityCellEntityCall_BaseappBase cellEntityCall = null;
		public BaseappBase() { }
		public override void onGetBase()
		{
			baseEntityCall = new EntityBaseEntityCall_BaseappBase(id, className);
		}
		public override void onGetCell()
		{
			cellEntityCall = new EntityCellEntityCall_BaseappBase(id, className);
		}
		public override void onLoseCell()
		{
			cellEntityCall = null;
		}
		public override EntityCall getBaseEntityCall()
		{
			return baseEntityCall;
		}
		public override EntityCall getCellEntityCall()
		{
			return cellEntityCall;
		}
		public override void onRemoteMethodCall(MemoryStream stream)
		{
			ScriptModule scriptModule = EntityDef.moduledefs["Baseapp"];
			ushort methodUtype = 0;
			ushort componentPropertyUType = 0;
			// The header ids are one byte each with the alias flag and two bytes each without, the
			// same as for Account.
			if (scriptModule.useMethodDescrAlias)
			{
				componentPropertyUType = stream.readUint8();
				methodUtype = stream.readUint8();
			}
			else
			{
				componentPropertyUType = stream.readUint16();
				methodUtype = stream.readUint16();
			}
			Method memberMethod = null;
			if (componentPropertyUType == 0)
			{
				memberMethod = scriptModule.idmethods[methodUtype];
			}
			else
			{
				// A nonzero component id returns here without reading any arguments.
				Property property = scriptModule.idpropertys[componentPropertyUType];
				return;
			}
			// With no cases, a resolved method consumes no arguments and calls nothing.
			switch (memberMethod.methodUtype)
			{
			}
		}
		public override void onUpdatePropertys(MemoryStream stream)
		{
			ScriptModule scriptModule = EntityDef.moduledefs["Baseapp"];
			System.Collections.Generic.Dictionary<ushort, Property> pdatas = scriptModule.idpropertys;
			// Reads entries until the stream is empty; every entry must be fully consumed for the
			// next header to line up.
			while(stream.length() > 0)
			{
				ushort _t_utype = 0;
				ushort childsize = 0;  // child分块数据大小
				if (scriptModule.usePropertyDescrAlias) 
				{
					_t_utype = stream.readUint8();
					childsize = stream.readUint8();;
				}
				else
				{
					_t_utype = stream.readUint16();
					childsize = stream.readUint16();;
				}
				Property prop = null;
				if (_t_utype == 0)
				{
					// Component 0 means the second header value is the property key, e.g. header
					// 0, 1 looks up pdatas[1].
					prop = pdatas[childsize];
				}
				else
				{
					Property _t_prop = pdatas[_t_utype];  // 顶层属性数组，用于数组中的对象
					return;
				}
				switch(prop.properUtype)
				{

					case 40001:
						{
							UnityEngine.Vector3 oldval_direction = direction;
							direction = stream.readVector3();
							if(prop.isBase())
							{
								if(inited)
									onDirectionChanged(oldval_direction);//onDirectionChanged_Baseapp
							}
							else
							{
								if(inWorld)
									onDirectionChanged(oldval_direction);//onDirectionChanged_Baseapp
							}
						}
						break;
					case 40000:
						{
							UnityEngine.Vector3 oldval_position = position;
							position = stream.readVector3();
							if(prop.isBase())
							{
								if(inited)
									onPositionChanged(oldval_position);//onPositionChanged_Baseapp
							}
							else
							{
								if(inWorld)
									onPositionChanged(oldval_position);//onPositionChanged_Baseapp
							}
						}
						break;
					// Four bytes are read and discarded so that the following entry stays aligned.
					case 40002:
						{
							stream.readUint32();
						}
						break;
					default:
						break;
				};
			};
		}

		public override void callPropertysSetMethods()
		{
			ScriptModule scriptModule = EntityDef.moduledefs["Baseapp"];
			System.Collections.Generic.Dictionary<ushort, Property> pdatas = scriptModule.idpropertys;
			UnityEngine.Vector3 oldval_direction = direction;
			Property prop_direction = pdatas[2];	
			// A base property replays only while inited and not in the world; a non-base one only
			// in the world, unless it is owner-only and this is not the player.
			if(prop_direction.isBase())
			{
				if(inited && !inWorld)
					onDirectionChanged(oldval_direction);//onDirectionChanged_Baseapp
			}
			else
			{
				if(inWorld)
				{
					if(prop_direction.isOwnerOnly() && !isPlayer())
					{
					}
					else
					{
						onDirectionChanged(oldval_direction);//onDirectionChanged_Baseapp
					}
				}
			}
			UnityEngine.Vector3 oldval_position = position;
			Property prop_position = pdatas[1];	
			if(prop_position.isBase())
			{
				if(inited && !inWorld)
					onPositionChanged(oldval_position);//onPositionChanged_Baseapp
			}
			else
			{
				if(inWorld)
				{
					if(prop_position.isOwnerOnly() && !isPlayer())
					{
					}
					else
					{
						onPositionChanged(oldval_position);//onPositionChanged_Baseapp
					}
				}
			}
		}
	}
}
