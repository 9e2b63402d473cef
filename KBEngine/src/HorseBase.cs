/*
 * Mirrors a server Horse entity on the client: it holds the replicated fields, decodes incoming
 * method calls and property updates from a MemoryStream, and turns them into calls on abstract or
 * virtual hooks. onGetBase and onGetCell create the call objects used to reach the server, and
 * onLoseCell drops the cell one. onUpdatePropertys writes each new value into its field before
 * firing the matching hook, while callPropertysSetMethods fires the hooks again with the values
 * already held. All three decoding methods look up the same Horse ScriptModule in EntityDef.
 */
namespace KBEngine
{
    /// <summary>
    /// Client mirror of the server's Horse entity (module 3). The subclass supplies a handler for each
    /// server-to-client method; this class decodes the wire format and dispatches it.
    /// </summary>
    public abstract class HorseBase : Entity
    {
        /// <summary>
        /// Null until onGetBase runs; getBaseEntityCall returns this field, so callers see null
        /// before then.
        /// </summary>
        public EntityBaseEntityCall_HorseBase baseEntityCall = null;
        /// <summary>
        /// Set by onGetCell and reset to null by onLoseCell, so it is only usable while the entity
        /// has a cell.
        /// </summary>
        public EntityCellEntityCall_HorseBase cellEntityCall = null;
        /// <summary>
        /// In this class, entityNO, modelScale, name and uid are written only by onUpdatePropertys,
        /// and each write is followed by its own virtual change hook.
        /// </summary>
        public uint entityNO = 0;
        public byte modelScale = 30;
        public string name = System.String.Empty;
        public uint uid = 0;
        public HorseBase() { }
        /// <summary>
        /// Each abstract method below is a server-to-client call, decoded by onRemoteMethodCall.
        /// </summary>
        public abstract void onJump();
        /// <summary>
        /// onReqEnterHorseGame and onReqLeaveHorseGame receive the single byte that
        /// onRemoteMethodCall reads in cases 99 and 100.
        /// </summary>
        public abstract void onReqEnterHorseGame(byte arg1);
        public abstract void onReqLeaveHorseGame(byte arg1);
        /// <summary>
        /// Property change hooks take the previous value; the field already holds the new one.
        /// </summary>
        public virtual void onEntityNOChanged(uint oldValue) { }
        public virtual void onModelScaleChanged(byte oldValue) { }
        public virtual void onNameChanged(string oldValue) { }
        public virtual void onUidChanged(uint oldValue) { }
        /// <summary>
        /// Builds a new base call object from this entity's id and className each time it runs,
        /// replacing any earlier one.
        /// </summary>
        public override void onGetBase()
        {
            baseEntityCall = new EntityBaseEntityCall_HorseBase(id, className);
        }
        public override void onGetCell()
        {
            cellEntityCall = new EntityCellEntityCall_HorseBase(id, className);
        }
        /// <summary>
        /// After this, getCellEntityCall returns null until onGetCell runs again.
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
        /// <summary>
        /// Decodes one server method call: a component property id and a method alias id (one byte
        /// each with aliasing, two without), then the arguments in definition order.
        /// </summary>
        public override void onRemoteMethodCall(MemoryStream stream)
        {
            ScriptModule scriptModule = EntityDef.moduledefs["Horse"];
            ushort methodUtype = 0;
            ushort componentPropertyUType = 0;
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
            // A component id of 0 means the method belongs to the entity itself. The id read from
            // the stream is a key into idmethods, and the switch below then uses the found
            // method's own methodUtype, not the raw id.
            if (componentPropertyUType == 0)
            {
                memberMethod = scriptModule.idmethods[methodUtype];
            }
            else
            {
                Property property = scriptModule.idpropertys[componentPropertyUType];
                return;
            }
            // A methodUtype with no case here reads no arguments and calls no hook.
            switch (memberMethod.methodUtype)
            {
                #region Method::HorseBase::onJump
                case 98:
                    {
                        onJump();
                    }
                    break;
                #endregion

                #region Method::HorseBase::onReqEnterHorseGame
                case 99:
                    {
                        // Each case must read exactly the arguments its method declares; here that
                        // is one byte.
                        byte arg1 = stream.readUint8();  // UINT8
                        onReqEnterHorseGame(arg1);
                    }
                    break;
                #endregion

                #region Method::HorseBase::onReqLeaveHorseGame
                case 100:
                    {
                        byte arg1 = stream.readUint8();  // UINT8
                        onReqLeaveHorseGame(arg1);
                    }
                    break;
                #endregion
            }
        }
        /// <summary>
        /// Applies a batch of property updates, reading entries until the stream is empty. Each case
        /// consumes exactly its own value's bytes.
        /// </summary>
        public override void onUpdatePropertys(MemoryStream stream)
        {
            ScriptModule scriptModule = EntityDef.moduledefs["Horse"];
            System.Collections.Generic.Dictionary<ushort, Property> pdatas = scriptModule.idpropertys;
            // An empty stream runs no iterations and fires no hooks; an update of several
            // properties arrives as consecutive entries, which are processed in stream order.
            while (stream.length() > 0)
            {
                ushort _t_utype = 0;
                ushort childsize = 0;
                // The header width follows usePropertyDescrAlias: one byte per value with
                // aliasing, two without. For example, the bytes 0 and 4 with aliasing select
                // pdatas[4].
                if (scriptModule.usePropertyDescrAlias)
                {
                    _t_utype = stream.readUint8();
                    childsize = stream.readUint8();
                }
                else
                {
                    _t_utype = stream.readUint16();
                    childsize = stream.readUint16();
                }
                Property prop = null;
                // When the first value is zero, the second value, childsize, is used as the key
                // into pdatas. Because pdatas is a Dictionary, an unknown key throws
                // KeyNotFoundException and stops the remaining updates.
                if (_t_utype == 0)
                {
                    prop = pdatas[childsize];
                }
                else
                {
                    Property _t_prop = pdatas[_t_utype];
                    return;
                }
                // The switch uses prop.properUtype, not the key: callPropertysSetMethods finds
                // entityNO at key 4, while here entityNO is case 58, and position is key 1 but
                // case 40000.
                switch(prop.properUtype)
                {
                    case 40001:
                        {
                            // direction and position are inherited fields; their hooks,
                            // onDirectionChanged and onPositionChanged, are not declared in this
                            // class.
                            UnityEngine.Vector3 oldval_direction = direction;
                            direction = stream.readVector3();
                            // A base property fires its hook only once the entity is inited, and a
                            // cell property only while the entity is in the world; the value is
                            // stored either way.
                            if(prop.isBase())
                            {
                                if(inited)
                                	onDirectionChanged(oldval_direction);//onDirectionChanged_Horse
                            }
                            else
                            {
                                if(inWorld)
                                	onDirectionChanged(oldval_direction);//onDirectionChanged_Horse
                            }
                        }
                        break;
                    case 58:
                        {
                            uint oldval_entityNO = entityNO;
                            // entityNO is read as a uint32; this read width must match the
                            // server's property type, or every later entry in the batch is
                            // misaligned.
                            entityNO = stream.readUint32();
                            if(prop.isBase())
                            {
                                if(inited)
                                	onEntityNOChanged(oldval_entityNO);//onEntityNOChanged_Horse
                            }
                            else
                            {
                                if(inWorld)
                                	onEntityNOChanged(oldval_entityNO);//onEntityNOChanged_Horse
                            }
                        }
                        break;
                    case 49:
                        {
                            byte oldval_modelScale = modelScale;
                            // modelScale is a single byte, so its values range from 0 to 255.
                            modelScale = stream.readUint8();
                            if(prop.isBase())
                            {
                                if(inited)
                                	onModelScaleChanged(oldval_modelScale);//onModelScaleChanged_Horse
                            }
                            else
                            {
                                if(inWorld)
                                	onModelScaleChanged(oldval_modelScale);//onModelScaleChanged_Horse
                            }
                        }
                        break;
                    case 50:
                        {
                            string oldval_name = name;
                            // The old string reference is kept before readUnicode replaces it, so
                            // onNameChanged can compare the old and new names.
                            name = stream.readUnicode();
                            if(prop.isBase())
                            {
                                if(inited)
                                	onNameChanged(oldval_name);//onNameChanged_Horse
                            }
                            else
                            {
                                if(inWorld)
                                	onNameChanged(oldval_name);//onNameChanged_Horse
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
                                	onPositionChanged(oldval_position);//onPositionChanged_Horse
                            }
                            else
                            {
                                if(inWorld)
                                	onPositionChanged(oldval_position);//onPositionChanged_Horse
                            }
                        }
                        break;
                    case 40002:
                        {
                            // spaceID is read and discarded to keep the stream aligned.
                            stream.readUint32();
                        }
                        break;
                    case 51:
                        {
                            uint oldval_uid = uid;
                            // uid follows the same pattern: the uint32 replaces the field even
                            // when the hook is skipped because the entity is not yet inited or not
                            // in the world.
                            uid = stream.readUint32();
                            if(prop.isBase())
                            {
                                if(inited)
                                	onUidChanged(oldval_uid);//onUidChanged_Horse
                            }
                            else
                            {
                                if(inWorld)
                                	onUidChanged(oldval_uid);//onUidChanged_Horse
                            }
                        }
                        break;
                    default:
                        break;
                };
            };
        }

        /// <summary>
        /// Fires every change hook once with the current values: base properties only while inited
        /// and not in the world, cell properties only in the world (owner-only ones only on the
        /// player). The keys are the module-local alias ids.
        /// </summary>
        public override void callPropertysSetMethods()
        {
            // Uses the same Horse module as the decoders; every key used below (1, 2, 4, 5, 6, 7)
            // must exist in idpropertys, or the Dictionary indexer throws KeyNotFoundException.
            ScriptModule scriptModule = EntityDef.moduledefs["Horse"];
            System.Collections.Generic.Dictionary<ushort, Property> pdatas = scriptModule.idpropertys;
            // The old value passed to each hook is simply the current field, so hooks called from
            // here receive the same value the field holds, and a hook comparing old and new sees
            // no difference.
            UnityEngine.Vector3 oldval_direction = direction;
            // Hooks run in the order direction, entityNO, modelScale, name, position, uid, which
            // is not key order: position has key 1 but comes fifth.
            Property prop_direction = pdatas[2];
            if(prop_direction.isBase())
            {
                if(inited && !inWorld)
                    onDirectionChanged(oldval_direction);//onDirectionChanged_Horse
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
                    	onDirectionChanged(oldval_direction);//onDirectionChanged_Horse
                    }
                }
            }
            uint oldval_entityNO = entityNO;
            Property prop_entityNO = pdatas[4];
            if(prop_entityNO.isBase())
            {
                if(inited && !inWorld)
                    onEntityNOChanged(oldval_entityNO);//onEntityNOChanged_Horse
            }
            else
            {
                if(inWorld)
                {
                    if(prop_entityNO.isOwnerOnly() && !isPlayer())
                    {
                    }
                    else
                    {
                    	onEntityNOChanged(oldval_entityNO);//onEntityNOChanged_Horse
                    }
                }
            }
            byte oldval_modelScale = modelScale;
            Property prop_modelScale = pdatas[5];
            if(prop_modelScale.isBase())
            {
                if(inited && !inWorld)
                    onModelScaleChanged(oldval_modelScale);//onModelScaleChanged_Horse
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
                    	onModelScaleChanged(oldval_modelScale);//onModelScaleChanged_Horse
                    }
                }
            }
            string oldval_name = name;
            Property prop_name = pdatas[6];
            if(prop_name.isBase())
            {
                if(inited && !inWorld)
                    onNameChanged(oldval_name);//onNameChanged_Horse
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
                    	onNameChanged(oldval_name);//onNameChanged_Horse
                    }
                }
            }
            UnityEngine.Vector3 oldval_position = position;
            Property prop_position = pdatas[1];
            if(prop_position.isBase())
            {
                if(inited && !inWorld)
                    onPositionChanged(oldval_position);//onPositionChanged_Horse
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
                    	onPositionChanged(oldval_position);//onPositionChanged_Horse
                    }
                }
            }
            uint oldval_uid = uid;
            Property prop_uid = pdatas[7];
            if(prop_uid.isBase())
            {
                if(inited && !inWorld)
                    onUidChanged(oldval_uid);//onUidChanged_Horse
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
                    	// uid, at key 7, is the last hook fired here; adding a property requires a
                    	// block here as well as a case in onUpdatePropertys.
                    	onUidChanged(oldval_uid);//onUidChanged_Horse
                    }
                }
            }
        }
    }
}
