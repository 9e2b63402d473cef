/*
 * Holds the client-side copy of an entity of the ProcreateHorseMarket module: its uid, modelScale
 * and name fields, plus the base and cell entity-call handles used to reach the server. The engine
 * creates these handles through onGetBase and onGetCell and drops the cell handle in onLoseCell.
 * onUpdatePropertys decodes property records from a MemoryStream, writes each value into its field
 * and raises the matching change callback. callPropertysSetMethods raises the same callbacks again
 * from the current values. Both look up metadata in EntityDef.moduledefs["ProcreateHorseMarket"],
 * so that module definition must be loaded before either runs.
 */
namespace KBEngine
{
    using System; 
    using System.Collections.Generic; 
    using UnityEngine; 
    using KBEngine; 

    // 引擎生成的基础文件, 请勿直接修改!
    // 模块: ProcreateHorseMarketBase
    // 描述: 交配市场基础类, 负责交配市场的基础属性和远程方法存储管理
    public abstract class ProcreateHorseMarketBase : Entity
    {
        /// <summary>
        /// Created in onGetBase from the entity id and class name, and returned by
        /// getBaseEntityCall; it stays null until onGetBase has run.
        /// </summary>
        public EntityBaseEntityCall_ProcreateHorseMarketBase baseEntityCall = null;
        /// <summary>
        /// Set in onGetCell and cleared in onLoseCell, so getCellEntityCall returns null whenever
        /// the entity has no cell part.
        /// </summary>
        public EntityCellEntityCall_ProcreateHorseMarketBase cellEntityCall = null;
        public uint uid;
        /// <summary>
        /// Local default of 30, kept until a property record with utype 71 overwrites it.
        /// </summary>
        public byte modelScale = 30;
        public string name = System.String.Empty;

        public ProcreateHorseMarketBase()
        {
        }

		/// <summary>
		/// Runs after modelScale already holds the new value, so oldValue is the only way to see
		/// the previous scale; called from onUpdatePropertys and callPropertysSetMethods.
		/// </summary>
		public virtual void onModelScaleChanged(byte oldValue)
		{
			// If properties which have been set in scripts layer (such as a position property) will not apply the values from the server to the entity,
        	// You can copy and override this function to the entity.py script's implementation, server data will be applied for you. please.
		}

		/// <summary>
		/// Same contract as onModelScaleChanged: name already holds the new string when this runs.
		/// </summary>
		public virtual void onNameChanged(string oldValue)
		{
			// If properties which have been set in scripts layer (such as a position property) will not apply the values from the server to the entity,
        	// You can copy and override this function to the entity.py script's implementation, server data will be applied for you. please.
		}

		/// <summary>
		/// Same contract as onModelScaleChanged: uid already holds the new value when this runs.
		/// </summary>
		public virtual void onUidChanged(uint oldValue)
		{
			// If properties which have been set in scripts layer (such as a position property) will not apply the values from the server to the entity,
        	// You can copy and override this function to the entity.py script's implementation, server data will be applied for you. please.
		}

        // 相关处理接口
        public override void onGetBase()
        {
            baseEntityCall = new EntityBaseEntityCall_ProcreateHorseMarketBase(id, className);
        }

        public override void onGetCell()
        {
            cellEntityCall = new EntityCellEntityCall_ProcreateHorseMarketBase(id, className);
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
        
        /// <summary>
        /// Reads the header of a remote method call, which names a component property and a method.
        /// </summary>
        public override void onRemoteMethodCall(MemoryStream stream)
        {
            ScriptModule sm = EntityDef.moduledefs["ProcreateHorseMarket"];
            UInt16 methodUtype = 0;
            UInt16 componentPropertyUType = 0;
            
            // With aliasing on, both ids are sent as single bytes; otherwise as two bytes each.
            // Reading the wrong width would shift every later field in the stream.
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
            // A component id of 0 means the method belongs to the entity itself, so the method id
            // is looked up directly in the module's method table.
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

        /// <summary>
        /// Consumes the whole stream as a series of records, each made of a header followed by one
        /// property value.
        /// </summary>
        public override void onUpdatePropertys(MemoryStream stream)
        {
            ScriptModule sm = EntityDef.moduledefs["ProcreateHorseMarket"];
            Dictionary<UInt16, Property> pdatas = sm.idpropertys;

            while(stream.length() > 0)
            {
                UInt16 _t_utype = 0;
                UInt16 _t_childutype = 0;
                // The header holds two ids: a parent (component) id and a child id, one byte each
                // with aliasing on, two bytes each otherwise.
                if(sm.usePropertyDescrAlias)
                {
                    _t_utype = stream.readUint8();
                    _t_childutype = stream.readUint8();
                }
                else
                {
                    _t_utype = stream.readUint16();
                    _t_childutype = stream.readUint16();
                }

                Property _t_prop = null;
                // A parent id of 0 marks a top-level property, so the child id is the key into
                // idpropertys.
                if(_t_utype == 0)
                {
                    _t_prop = pdatas[_t_childutype];
                }
                else
                {
                    Property _t_parentProperty = pdatas[_t_utype];
                    return;
                }

                // Dispatches on properUtype, a separate numbering from the wire id used as the
                // dictionary key above.
                switch(_t_prop.properUtype)
                {
                    case 40001:
                        // The old value is saved before the field is overwritten so the callback
                        // can be given the previous value.
                        UnityEngine.Vector3 oldVal_direction = direction;
                        direction = stream.readVector3();

                        // Base-side properties notify as soon as the entity is inited; cell-side
                        // properties notify only once it is in the world. Before that, the field
                        // is updated with no callback.
                        if(_t_prop.isBase())
                        {
                            if(inited)
                                onDirectionChanged(oldVal_direction);
                        }
                        else
                        {
                            if(inWorld)
                                onDirectionChanged(oldVal_direction);
                        }

                        break;
                    case 71:
                        byte oldVal_modelScale = modelScale;
                        modelScale = stream.readUint8();

                        if(_t_prop.isBase())
                        {
                            if(inited)
                                onModelScaleChanged(oldVal_modelScale);
                        }
                        else
                        {
                            if(inWorld)
                                onModelScaleChanged(oldVal_modelScale);
                        }

                        break;
                    case 72:
                        string oldVal_name = name;
                        name = stream.readUnicode();

                        if(_t_prop.isBase())
                        {
                            if(inited)
                                onNameChanged(oldVal_name);
                        }
                        else
                        {
                            if(inWorld)
                                onNameChanged(oldVal_name);
                        }

                        break;
                    case 40000:
                        UnityEngine.Vector3 oldVal_position = position;
                        position = stream.readVector3();

                        if(_t_prop.isBase())
                        {
                            if(inited)
                                onPositionChanged(oldVal_position);
                        }
                        else
                        {
                            if(inWorld)
                                onPositionChanged(oldVal_position);
                        }

                        break;
                    case 40002:
                        // The four bytes of this value are read and discarded so that the next
                        // record header starts at the right position.
                        stream.readUint32();
                        break;
                    case 73:
                        uint oldVal_uid = uid;
                        uid = stream.readUint32();

                        if(_t_prop.isBase())
                        {
                            if(inited)
                                onUidChanged(oldVal_uid);
                        }
                        else
                        {
                            if(inWorld)
                                onUidChanged(oldVal_uid);
                        }

                        break;
                    default:
                        break;
                };
            }
        }
        
        /// <summary>
        /// Raises each change callback with the field's current value as both the new and the old
        /// value, so scripts can apply state that arrived before they were ready.
        /// </summary>
        public override void callPropertysSetMethods()
        {
            ScriptModule sm = EntityDef.moduledefs["ProcreateHorseMarket"];
            Dictionary<UInt16, Property> pdatas = sm.idpropertys;
            
            UnityEngine.Vector3 oldVal_direction = direction;		
            // Keys 1, 2, 4, 5 and 6 are the wire ids read in onUpdatePropertys headers, not the
            // properUtype values used in its switch.
            Property prop_direction = pdatas[2];
            if(prop_direction.isBase())
            {
                // Base-side properties fire here only in the window after init and before entering
                // the world. Once inWorld is true, they are skipped.
                if(inited && !inWorld)
                    onDirectionChanged(oldVal_direction);
            }
            else
            {
                if(inWorld)
                {
                    // For owner-only properties on an entity that is not the player, the callback
                    // is skipped. For example, an owner-only direction on another player's entity
                    // raises nothing.
                    if(prop_direction.isOwnerOnly() && !isPlayer())
                    {
                    }
                    else
                    {
                        onDirectionChanged(oldVal_direction);
                    }
                }
            }
            
            byte oldVal_modelScale = modelScale;		
            Property prop_modelScale = pdatas[4];
            if(prop_modelScale.isBase())
            {
                if(inited && !inWorld)
                    onModelScaleChanged(oldVal_modelScale);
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
                        onModelScaleChanged(oldVal_modelScale);
                    }
                }
            }
            
            string oldVal_name = name;		
            Property prop_name = pdatas[5];
            if(prop_name.isBase())
            {
                if(inited && !inWorld)
                    onNameChanged(oldVal_name);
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
                        onNameChanged(oldVal_name);
                    }
                }
            }
            
            UnityEngine.Vector3 oldVal_position = position;		
            Property prop_position = pdatas[1];
            if(prop_position.isBase())
            {
                if(inited && !inWorld)
                    onPositionChanged(oldVal_position);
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
                        onPositionChanged(oldVal_position);
                    }
                }
            }
            
            uint oldVal_uid = uid;		
            Property prop_uid = pdatas[6];
            if(prop_uid.isBase())
            {
                if(inited && !inWorld)
                    onUidChanged(oldVal_uid);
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
                        onUidChanged(oldVal_uid);
                    }
                }
            }
            
        }
    }
} 
