/*
 * Keeps the client-side copy of a market entity's synced properties and applies server updates to
 * it. onUpdatePropertys reads (index, type) id pairs from a stream, looks each one up in the
 * module's property table, overwrites the matching field and calls its change hook.
 * callPropertysSetMethods fires the same hooks once for every property, gated on the entity's
 * inited and inWorld state. onGetBase, onGetCell and onLoseCell create or clear the entity-call
 * objects that the two getters return. Subclasses react to changes by overriding the empty virtual
 * on...Changed hooks.
 */
namespace KBEngine
{
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Abstract, so a concrete subclass supplies behaviour; this layer only decodes data and dispatches
/// hooks.
/// </summary>
public abstract class BusinessHorseMarketBase : Entity
{
	/// <summary>
	/// Stays null until onGetBase runs; getBaseEntityCall returns whatever is here.
	/// </summary>
	public EntityBaseEntityCall_BusinessHorseMarketBase baseEntityCall = null;
	/// <summary>
	/// Set by onGetCell and reset to null by onLoseCell, so callers of getCellEntityCall must
	/// handle null.
	/// </summary>
	public EntityCellEntityCall_BusinessHorseMarketBase cellEntityCall = null;
	/// <summary>
	/// Holds 30 until the first server update overwrites it.
	/// </summary>
	public byte modelScale = 30;
	public string name = (string)System.String.Empty;
	public uint uid;
	public BusinessHorseMarketBase():base()
	{
	}
	
	/// <summary>
	/// Each hook receives the value held before the update; the field already holds the new one
	/// when the hook runs.
	/// </summary>
	public virtual void onModelScaleChanged(byte oldValue)
	{
	}
	
	public virtual void onNameChanged(string oldValue)
	{
	}
	
	public virtual void onUidChanged(uint oldValue)
	{
	}
	
	public override void onGetBase()
	{
		baseEntityCall = new EntityBaseEntityCall_BusinessHorseMarketBase(id, className);
	}
	
	public override void onGetCell()
	{
		cellEntityCall = new EntityCellEntityCall_BusinessHorseMarketBase(id, className);
	}
	
	/// <summary>
	/// Only the cell call is dropped; baseEntityCall is kept.
	/// </summary>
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
		ScriptModule sm = EntityDef.moduledefs["BusinessHorseMarket"];
		ushort methodUtype = 0;
		ushort componentPropertyUType = 0;
		
		// The module flag picks the id width: one byte each when aliases are on, two bytes each
		// otherwise. This must agree with the sender or every later read is misaligned.
		if(sm.useMethodDescrAlias)
		{
			componentPropertyUType = stream.readUint8();
			methodUtype = stream.readUint8();
		}
		else
		{
			componentPropertyUType = stream.readUint16();
			methodUtype = stream.readUint16();
		}
		
		Method m = null;
		
		if(componentPropertyUType == 0)
		{
			m = sm.idmethods[methodUtype];
		}
		else
		{
			Property pComponentPropertyDescription = sm.idpropertys[componentPropertyUType];
			return;
		}
	}
	
	public override void onUpdatePropertys(MemoryStream stream)
	{
		ScriptModule sm = EntityDef.moduledefs["BusinessHorseMarket"];
		Dictionary<ushort, Property> pdatas = sm.idpropertys;

		// Consumes (index, type, value) entries until the stream is empty; each case below must
		// read exactly its value's bytes so the next entry starts in the right place.
		while(stream.length() > 0)
		{
			ushort _t_utype = 0;
			ushort __idx = 0;
			if(sm.usePropertyDescrAlias)
			{
				__idx = stream.readUint8();
				_t_utype = stream.readUint8();
			}
			else
			{
				__idx = stream.readUint16();
				_t_utype = stream.readUint16();
			}
			
			Property prop = null;
			
			// An index of 0 means a property of the entity itself, found by its type id; any other
			// index names a component property, and the method returns there.
			if(__idx == 0)
			{
				prop = pdatas[_t_utype];
			}
			else
			{
				Property pComponentPropertyDescription = pdatas[__idx];
				return;
			}
			
			// Dispatches on the property's utype; for example an entry with utype 61 reads one
			// byte into modelScale.
			switch(prop.properUtype)
			{
				case 40001:
					UnityEngine.Vector3 oldval_direction = direction;
					direction = stream.readVector3();

					// Base-side properties notify only once the entity is inited; cell-side
					// properties only while it is in the world. Values are still stored when no
					// hook fires.
					if(prop.isBase())
					{
						if(inited)
							onDirectionChanged(oldval_direction);
					}
					else
					{
						if(inWorld)
							onDirectionChanged(oldval_direction);
					}

					break;
				case 61:
					byte oldval_modelScale = modelScale;
					modelScale = stream.readUint8();

					if(prop.isBase())
					{
						if(inited)
							onModelScaleChanged(oldval_modelScale);
					}
					else
					{
						if(inWorld)
							onModelScaleChanged(oldval_modelScale);
					}

					break;
				case 62:
					string oldval_name = name;
					name = stream.readUnicode();

					if(prop.isBase())
					{
						if(inited)
							onNameChanged(oldval_name);
					}
					else
					{
						if(inWorld)
							onNameChanged(oldval_name);
					}

					break;
				case 40000:
					UnityEngine.Vector3 oldval_position = position;
					position = stream.readVector3();

					if(prop.isBase())
					{
						if(inited)
							onPositionChanged(oldval_position);
					}
					else
					{
						if(inWorld)
							onPositionChanged(oldval_position);
					}

					break;
				// The value is read only to move the stream past it; no field is set.
				case 40002:
					stream.readUint32();
					break;
				case 63:
					uint oldval_uid = uid;
					uid = stream.readUint32();

					if(prop.isBase())
					{
						if(inited)
							onUidChanged(oldval_uid);
					}
					else
					{
						if(inWorld)
							onUidChanged(oldval_uid);
					}

					break;
				default:
					break;
			};
		};
	}
	
	/// <summary>
	/// Runs every property's hook once, using the property table entries at ids 2, 4, 5, 1 and 6.
	/// </summary>
	public override void callPropertysSetMethods()
	{
		ScriptModule sm = EntityDef.moduledefs["BusinessHorseMarket"];
		Dictionary<ushort, Property> pdatas = sm.idpropertys;

		// The old value is captured from the current field with nothing changing it first, so the
		// hook gets the same value that the field holds.
		UnityEngine.Vector3 oldval_direction = direction;
		Property prop_direction = pdatas[2];
		if(prop_direction.isBase())
		{
			// Base properties fire here only between init and entering the world.
			if(inited && !inWorld)
				onDirectionChanged(oldval_direction);
		}
		else
		{
			if(inWorld)
			{
				// Owner-only cell properties are skipped unless this entity is the player; the
				// empty branch is what skips them.
				if(prop_direction.isOwnerOnly() && !isPlayer())
				{
				}
				else
				{
					onDirectionChanged(oldval_direction);
				}
			}
		}

		byte oldval_modelScale = modelScale;
		Property prop_modelScale = pdatas[4];
		if(prop_modelScale.isBase())
		{
			if(inited && !inWorld)
				onModelScaleChanged(oldval_modelScale);
		}
		else
		{
			if(inWorld)
			{
				if(prop_modelScale.isOwnerOnly() && !isPlayer())
				{
				}
				else
				{
					onModelScaleChanged(oldval_modelScale);
				}
			}
		}

		string oldval_name = name;
		Property prop_name = pdatas[5];
		if(prop_name.isBase())
		{
			if(inited && !inWorld)
				onNameChanged(oldval_name);
		}
		else
		{
			if(inWorld)
			{
				if(prop_name.isOwnerOnly() && !isPlayer())
				{
				}
				else
				{
					onNameChanged(oldval_name);
				}
			}
		}

		UnityEngine.Vector3 oldval_position = position;
		Property prop_position = pdatas[1];
		if(prop_position.isBase())
		{
			if(inited && !inWorld)
				onPositionChanged(oldval_position);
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
					onPositionChanged(oldval_position);
				}
			}
		}

		uint oldval_uid = uid;
		Property prop_uid = pdatas[6];
		if(prop_uid.isBase())
		{
			if(inited && !inWorld)
				onUidChanged(oldval_uid);
		}
		else
		{
			if(inWorld)
			{
				if(prop_uid.isOwnerOnly() && !isPlayer())
				{
				}
				else
				{
					onUidChanged(oldval_uid);
				}
			}
		}
	}
}
}
