/*
 * Decodes server messages for the Account entity on the client. onRemoteMethodCall reads a method
 * header and its arguments from a MemoryStream and calls one of the abstract handlers that a
 * subclass implements. onUpdatePropertys reads property entries, stores each value in its public
 * field and raises the matching virtual change hook. Both look up the "Account" ScriptModule in
 * EntityDef.moduledefs, which decides whether ids are 8-bit or 16-bit and maps ids to Method and
 * Property entries. callPropertysSetMethods replays the change hooks with the current field
 * values, and onGetBase, onGetCell and onLoseCell create or drop the entity-call objects that the
 * two getters return.
 */
namespace KBEngine
{
    /// <summary>
    /// Abstract, so a concrete subclass must supply every remote handler below and may override the
    /// change hooks. This base class stores state and routes decoded messages to those members.
    /// </summary>
    public abstract class AccountBase : Entity
    {
        /// <summary>
        /// Proxy for calls to the base part. It stays null until onGetBase runs, and
        /// getBaseEntityCall returns it as is.
        /// </summary>
        public EntityBaseEntityCall_AccountBase baseEntityCall = null;
        /// <summary>
        /// Proxy for the cell part. onGetCell sets it and onLoseCell sets it back to null, so
        /// callers of getCellEntityCall must expect null.
        /// </summary>
        public EntityCellEntityCall_AccountBase cellEntityCall = null;
        /// <summary>
        /// Property fields hold these defaults until onUpdatePropertys overwrites them from the
        /// stream. give_prop starts at 5 and modelScale at 30 rather than zero.
        /// </summary>
        public int give_prop = 5;
        public double gold = 0.00000000f;
        public uint loginNum = 0;
        public byte modelScale = 30;
        /// <summary>
        /// String properties start empty rather than null, so hooks and readers can use them before
        /// the first update arrives.
        /// </summary>
        public string name = System.String.Empty;
        public string nickname = System.String.Empty;
        public int purify_prop = 0;
        public uint uid = 0;
        public string uuid = System.String.Empty;
        /// <summary>
        /// The constructor sets nothing; the fields get their values from the initializers above
        /// and later from the stream.
        /// </summary>
        public AccountBase() { }
        /// <summary>
        /// Remote handlers. Each abstract method is called from one case in onRemoteMethodCall
        /// after its arguments have been read, in declared order, from the stream.
        /// </summary>
        public abstract void addProcreateHorse(HORSE_INFOS arg1);
        public abstract void flushHorseRestState(ulong arg1);
        public abstract void flushParentsInfo(HORSE_INFOS arg1);
        public abstract void noticeProcreateMsg(ulong arg1);
        public abstract void noticeProcreateState(ulong arg1);
        public abstract void noticeTimeOutDropState(ulong arg1);
        public abstract void notifyReadMessage(ulong arg1);
        public abstract void notifyTaskFinish(uint arg1);
        /// <summary>
        /// onNotice gets a byte followed by a Unicode string, which is the order the dispatcher
        /// reads them in.
        /// </summary>
        public abstract void onNotice(byte arg1, string arg2);
        public abstract void onRemoveBusinessHorse(ulong arg1);
        public abstract void onReqActivity(uint arg1, string arg2);
        public abstract void onReqAddPurifyProp(byte arg1);
        public abstract void onReqAddVbc(ORDER_INFO arg1);
        public abstract void onReqAddVirtualVbc(byte arg1);
        public abstract void onReqBuildBusinessHorse(HORSE_INFOS arg1);
        /// <summary>
        /// List arguments arrive already built, because the array datatype decodes the whole
        /// sequence before the handler is called.
        /// </summary>
        public abstract void onReqBusinessHorseList(System.Collections.Generic.List<HORSE_HOME_INFO> arg1, uint arg2);
        public abstract void onReqBuyBusinessHorse(HORSE_INFOS arg1, byte arg2);
        public abstract void onReqCreateHorse(byte arg1, HORSE_SUB_INFO arg2);
        public abstract void onReqFindProcreateHorseInfo(PROCREATE_HORSE_INFO arg1);
        public abstract void onReqFindTradeHorseInfo(PUBLISH_HORSE_INFO arg1);
        public abstract void onReqGetBusinessHorseInfo(LIST_HORSE_RANGE_INFOS arg1, uint arg2);
        public abstract void onReqGetNewProcreateHorseList(System.Collections.Generic.List<NEW_PROCREATE_INFO> arg1, uint arg2);
        public abstract void onReqGetProcreateHorseInfo(LIST_HORSE_RANGE_INFOS arg1, uint arg2);
        public abstract void onReqGetSingleBusinessHorseInfo(HORSE_INFOS arg1);
        public abstract void onReqGetSingleProcreateHorseInfo(PROCREATE_HORSE_INFO arg1);
        public abstract void onReqGetSingleTradeHorseInfo(PUBLISH_HORSE_INFO arg1);
        public abstract void onReqGetTaskIdList(LIST_TASK_INFO arg1);
        public abstract void onReqGetTaskReward(byte arg1);
        public abstract void onReqHorseList(LIST_HORSE_SUB_INFO arg1);
        public abstract void onReqHorseSort(System.Collections.Generic.List<HORSE_RANGE_INFOS> arg1, uint arg2, byte arg3);
        public abstract void onReqMessageNotifyList(System.Collections.Generic.List<MESSAGE_NOTIFY_INFO> arg1, uint arg2);
        public abstract void onReqModifyNickName(byte arg1);
        public abstract void onReqProcreateHorse(HORSE_INFOS arg1, byte arg2);
        public abstract void onReqPublishBusinessHorse(ulong arg1);
        public abstract void onReqPublishProcreateHorse(ulong arg1);
        public abstract void onReqPurifyAttribute(PROPERTY_DATA arg1);
        public abstract void onReqReadMessageNotify(byte arg1);
        public abstract void onReqRemoveBusinessHorse(ulong arg1);
        public abstract void onReqRemoveProcreateHorse(ulong arg1);
        public abstract void onReqSaveorCanelAttribute(ulong arg1);
        public abstract void onReqSelectHorseGame(byte arg1);
        /// <summary>
        /// onServerCode gets a signed 32-bit value and a Unicode string, read in that order.
        /// </summary>
        public abstract void onServerCode(int arg1, string arg2);
        /// <summary>
        /// Change hooks do nothing by default. onUpdatePropertys calls each one after its field is
        /// overwritten and passes the previous value; callPropertysSetMethods calls them with the
        /// current value.
        /// </summary>
        public virtual void onGive_propChanged(int oldValue) { }
        public virtual void onGoldChanged(double oldValue) { }
        public virtual void onLoginNumChanged(uint oldValue) { }
        public virtual void onModelScaleChanged(byte oldValue) { }
        public virtual void onNameChanged(string oldValue) { }
        public virtual void onNicknameChanged(string oldValue) { }
        public virtual void onPurify_propChanged(int oldValue) { }
        public virtual void onUidChanged(uint oldValue) { }
        public virtual void onUuidChanged(string oldValue) { }
        /// <summary>
        /// Runs when the base part becomes available. It builds a new base proxy from this entity's
        /// id and className and replaces any earlier one.
        /// </summary>
        public override void onGetBase()
        {
            baseEntityCall = new EntityBaseEntityCall_AccountBase(id, className);
        }
        /// <summary>
        /// Runs when the cell part becomes available. It builds a new cell proxy from id and
        /// className and replaces any earlier one.
        /// </summary>
        public override void onGetCell()
        {
            cellEntityCall = new EntityCellEntityCall_AccountBase(id, className);
        }
        /// <summary>
        /// Dropping the proxy makes getCellEntityCall return null until onGetCell runs again.
        /// </summary>
        public override void onLoseCell()
        {
            cellEntityCall = null;
        }
        /// <summary>
        /// Returns the typed field through the shared EntityCall type. The result is null before
        /// onGetBase.
        /// </summary>
        public override EntityCall getBaseEntityCall()
        {
            return baseEntityCall;
        }
        /// <summary>
        /// Returns null whenever no cell is attached, that is before onGetCell or after onLoseCell.
        /// </summary>
        public override EntityCall getCellEntityCall()
        {
            return cellEntityCall;
        }
        /// <summary>
        /// Reads one remote call: a header with a component id and a method id, then the method's
        /// arguments. The stream is read strictly forward, so each case must read exactly its own
        /// arguments in wire order, or the handler gets wrong values and anything after them is
        /// misread.
        /// </summary>
        public override void onRemoteMethodCall(MemoryStream stream)
        {
            // The id width flag and the id tables come from the "Account" module definition, which
            // is looked up on every call.
            ScriptModule scriptModule = EntityDef.moduledefs["Account"];
            ushort methodUtype = 0;
            ushort componentPropertyUType = 0;
            // With the alias flag each id is one byte, otherwise two. Both ids are widened to
            // ushort, so under aliasing the bytes 0 and 53 give component 0 and method 53, which
            // the switch sends to addProcreateHorse.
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
            // Component 0 means a method of the entity itself, resolved through idmethods by the
            // method id read from the wire.
            if (componentPropertyUType == 0)
            {
                memberMethod = scriptModule.idmethods[methodUtype];
            }
            else
            {
                // A nonzero id names a component property. The call returns here without reading
                // any arguments or calling any handler.
                Property property = scriptModule.idpropertys[componentPropertyUType];
                return;
            }
            // Dispatch uses the resolved Method's own methodUtype. When no case matches, the
            // arguments stay unread and no handler runs.
            switch (memberMethod.methodUtype)
            {
                #region Method::AccountBase::addProcreateHorse
                case 53:
                    {
                        // Struct arguments are decoded by the datatype object stored in
                        // memberMethod.args for that argument's position. It reads the struct's
                        // fields from the stream and returns the finished value.
                        HORSE_INFOS arg1 = ((DATATYPE_HORSE_INFOS)memberMethod.args[0]).createFromStreamEx(stream);  // HORSE_INFOS
                        addProcreateHorse(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::flushHorseRestState
                case 54:
                    {
                        // Scalar arguments use the reader that matches the declared type; here
                        // that is an unsigned 64-bit value, eight bytes.
                        ulong arg1 = stream.readUint64();  // UINT64
                        flushHorseRestState(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::flushParentsInfo
                case 55:
                    {
                        // Same struct decoding as addProcreateHorse, through the HORSE_INFOS
                        // datatype at args[0].
                        HORSE_INFOS arg1 = ((DATATYPE_HORSE_INFOS)memberMethod.args[0]).createFromStreamEx(stream);  // HORSE_INFOS
                        flushParentsInfo(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::noticeProcreateMsg
                case 24:
                    {
                        ulong arg1 = stream.readUint64();  // UINT64
                        // Cases 22, 23 and 24 each take one 64-bit id and differ only in the
                        // handler they call.
                        noticeProcreateMsg(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::noticeProcreateState
                case 23:
                    {
                        ulong arg1 = stream.readUint64();  // UINT64
                        noticeProcreateState(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::noticeTimeOutDropState
                case 22:
                    {
                        ulong arg1 = stream.readUint64();  // UINT64
                        noticeTimeOutDropState(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::notifyReadMessage
                case 66:
                    {
                        ulong arg1 = stream.readUint64();  // UINT64
                        // One uint64 argument. Its width must match the declaration, or the next
                        // message header would be read out of step.
                        notifyReadMessage(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::notifyTaskFinish
                case 74:
                    {
                        uint arg1 = stream.readUint32();  // UINT32
                        // A four-byte unsigned value, unlike the eight-byte ids read by the
                        // neighbouring cases.
                        notifyTaskFinish(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onNotice
                case 67:
                    {
                        byte arg1 = stream.readUint8();  // UINT8
                        // The string comes after the byte, so these two reads must stay in this
                        // order.
                        string arg2 = stream.readUnicode();  // UNICODE
                        onNotice(arg1,arg2);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onRemoveBusinessHorse
                case 47:
                    {
                        ulong arg1 = stream.readUint64();  // UINT64
                        onRemoveBusinessHorse(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqActivity
                case 89:
                    {
                        uint arg1 = stream.readUint32();  // UINT32
                        // The uint32 is read before the Unicode string, matching the declared
                        // argument order.
                        string arg2 = stream.readUnicode();  // UNICODE
                        onReqActivity(arg1,arg2);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqAddPurifyProp
                case 85:
                    {
                        // A single byte, so the handler gets a value from 0 to 255.
                        byte arg1 = stream.readUint8();  // UINT8
                        onReqAddPurifyProp(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqAddVbc
                case 25:
                    {
                        // ORDER_INFO is decoded through its own datatype at args[0], like the
                        // other struct arguments.
                        ORDER_INFO arg1 = ((DATATYPE_ORDER_INFO)memberMethod.args[0]).createFromStreamEx(stream);  // ORDER_INFO
                        onReqAddVbc(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqAddVirtualVbc
                case 84:
                    {
                        byte arg1 = stream.readUint8();  // UINT8
                        onReqAddVirtualVbc(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqBuildBusinessHorse
                case 36:
                    {
                        HORSE_INFOS arg1 = ((DATATYPE_HORSE_INFOS)memberMethod.args[0]).createFromStreamEx(stream);  // HORSE_INFOS
                        onReqBuildBusinessHorse(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqBusinessHorseList
                case 37:
                    {
                        // The array datatype at args[0] decodes the elements into a List. The
                        // uint32 after it is read only once the whole array has been consumed,
                        // because it follows the array in the stream.
                        System.Collections.Generic.List<HORSE_HOME_INFO> arg1 = ((DATATYPE_AnonymousArray_53)memberMethod.args[0]).createFromStreamEx(stream);  // HORSE_HOME_INFO[]
                        uint arg2 = stream.readUint32();  // UINT32
                        onReqBusinessHorseList(arg1,arg2);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqBuyBusinessHorse
                case 46:
                    {
                        HORSE_INFOS arg1 = ((DATATYPE_HORSE_INFOS)memberMethod.args[0]).createFromStreamEx(stream);  // HORSE_INFOS
                        // The byte comes after the struct, so it is read second; swapping the
                        // reads would misparse both values.
                        byte arg2 = stream.readUint8();  // UINT8
                        onReqBuyBusinessHorse(arg1,arg2);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqCreateHorse
                case 39:
                    {
                        byte arg1 = stream.readUint8();  // UINT8
                        // args[1] is used because the struct is the second argument. The first
                        // argument, a byte, is read directly, so the datatype at args[0] is not
                        // used here.
                        HORSE_SUB_INFO arg2 = ((DATATYPE_HORSE_SUB_INFO)memberMethod.args[1]).createFromStreamEx(stream);  // HORSE_SUB_INFO
                        onReqCreateHorse(arg1,arg2);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqFindProcreateHorseInfo
                case 81:
                    {
                        // Cases 81 and 20 decode the same PROCREATE_HORSE_INFO struct but call
                        // different handlers.
                        PROCREATE_HORSE_INFO arg1 = ((DATATYPE_PROCREATE_HORSE_INFO)memberMethod.args[0]).createFromStreamEx(stream);  // PROCREATE_HORSE_INFO
                        onReqFindProcreateHorseInfo(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqFindTradeHorseInfo
                case 80:
                    {
                        PUBLISH_HORSE_INFO arg1 = ((DATATYPE_PUBLISH_HORSE_INFO)memberMethod.args[0]).createFromStreamEx(stream);  // PUBLISH_HORSE_INFO
                        onReqFindTradeHorseInfo(arg1);
                    }
                    break;
                #endregion
                #region Method::AccountBase::onReqGetBusinessHorseInfo
                case 16:
                    {
                        // Cases 16 and 19 have the same argument layout, a LIST_HORSE_RANGE_INFOS
                        // struct followed by a uint32, and call different handlers.
                        LIST_HORSE_RANGE_INFOS arg1 = ((DATATYPE_LIST_HORSE_RANGE_INFOS)memberMethod.args[0]).createFromStreamEx(stream);  // LIST_HORSE_RANGE_INFOS
                        uint arg2 = stream.readUint32();  // UINT32
                        onReqGetBusinessHorseInfo(arg1,arg2);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqGetNewProcreateHorseList
                case 56:
                    {
                        // Another array-then-uint32 layout, decoded through the array datatype
                        // stored for the first argument.
                        System.Collections.Generic.List<NEW_PROCREATE_INFO> arg1 = ((DATATYPE_AnonymousArray_54)memberMethod.args[0]).createFromStreamEx(stream);  // NEW_PROCREATE_INFO[]
                        uint arg2 = stream.readUint32();  // UINT32
                        onReqGetNewProcreateHorseList(arg1,arg2);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqGetProcreateHorseInfo
                case 19:
                    {
                        LIST_HORSE_RANGE_INFOS arg1 = ((DATATYPE_LIST_HORSE_RANGE_INFOS)memberMethod.args[0]).createFromStreamEx(stream);  // LIST_HORSE_RANGE_INFOS
                        uint arg2 = stream.readUint32();  // UINT32
                        onReqGetProcreateHorseInfo(arg1,arg2);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqGetSingleBusinessHorseInfo
                case 41:
                    {
                        HORSE_INFOS arg1 = ((DATATYPE_HORSE_INFOS)memberMethod.args[0]).createFromStreamEx(stream);  // HORSE_INFOS
                        onReqGetSingleBusinessHorseInfo(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqGetSingleProcreateHorseInfo
                case 20:
                    {
                        PROCREATE_HORSE_INFO arg1 = ((DATATYPE_PROCREATE_HORSE_INFO)memberMethod.args[0]).createFromStreamEx(stream);  // PROCREATE_HORSE_INFO
                        onReqGetSingleProcreateHorseInfo(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqGetSingleTradeHorseInfo
                case 21:
                    {
                        PUBLISH_HORSE_INFO arg1 = ((DATATYPE_PUBLISH_HORSE_INFO)memberMethod.args[0]).createFromStreamEx(stream);  // PUBLISH_HORSE_INFO
                        onReqGetSingleTradeHorseInfo(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqGetTaskIdList
                case 72:
                    {
                        // Task data arrives as one LIST_TASK_INFO struct, decoded like the other
                        // struct arguments.
                        LIST_TASK_INFO arg1 = ((DATATYPE_LIST_TASK_INFO)memberMethod.args[0]).createFromStreamEx(stream);  // LIST_TASK_INFO
                        onReqGetTaskIdList(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqGetTaskReward
                case 73:
                    {
                        byte arg1 = stream.readUint8();  // UINT8
                        onReqGetTaskReward(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqHorseList
                case 40:
                    {
                        LIST_HORSE_SUB_INFO arg1 = ((DATATYPE_LIST_HORSE_SUB_INFO)memberMethod.args[0]).createFromStreamEx(stream);  // LIST_HORSE_SUB_INFO
                        onReqHorseList(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqHorseSort
                case 79:
                    {
                        // Three arguments, read in order: an array, a uint32 and then a byte.
                        System.Collections.Generic.List<HORSE_RANGE_INFOS> arg1 = ((DATATYPE_AnonymousArray_57)memberMethod.args[0]).createFromStreamEx(stream);  // HORSE_RANGE_INFOS[]
                        uint arg2 = stream.readUint32();  // UINT32
                        byte arg3 = stream.readUint8();  // UINT8
                        onReqHorseSort(arg1,arg2,arg3);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqMessageNotifyList
                case 64:
                    {
                        // A message list followed by a uint32, with the same layout as the other
                        // array cases.
                        System.Collections.Generic.List<MESSAGE_NOTIFY_INFO> arg1 = ((DATATYPE_AnonymousArray_55)memberMethod.args[0]).createFromStreamEx(stream);  // MESSAGE_NOTIFY_INFO[]
                        uint arg2 = stream.readUint32();  // UINT32
                        onReqMessageNotifyList(arg1,arg2);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqModifyNickName
                case 26:
                    {
                        byte arg1 = stream.readUint8();  // UINT8
                        onReqModifyNickName(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqProcreateHorse
                case 52:
                    {
                        HORSE_INFOS arg1 = ((DATATYPE_HORSE_INFOS)memberMethod.args[0]).createFromStreamEx(stream);  // HORSE_INFOS
                        // The struct is read first and the trailing byte second, the same order as
                        // in onReqBuyBusinessHorse.
                        byte arg2 = stream.readUint8();  // UINT8
                        onReqProcreateHorse(arg1,arg2);
                    }
                    break;
                #endregion
                #region Method::AccountBase::onReqPublishBusinessHorse
                case 14:
                    {
                        // Cases 14, 15, 17 and 18 each take a single uint64 and only select a
                        // different handler.
                        ulong arg1 = stream.readUint64();  // UINT64
                        onReqPublishBusinessHorse(arg1);
                    }
                    break;
                #endregion

                #region Method::AccountBase::onReqPublishProcreateHorse
                case 17:
                    {
                        ulong arg1 = stream.readUint64();  // UINT64
                        onReqPublishProcreateHorse(arg1);
                    }
                    break;

                #endregion

                #region Method::AccountBase::onReqPurifyAttribute
                case 59:
                    {
                        // PROPERTY_DATA is decoded through its datatype at args[0] before
                        // onReqPurifyAttribute is called.
                        PROPERTY_DATA arg1 = ((DATATYPE_PROPERTY_DATA)memberMethod.args[0]).createFromStreamEx(stream);  // PROPERTY_DATA
                        onReqPurifyAttribute(arg1);
                    }
                    break;

                #endregion

                #region Method::AccountBase::onReqReadMessageNotify
                case 65:
                    {
                        // A single byte argument, read with readUint8.
                        byte arg1 = stream.readUint8();  // UINT8
                        onReqReadMessageNotify(arg1);
                    }
                    break;

                #endregion

                #region Method::AccountBase::onReqRemoveBusinessHorse
                case 15:
                    {
                        ulong arg1 = stream.readUint64();  // UINT64
                        onReqRemoveBusinessHorse(arg1);
                    }
                    break;

                #endregion

                #region Method::AccountBase::onReqRemoveProcreateHorse
                case 18:
                    {
                        ulong arg1 = stream.readUint64();  // UINT64
                        onReqRemoveProcreateHorse(arg1);
                    }
                    break;

                #endregion

                #region Method::AccountBase::onReqSaveorCanelAttribute
                case 60:
                    {
                        ulong arg1 = stream.readUint64();  // UINT64
                        // A single uint64 argument for onReqSaveorCanelAttribute.
                        onReqSaveorCanelAttribute(arg1);
                    }
                    break;

                #endregion

                #region Method::AccountBase::onReqSelectHorseGame
                case 38:
                    {
                        // A single byte argument for onReqSelectHorseGame.
                        byte arg1 = stream.readUint8();  // UINT8
                        onReqSelectHorseGame(arg1);
                    }
                    break;

                #endregion
                #region Method::AccountBase::onServerCode
                case 45:
                    {
                        // A signed 32-bit read, the only INT32 argument among these handlers.
                        int arg1 = stream.readInt32();  // INT32
                        string arg2 = stream.readUnicode();  // UNICODE
                        onServerCode(arg1,arg2);
                    }
                    break;

                #endregion

            }
        }
        /// <summary>
        /// Applies a stream of property updates until it is exhausted. Each entry is a two-part
        /// header and then the named property's value, which is written to its field before that
        /// field's change hook is raised with the old value.
        /// </summary>
        public override void onUpdatePropertys(MemoryStream stream)
        {
            ScriptModule scriptModule = EntityDef.moduledefs["Account"];
            System.Collections.Generic.Dictionary<ushort, Property> pdatas = scriptModule.idpropertys;
            // The loop runs while bytes remain, so an empty stream changes nothing. Each pass must
            // consume one whole entry, or the next header is read from the wrong place.
            while (stream.length() > 0)
            {
                ushort _t_utype = 0;
                ushort childsize = 0;  // child分块数据大小
                // With the alias flag both header ids are one byte each; without it they are two
                // bytes each.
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
                // When the first id is 0, the property id is the second value read, so childsize
                // is the lookup key; the header 0, 5 looks up pdatas[5]. pdatas is a Dictionary,
                // so an id that is not registered throws KeyNotFoundException.
                if (_t_utype == 0)
                {
                    prop = pdatas[childsize];
                }
                else
                {
                    // A nonzero first id refers to a component property. The method returns here
                    // and leaves any remaining entries in the stream unread.
                    Property _t_prop = pdatas[_t_utype];  // 顶层属性数组，用于数组中的对象
                    return;
                }
                // The switch matches the Property's properUtype, which can differ from the
                // dictionary key used to find it.
                switch(prop.properUtype)
                {
                    // Case 40001 writes direction and case 40000 writes position; both read a
                    // Vector3 into fields that are not declared in this class.
                    case 40001:
                        {
                            // The old value is kept before the overwrite so the hook can compare
                            // it with the new one.
                            UnityEngine.Vector3 oldval_direction = direction;
                            direction = stream.readVector3();
                            // A base property raises its hook only once the entity is inited; a
                            // non-base property only once it is in the world. Before that the
                            // field is still updated, just without a hook.
                            if(prop.isBase())
                            {
                                if(inited)
                                	onDirectionChanged(oldval_direction);//onDirectionChanged_Account
                            }
                            else
                            {
                                if(inWorld)
                                	onDirectionChanged(oldval_direction);//onDirectionChanged_Account
                            }
                        }
                        break;
                    // give_prop and purify_prop are signed 32-bit values. The reader width must
                    // match the declared type, or later entries are misread.
                    case 2:
                        {
                            int oldval_give_prop = give_prop;
                            give_prop = stream.readInt32();
                            if(prop.isBase())
                            {
                                if(inited)
                                	onGive_propChanged(oldval_give_prop);//onGive_propChanged_Account
                            }
                            else
                            {
                                if(inWorld)
                                	onGive_propChanged(oldval_give_prop);//onGive_propChanged_Account
                            }
                        }
                        break;
                    case 1:
                        {
                            double oldval_gold = gold;
                            // gold is read as a double, eight bytes.
                            gold = stream.readDouble();
                            if(prop.isBase())
                            {
                                if(inited)
                                	onGoldChanged(oldval_gold);//onGoldChanged_Account
                            }
                            else
                            {
                                if(inWorld)
                                	onGoldChanged(oldval_gold);//onGoldChanged_Account
                            }
                        }
                        break;
                    case 6:
                        {
                            uint oldval_loginNum = loginNum;
                            // loginNum and uid are unsigned 32-bit values.
                            loginNum = stream.readUint32();
                            if(prop.isBase())
                            {
                                if(inited)
                                	onLoginNumChanged(oldval_loginNum);//onLoginNumChanged_Account
                            }
                            else
                            {
                                if(inWorld)
                                	onLoginNumChanged(oldval_loginNum);//onLoginNumChanged_Account
                            }
                        }
                        break;
                    case 24:
                        {
                            byte oldval_modelScale = modelScale;
                            // modelScale is a single byte, so it can hold 0 to 255.
                            modelScale = stream.readUint8();
                            if(prop.isBase())
                            {
                                if(inited)
                                	onModelScaleChanged(oldval_modelScale);//onModelScaleChanged_Account
                            }
                            else
                            {
                                if(inWorld)
                                	onModelScaleChanged(oldval_modelScale);//onModelScaleChanged_Account
                            }
                        }
                        break;
                    case 25:
                        {
                            string oldval_name = name;
                            // Strings are read as Unicode. name and nickname are separate
                            // properties, each with its own hook.
                            name = stream.readUnicode();
                            if(prop.isBase())
                            {
                                if(inited)
                                	onNameChanged(oldval_name);//onNameChanged_Account
                            }
                            else
                            {
                                if(inWorld)
                                	onNameChanged(oldval_name);//onNameChanged_Account
                            }
                        }
                        break;
                    case 5:
                        {
                            string oldval_nickname = nickname;
                            nickname = stream.readUnicode();
                            if(prop.isBase())
                            {
                                if(inited)
                                	onNicknameChanged(oldval_nickname);//onNicknameChanged_Account
                            }
                            else
                            {
                                if(inWorld)
                                	onNicknameChanged(oldval_nickname);//onNicknameChanged_Account
                            }
                        }
                        break;
                    case 40000:
                        {
                            UnityEngine.Vector3 oldval_position = position;
                            // Position follows the same hook rule as the account fields: inited
                            // for a base property, in the world otherwise.
                            position = stream.readVector3();
                            if(prop.isBase())
                            {
                                if(inited)
                                	onPositionChanged(oldval_position);//onPositionChanged_Account
                            }
                            else
                            {
                                if(inWorld)
                                	onPositionChanged(oldval_position);//onPositionChanged_Account
                            }
                        }
                        break;
                    case 3:
                        {
                            int oldval_purify_prop = purify_prop;
                            purify_prop = stream.readInt32();
                            if(prop.isBase())
                            {
                                if(inited)
                                	onPurify_propChanged(oldval_purify_prop);//onPurify_propChanged_Account
                            }
                            else
                            {
                                if(inWorld)
                                	onPurify_propChanged(oldval_purify_prop);//onPurify_propChanged_Account
                            }
                        }
                        break;
                    // This value is read and thrown away. It has no field or hook here, but its
                    // four bytes must still be consumed to keep the stream aligned.
                    case 40002:
                        {
                            stream.readUint32();
                        }
                        break;
                    case 26:
                        {
                            uint oldval_uid = uid;
                            uid = stream.readUint32();
                            if(prop.isBase())
                            {
                                if(inited)
                                	onUidChanged(oldval_uid);//onUidChanged_Account
                            }
                            else
                            {
                                if(inWorld)
                                	onUidChanged(oldval_uid);//onUidChanged_Account
                            }
                        }
                        break;
                    case 4:
                        {
                            string oldval_uuid = uuid;
                            // uuid is read as a Unicode string like name and nickname, not as a
                            // fixed-size value.
                            uuid = stream.readUnicode();
                            if(prop.isBase())
                            {
                                if(inited)
                                	onUuidChanged(oldval_uuid);//onUuidChanged_Account
                            }
                            else
                            {
                                if(inWorld)
                                	onUuidChanged(oldval_uuid);//onUuidChanged_Account
                            }
                        }
                        break;
                    // An unmatched properUtype reads no value, and the loop goes on to read the
                    // next header from the current position.
                    default:
                        break;
                };
            };
        }

        /// <summary>
        /// Raises each change hook once, using the value each field already holds. Every property
        /// is fetched from pdatas by a fixed key, 1 for position, 2 for direction and 4 through 12
        /// for the account fields; a key missing from the module throws.
        /// </summary>
        public override void callPropertysSetMethods()
        {
            ScriptModule scriptModule = EntityDef.moduledefs["Account"];
            System.Collections.Generic.Dictionary<ushort, Property> pdatas = scriptModule.idpropertys;
            // The old value is taken just before the hook with no update in between, so handlers
            // see the current value as the old one and cannot detect a change by comparing the
            // two.
            UnityEngine.Vector3 oldval_direction = direction;
            // These numbers are dictionary keys in idpropertys, not the properUtype values that
            // onUpdatePropertys switches on.
            Property prop_direction = pdatas[2];	
            // A base property fires here only while the entity is inited and not yet in the world;
            // once it is in the world, this replay skips it.
            if(prop_direction.isBase())
            {
                if(inited && !inWorld)
                    onDirectionChanged(oldval_direction);//onDirectionChanged_Account
            }
            else
            {
                // A non-base property fires only in the world, and an owner-only one fires only
                // for the player's own entity; the empty block is the branch that skips the hook.
                if(inWorld)
                {
                    if(prop_direction.isOwnerOnly() && !isPlayer())
                    {
                    }
                    else
                    {
                    	onDirectionChanged(oldval_direction);//onDirectionChanged_Account
                    }
                }
            }
            // The same check repeats for each remaining property in this fixed order: give_prop,
            // gold, loginNum, modelScale, name, nickname, position, purify_prop, uid, uuid.
            int oldval_give_prop = give_prop;
            Property prop_give_prop = pdatas[4];	
            if(prop_give_prop.isBase())
            {
                if(inited && !inWorld)
                    onGive_propChanged(oldval_give_prop);//onGive_propChanged_Account
            }
            else
            {
                if(inWorld)
                {
                    if(prop_give_prop.isOwnerOnly() && !isPlayer())
                    {
                    }
                    else
                    {
                    	onGive_propChanged(oldval_give_prop);//onGive_propChanged_Account
                    }
                }
            }
            // All fields already hold their values, so a hook may read another field even when
            // that field's own hook has not run yet.
            double oldval_gold = gold;
            Property prop_gold = pdatas[5];	
            if(prop_gold.isBase())
            {
                if(inited && !inWorld)
                    onGoldChanged(oldval_gold);//onGoldChanged_Account
            }
            else
            {
                if(inWorld)
                {
                    if(prop_gold.isOwnerOnly() && !isPlayer())
                    {
                    }
                    else
                    {
                    	onGoldChanged(oldval_gold);//onGoldChanged_Account
                    }
                }
            }
            uint oldval_loginNum = loginNum;
            // loginNum uses key 6, and its hook follows the same inited and inWorld rules as the
            // others.
            Property prop_loginNum = pdatas[6];	
            if(prop_loginNum.isBase())
            {
                if(inited && !inWorld)
                    onLoginNumChanged(oldval_loginNum);//onLoginNumChanged_Account
            }
            else
            {
                if(inWorld)
                {
                    if(prop_loginNum.isOwnerOnly() && !isPlayer())
                    {
                    }
                    else
                    {
                    	onLoginNumChanged(oldval_loginNum);//onLoginNumChanged_Account
                    }
                }
            }
            byte oldval_modelScale = modelScale;
            // modelScale is fetched by key 7; the byte value passed to the hook is the current
            // one.
            Property prop_modelScale = pdatas[7];	
            if(prop_modelScale.isBase())
            {
                if(inited && !inWorld)
                    onModelScaleChanged(oldval_modelScale);//onModelScaleChanged_Account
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
                    	onModelScaleChanged(oldval_modelScale);//onModelScaleChanged_Account
                    }
                }
            }
            string oldval_name = name;
            // name and nickname use keys 8 and 9, so their hooks fire one after the other.
            Property prop_name = pdatas[8];	
            if(prop_name.isBase())
            {
                if(inited && !inWorld)
                    onNameChanged(oldval_name);//onNameChanged_Account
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
                    	onNameChanged(oldval_name);//onNameChanged_Account
                    }
                }
            }
            string oldval_nickname = nickname;
            Property prop_nickname = pdatas[9];	
            if(prop_nickname.isBase())
            {
                if(inited && !inWorld)
                    onNicknameChanged(oldval_nickname);//onNicknameChanged_Account
            }
            else
            {
                if(inWorld)
                {
                    if(prop_nickname.isOwnerOnly() && !isPlayer())
                    {
                    }
                    else
                    {
                    	onNicknameChanged(oldval_nickname);//onNicknameChanged_Account
                    }
                }
            }
            UnityEngine.Vector3 oldval_position = position;
            // Position is replayed after nickname even though its key, 1, is lower, because hook
            // order follows this code and not the keys.
            Property prop_position = pdatas[1];	
            if(prop_position.isBase())
            {
                if(inited && !inWorld)
                    onPositionChanged(oldval_position);//onPositionChanged_Account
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
                    	onPositionChanged(oldval_position);//onPositionChanged_Account
                    }
                }
            }
            int oldval_purify_prop = purify_prop;
            // purify_prop is fetched by key 10 and replayed with its current value.
            Property prop_purify_prop = pdatas[10];	
            if(prop_purify_prop.isBase())
            {
                if(inited && !inWorld)
                    onPurify_propChanged(oldval_purify_prop);//onPurify_propChanged_Account
            }
            else
            {
                if(inWorld)
                {
                    if(prop_purify_prop.isOwnerOnly() && !isPlayer())
                    {
                    }
                    else
                    {
                    	onPurify_propChanged(oldval_purify_prop);//onPurify_propChanged_Account
                    }
                }
            }
            uint oldval_uid = uid;
            // uid uses key 11; the owner-only check can still suppress its hook on entities other
            // than the player.
            Property prop_uid = pdatas[11];	
            if(prop_uid.isBase())
            {
                if(inited && !inWorld)
                    onUidChanged(oldval_uid);//onUidChanged_Account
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
                    	onUidChanged(oldval_uid);//onUidChanged_Account
                    }
                }
            }
            string oldval_uuid = uuid;
            // uuid is the last property replayed, and nothing runs after its hook.
            Property prop_uuid = pdatas[12];	
            if(prop_uuid.isBase())
            {
                if(inited && !inWorld)
                    onUuidChanged(oldval_uuid);//onUuidChanged_Account
            }
            else
            {
                if(inWorld)
                {
                    if(prop_uuid.isOwnerOnly() && !isPlayer())
                    {
                    }
                    else
                    {
                    	onUuidChanged(oldval_uuid);//onUuidChanged_Account
                    }
                }
            }
        }
    }
}
