/*
 * Entity subclass tied to the "Task" module definitions. It creates its base and cell call objects
 * when the engine reports those parts, and parses incoming method and property streams using that
 * module's id-to-description tables. Direction and position updates replace the stored vectors and
 * trigger change callbacks when the entity is inited or in the world. callPropertysSetMethods can
 * replay those callbacks from the current values.
 */
namespace KBEngine
{
	using System;
	using UnityEngine; 
	using System.Collections.Generic;
	
	public abstract class TaskBase : Entity
	{
		public EntityBaseEntityCall_TaskBase baseEntityCall = null;
		/// <summary>
		/// Assigned in onGetCell and reset to null in onLoseCell; getCellEntityCall returns
		/// whatever is stored.
		/// </summary>
		public EntityCellEntityCall_TaskBase cellEntityCall = null;
		
		public TaskBase()
		{
		}
		
		public override void onGetBase()
		{
			baseEntityCall = new EntityBaseEntityCall_TaskBase(id, className);
		}
		
		public override void onGetCell()
		{
			cellEntityCall = new EntityCellEntityCall_TaskBase(id, className);
		}
		
		public override void onLoseCell()
		{
			cellEntityCall = null;
		}

		public override KBEngine.EntityCall getBaseEntityCall()
		{
			return baseEntityCall;
		}
		
		public override KBEngine.EntityCall getCellEntityCall()
		{
			return cellEntityCall;
		}
		
		public override void onRemoteMethodCall(MemoryStream stream)
		{
			ScriptModule scriptModule = KBEngine.EntityDef.moduledefs["Task"];
			
			Method m;
			
			UInt16 methodUtype = 0;
			UInt16 componentPropertyUType = 0;
			
			// With the alias flag each id is one byte, otherwise two. A header of 0,3 read as
			// bytes thus selects entity-level method 3.
			if(scriptModule.useMethodDescrAlias)
			{
				componentPropertyUType = stream.readUint8();
				methodUtype = stream.readUint8();
			}
			else
			{
				componentPropertyUType = stream.readUint16();
				methodUtype = stream.readUint16();
			}
			
			// Id 0 marks an entity-level method. Any other value leaves the method without reading
			// further.
			if(componentPropertyUType == 0)
			{
				m = scriptModule.idmethods[methodUtype];
			}
			else
			{
				Property pComponentPropertyDescription = scriptModule.idpropertys[componentPropertyUType];
				return;
			} 

		}
			
		public override void onUpdatePropertys(MemoryStream stream)
		{
			ScriptModule scriptModule = KBEngine.EntityDef.moduledefs["Task"];
			Dictionary<UInt16, KBEngine.Property> propertydescrs = scriptModule.idpropertys;

			// Reads id pairs and values back to back until the stream length reaches zero.
			while(stream.length() > 0)
			{
				UInt16 componentPropertyUType = 0;
				UInt16 utype = 0;
				
				if(scriptModule.usePropertyDescrAlias)
				{
					componentPropertyUType = stream.readUint8();
					utype = stream.readUint8();
				}
				else
				{
					componentPropertyUType = stream.readUint16();
					utype = stream.readUint16();
				}
				
				Property propertydescription = null;
				
				if(componentPropertyUType == 0)
				{
					propertydescription = propertydescrs[utype];
				}
				else
				{
					Property pComponentPropertyDescription = propertydescrs[componentPropertyUType];
					return;
				}
				
				switch(propertydescription.properUtype)
				{
					case 40001:
						Vector3 old_direction = direction;
						direction = stream.readVector3();
						// Base properties notify after initialization; cell properties notify only
						// in the world.
						if(propertydescription.isBase())
						{
							if(inited)
								onDirectionChanged(old_direction);
						}
						else
						{
							if(inWorld)
								onDirectionChanged(old_direction);								
						}
						
						break;
					case 40000:
						Vector3 old_position = position;
						position = stream.readVector3();
						if(propertydescription.isBase())
						{
							if(inited)
								onPositionChanged(old_position);
						}
						else
						{
							if(inWorld)
								onPositionChanged(old_position);								
						}
						
						break;
					// Four bytes are consumed and thrown away so the following id pair starts at
					// the right offset.
					case 40002:
						stream.readUint32();
						break;
				};
			}	
			
		}
		
		public override void callPropertysSetMethods()
		{
			ScriptModule scriptModule = KBEngine.EntityDef.moduledefs["Task"];
			Dictionary<UInt16, KBEngine.Property> propertydescrs = scriptModule.idpropertys;
			Vector3 old_direction_direction = direction;
			// A missing key 2 or 1 throws KeyNotFoundException, since idpropertys is a plain
			// dictionary.
			Property property_direction = propertydescrs[2];
			// Base-side callbacks fire only when inited and not yet in the world; the cell branch
			// covers the in-world case.
			if(property_direction.isBase())
			{
				if(inited && !inWorld)
					onDirectionChanged(old_direction_direction);
			}
			else
			{
				if(inWorld)
				{
					// Skips the callback for owner-only properties on entities other than the
					// player.
					if(property_direction.isOwnerOnly() && !isPlayer())
					{
					}
					else
					{
						onDirectionChanged(old_direction_direction);
					}
				}								
			}

			

			Vector3 old_position_position = position;
			Property property_position = propertydescrs[1];
			if(property_position.isBase())
			{
				if(inited && !inWorld)
					onPositionChanged(old_position_position);
			}
			else
			{
				if(inWorld)
				{
					if(property_position.isOwnerOnly() && !isPlayer())
					{
					}
					else
					{
						onPositionChanged(old_position_position);
					}
				}								
			}

		}
	}
} 
