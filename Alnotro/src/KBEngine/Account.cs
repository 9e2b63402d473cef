/*
 * Keeps the client's view of one logged-in account in step with the server for a game of owning,
 * trading and breeding horses. UI code fires named in-events that land on the public req methods,
 * and each of those forwards its arguments to baseEntityCall. Server replies arrive on the
 * override handlers. Most handlers turn the server structures into HorseData, TaskData,
 * MessageListData or OrderInfoData, update the shared singletons HorseMarketDataManager,
 * HorseDataManage or UserDataJSONManager, and fire an out-event for the UI. Several handlers read
 * state that their request saved earlier, so each request must come before its reply.
 */
namespace KBEngine {
    using UnityEngine;
    using System;
    using LitJson;
    using System.Linq;
    using System.Collections.Generic;
    using KBEngine;
    /// <summary>
    /// Entity class for the logged-in account. The overrides receive server calls and property
    /// changes through AccountBase, and the public req methods send calls through the inherited
    /// baseEntityCall. Horse records are keyed by UInt64 horse id in several HorseMarketDataManager
    /// collections: owned horses, trade listings, breeding listings and cubs.
    /// </summary>
    public class Account : AccountBase {
        /// <summary>
        /// Chooses which SingleHorseInfoN event the three single-horse reply handlers fire. The
        /// matching reqGetSingle method overwrites it just before it sends its request. It starts
        /// at 1, so a reply that arrives with no request before it goes to SingleHorseInfo1. Each
        /// handler accepts only its own set of values; any other value makes that reply fire
        /// nothing. Because all three requests share the field, overlapping requests route every
        /// reply by whichever type was written last.
        /// </summary>
        int m_InterfaceType = 1;
        public Account()
        {
            // The constructor only logs. Event bindings and the login notice wait for __init__,
            // which runs once the entity is ready.
            Debug.LogWarning("Account()");
        }

        #region callback
        /// <summary>
        /// Runs when the entity is ready. It first announces the login to the UI with the app's
        /// entity_uuid, this entity's id and the entity itself, so listeners can keep a reference
        /// to the account. It then binds each in-event name to a public method of this object. The
        /// third argument is resolved as a method name on this object, so renaming a req method
        /// without changing its string here silently breaks that binding.
        /// </summary>
        public override void __init__()
        {
            Event.fireOut("onLoginSuccessfully", new object[] { KBEngineApp.app.entity_uuid, id, this });

            Event.registerIn("reqBuildBusinessHorse", this, "reqBuildBusinessHorse");
            Event.registerIn("reqBuildTestBusinessHorse", this, "reqBuildTestBusinessHorse");
            Event.registerIn("reqGetBusinessHorseList", this, "reqGetBusinessHorseList");
            Event.registerIn("reqGetBusinessHorse", this, "reqGetBusinessHorse");
            Event.registerIn("reqPublishBusinessHorse", this, "reqPublishBusinessHorse");
            Event.registerIn("reqRemoveBusinessHorse", this, "reqRemoveBusinessHorse");
            Event.registerIn("reqBuyBusinessHorse", this, "reqBuyBusinessHorse");
            Event.registerIn("reqPublishProcreateHorse", this, "reqPublishProcreateHorse");
            Event.registerIn("reqRemoveProcreateHorse", this, "reqRemoveProcreateHorse");
            Event.registerIn("reqGetProcreateHorse", this, "reqGetProcreateHorse");
            Event.registerIn("reqProcreateHorse", this, "reqProcreateHorse");
            Event.registerIn("reqPurifyAttribute", this, "reqPurifyAttribute");
            Event.registerIn("reqSaveorCanelAttribute", this, "reqSaveorCanelAttribute");
            Event.registerIn("reqMessageNotifyList", this, "reqMessageNotifyList");
            Event.registerIn("reqReadMessageNotify", this, "reqReadMessageNotify");
            Event.registerIn("reqGetSingleTradeHorseInfo", this, "reqGetSingleTradeHorseInfo");
            Event.registerIn("reqGetNewProcreateHorseList", this, "reqGetNewProcreateHorseList");
            Event.registerIn("reqGetTaskIdList", this, "reqGetTaskIdList");
            Event.registerIn("reqGetTaskReward", this, "reqGetTaskReward");
            Event.registerIn("reqAddVbc", this, "reqAddVbc");
            Event.registerIn("reqCreateHorse", this, "reqCreateHorse");
            Event.registerIn("reqSelectHorseGame", this, "reqSelectHorseGame");
            Event.registerIn("reqHorseList", this, "reqHorseList");
            Event.registerIn("reqModifyNickName", this, "reqModifyNickName");
            Event.registerIn("reqBuildSpecialBusinessHorse", this, "reqBuildSpecialBusinessHorse");
            Event.registerIn("reqGetSingleProcreateHorseInfo", this, "reqGetSingleProcreateHorseInfo");
            Event.registerIn("reqGetSingleBusinessHorseInfo", this, "reqGetSingleBusinessHorseInfo");
            Event.registerIn("reqHorseSort", this, "reqHorseSort");
            Event.registerIn("reqFindProcreateHorseInfo", this, "reqFindProcreateHorseInfo");
            Event.registerIn("reqFindTradeHorseInfo", this, "reqFindTradeHorseInfo");
            Event.registerIn("reqAddVirtualVbc", this, "reqAddVirtualVbc");
            Event.registerIn("reqAddPurifyProp", this, "reqAddPurifyProp");
            // The same constant serves as both the event name and the method name. Its value must
            // therefore equal the name of a public method here, which is reqActivity, or the
            // binding cannot resolve.
            Event.registerIn(ServerManager.reqActivity, this, ServerManager.reqActivity);
        }
        public override void onDestroy()
        {
           
            // Removes every in-event binding that __init__ made for this object, so UI events
            // fired after the entity is destroyed no longer call into it.
            Event.deregisterIn(this);
        }

        /// <summary>
        /// Property-change callbacks copy the server's new value into the UserDataJSONManager
        /// singleton and ignore oldValue. Only the gold callback also fires an out-event, so UI
        /// showing the other values must read them from the manager.
        /// </summary>
        public override void onGive_propChanged(Int32 oldValue)
        {
            UserDataJSONManager.GetManager().m_prop = give_prop;
        }
        public override void onGoldChanged(double oldValue)
        {
            Debug.LogWarning("onGoldChanged " + gold);
            UserDataJSONManager.GetManager().m_Gold = gold;
            // Fired with no arguments; listeners read the new amount from UserDataJSONManager,
            // which has already been updated by the line above.
            Event.fireOut("onGoldChanged");
        }
        public override void onPurify_propChanged(Int32 oldValue)
        {
            Debug.LogWarning("onPurify_propChanged " + purify_prop);
            UserDataJSONManager.GetManager().m_PurifyProp = purify_prop;
        }
        public override void onUuidChanged(string oldValue)
        {
            Debug.LogWarning("onUuidChanged " + uuid);
            UserDataJSONManager.GetManager().m_Id = uuid;
        }

        public override void onNicknameChanged(string oldName)
        {
            UserDataJSONManager.GetManager().m_playName = nickname;
        }
        /// <summary>
        /// Reply to reqBuildBusinessHorse. A non-null HORSE_INFOS is copied field by field into a
        /// new HorseData and added to the owned-horse collection. A null reply is the failure case
        /// and is reported with id 0.
        /// </summary>
        public override void onReqBuildBusinessHorse(HORSE_INFOS arg1)
        {
            Debug.LogWarning("onReqBuildBusinessHorse" + (arg1 != null ? arg1.hid.ToString() : "null"));
            if (arg1!=null)
            {
                var horses = arg1;
                // The nested horseAllInfo = { ... } initializer does not create a new object. It
                // sets members on the instance HorseData already holds, so that instance must
                // exist after construction. The four base stats are renamed on the way: inistr to
                // tili, iniacc to chongci, inista to zhuangtai and inipow to baofa.
                HorseData data = new HorseData() {
                    horseUID = horses.uuid,
                    hid = horses.hid,
                    horseName = horses.name,
                    confid = horses.confid,
                    race = horses.race,
                    severalGenerations = horses.generation,
                    horseType = (int)horses.qua,
                    grade = horses.grade,
                    comment = horses.comment,
                    gene = horses.gene,
                    restTime = horses.rtime,
                    isshangjia = horses.state, 
                    horseAllInfo =

                    {
                        birthTime = horses.brtime,
                        tili = horses.inistr,
                        chongci = horses.iniacc,
                        zhuangtai = horses.inista,
                        baofa = horses.inipow

                    }, 
                    cstate = horses.cstate,
                    rstate = horses.rstate,
                    brcount = horses.brcount,
                    createtime = horses.createtime,
                    waittime = horses.waittime,
                    fhorseid = horses.fhorseid,
                    mhorseid = horses.mhorseid,
                    owner_name = horses.owner_name,
                    procreate_time = horses.procreate_time,
                    buy_time = horses.buy_time,
                    sex = horses.sex,
                    upinistr = horses.upinistr,
                    upiniacc = horses.upiniacc,
                    upinista = horses.upinista,
                    upinipow = horses.upinipow,
                    upiniski = horses.upiniski,
                    purinistr = horses.purinistr,
                    puriniacc = horses.puriniacc,
                    purinista = horses.purinista,
                    purinipow = horses.purinipow,
                    puriniski = horses.puriniski,
                    costume = horses.costume,

                };
                // iniski is set outside the initializer, on the same horseAllInfo instance that
                // the nested initializer filled.
                data.horseAllInfo.iniski = horses.iniski;
                HorseMarketDataManager.Instance.AddMeHorseData(data);
                // Listeners receive the new horse's id. They can look the full record up in
                // HorseMarketDataManager's owned collection, which already holds it at this point.
                Event.fireOut("onReqBuildBusinessHorse",new object[] { data .horseUID});
            }
            else
            {
                // The cast makes the failure value a UInt64, the same type as the horse-id keys
                // used throughout this class, so listeners can unbox success and failure alike. A
                // payload of 0 means that no horse was built.
                Event.fireOut("onReqBuildBusinessHorse", new object[] { (UInt64)(0) });
            }
        }

        /// <summary>
        /// Receives the owned-horse list, possibly in several calls, with arg2 as the server's
        /// total. Each entry becomes a light HorseData record with no name, stats or parents; its
        /// price comes from pub_vbc. Entries are added to m_MeHorseData.
        /// </summary>
        public override void onReqBusinessHorseList(List<HORSE_HOME_INFO> arg1, UInt32 arg2)
        {
            Debug.LogWarning("onReqBusinessHorseList" + arg1.Count);
            for (int i = 0; i< arg1.Count; i++)
            {
                var hor = arg1[i];
                HorseData data = new HorseData() {
                    horseUID = hor.uuid,
                    hid = hor.hid,
                    confid = hor.confid,
                    race = hor.race,
                    severalGenerations = hor.generation,
                    horseType = (int)hor.qua,
                    grade = hor.grade,
                    gene = hor.gene,
                     sex = hor.sex,
                    costume = hor.costume,
                    isshangjia = hor.state,
                    rstate = hor.rstate,
                    cstate = hor.cstate,
                    price = hor.pub_vbc,
                    isTrade=hor.isTrade
                };
              HorseMarketDataManager.Instance.AddMeHorseData(data);
            }
            // The completion event fires only when the collection size equals arg2 exactly. For
            // example, with arg2 = 30 sent in batches of 10 into an empty collection, only the
            // third call fires. Entries already present before the first batch count too, so the
            // collection should start empty for the totals to match.
            if (HorseMarketDataManager.Instance.m_MeHorseData.Count == arg2)
            {
                Event.fireOut("onReqBusinessHorseList");
            }
         }

        /// <summary>
        /// Receives one page of trade-market listings. arg2 is the server's total listing count,
        /// and the horses in arg1.values are added to the market collection.
        /// </summary>
        public override void onReqGetBusinessHorseInfo(LIST_HORSE_RANGE_INFOS arg1, UInt32 arg2)
        {
            Debug.LogWarning("onReqGetBusinessHorseInfo" + arg1.values.Count + " arg2 " + arg2);
            // The total is overwritten with the server's figure. The publish, buy and remove
            // handlers then adjust it by one from this base.
            HorseMarketDataManager.Instance.m_HorseMarketNumber = (int)arg2;
            // Sorts the page in place by costume, in descending order, using string.Compare's
            // culture-aware comparison. For example, costumes "a", "c", "b" become "c", "b", "a".
            // A null costume compares below any string and so sorts last. The list forwarded in
            // the Next event is this sorted one.
            arg1.values.Sort((a, b) => 
            {
                return string.Compare(b.costume, a.costume);
            });
            for (int i = 0; i < arg1.values.Count; i++)
            {
                var hor = arg1.values[i];
                HorseData data = new HorseData()
                {
                    horseUID = hor.uuid,
                    hid = hor.hid,
                    confid = hor.confid,
                    race = hor.race,
                    severalGenerations = hor.generation,
                    horseType = (int)hor.qua,
                    gene = hor.gene,
                    price = hor.vbc,
                    sex = hor.sex,
                    costume = hor.costume,
                    grade = hor.grade,
                };
                HorseMarketDataManager.Instance.AddHorseMarketData(data);
            }
            // The flag in UserDataJSONManager chooses the reply event. When it is set, the Next
            // event carries the type saved by the latest reqGetBusinessHorse together with the
            // sorted page. Otherwise a bare event tells listeners to read the manager.
            if (UserDataJSONManager.GetManager().m_IsNoList)
            {
                Event.fireOut("onReqGetBusinessHorseInfoNext",new object[] { m_reqGetBusinessHorseType , arg1});
            }
            else
            {
                Event.fireOut("onReqGetBusinessHorseInfo");
            }
        }

        /// <summary>
        /// Confirms that a horse is now on the trade market. Only a horse already in the owned
        /// collection is updated locally; the out-event fires either way, with the same id.
        /// </summary>
        public override void onReqPublishBusinessHorse(UInt64 arg1)
        {
            if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(arg1))
            {
                var hor = HorseMarketDataManager.Instance.m_MeHorseData[arg1];
                // Marks the owned record as listed and stamps it with the local clock in the form
                // "yyyy-MM-dd HH:mm:ss", not with a server time. The same record is then added to
                // the market collection, and the listing total grows by one.
                hor.isshangjia = 1;
                DateTime now = DateTime.Now;
                hor.ptime = now.ToString("yyyy-MM-dd HH:mm:ss");
                HorseMarketDataManager.Instance.AddHorseMarketData(hor);
                HorseMarketDataManager.Instance.m_HorseMarketNumber += 1;
                // The tip notice appears only when the horse was known locally. The out-event
                // below does not depend on that.
                NoticeManager.Instance.ShowTipsNotice("已上架！");
            }
            Event.fireOut("onReqPublishBusinessHorse", new object[] { arg1 });
        }

        /// <summary>
        /// Confirms that a trade listing was withdrawn. The market entry and the owned entry are
        /// each updated only if present. The total drops only when a market entry was actually
        /// removed, which keeps it consistent with the collection.
        /// </summary>
        public override void onReqRemoveBusinessHorse(UInt64 arg1)
        {
            Debug.LogWarning("onReqRemoveBusinessHorse" + arg1);
            if (HorseMarketDataManager.Instance.m_HorseMarketData.ContainsKey(arg1))
            {
                // The listed flag is cleared before removal, so any holder of this same HorseData
                // object also sees it as unlisted.
                HorseMarketDataManager.Instance.m_HorseMarketData[arg1].isshangjia = 0;
                HorseMarketDataManager.Instance.RemoveHorseMarketData(arg1);
                HorseMarketDataManager.Instance.m_HorseMarketNumber -= 1;
            }
            if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(arg1))
            {
                HorseMarketDataManager.Instance.m_MeHorseData[arg1].isshangjia = 0;
            }
            Event.fireOut("onReqRemoveBusinessHorse", new object[] { arg1 });
            // The generic onServerCode event also carries a plain string here. Listeners of that
            // event receive display text both from this path and from the server-code handler.
            Event.fireOut("onServerCode", new object[] { "已下架！" });
        }

        /// <summary>
        /// Reply to a purchase. On success the full HORSE_INFOS is copied into a new owned
        /// HorseData, the same way as in the build reply, and the horse leaves the trade market
        /// locally. A null reply fires the event with id 0. arg2 is not used.
        /// </summary>
        public override void onReqBuyBusinessHorse(HORSE_INFOS arg1, byte arg2)
        {
            Debug.LogWarning("onReqBuyBusinessHorse"+ arg1);
            if (arg1!=null)
            {
                var horses = arg1;
                HorseData data = new HorseData()
                {
                    horseUID = horses.uuid,
                    hid = horses.hid,
                    horseName = horses.name,
                    confid = horses.confid,
                    race = horses.race,
                    severalGenerations = horses.generation,
                    horseType = (int)horses.qua,
                    grade = horses.grade,
                    restTime = horses.rtime,
                    comment = horses.comment,
                    gene = horses.gene,
                    isshangjia = horses.state,
                    horseAllInfo =

                    {
                        birthTime = horses.brtime,
                        tili = horses.inistr,
                        chongci = horses.iniacc,
                        zhuangtai = horses.inista,
                        baofa = horses.inipow

                    },
                    cstate = horses.cstate,
                    rstate = horses.rstate,
                    brcount = horses.brcount,
                    createtime = horses.createtime,
                    waittime = horses.waittime,
                    fhorseid = horses.fhorseid,
                    mhorseid = horses.mhorseid,
                    owner_name = horses.owner_name,
                    procreate_time = horses.procreate_time,
                    buy_time = horses.buy_time,
                    sex = horses.sex,
                    upinistr = horses.upinistr,
                    upiniacc = horses.upiniacc,
                    upinista = horses.upinista,
                    upinipow = horses.upinipow,
                    upiniski = horses.upiniski,
                    purinistr = horses.purinistr,
                    puriniacc = horses.puriniacc,
                    purinista = horses.purinista,
                    purinipow = horses.purinipow,
                    puriniski = horses.puriniski,
                    costume=horses.costume,
                };
                data.horseAllInfo.iniski = horses.iniski;
                // The horse is added to the owned collection before it is taken out of the market
                // collection. At no point is it missing from both.
                HorseMarketDataManager.Instance.AddMeHorseData(data);
                //已购买的电子马从交易市场剔除出去
                if (HorseMarketDataManager.Instance.m_HorseMarketData.ContainsKey(data.horseUID))
                {
                    HorseMarketDataManager.Instance.RemoveHorseMarketData(data.horseUID);
                    // The listing total drops only when the market entry existed, matching the
                    // other removal handlers.
                    HorseMarketDataManager.Instance.m_HorseMarketNumber -= 1;
                }
                Event.fireOut("onReqBuyBusinessHorse", new object[] { data.horseUID });
                // The success text embeds the horse's hid, not its UInt64 uuid.
                Event.fireOut("onServerCode", new object[] { "购买电子马 :" + data.hid + " 成功！" });
            }
            else
            {
                Event.fireOut("onReqBuyBusinessHorse", new object[] { (UInt64)(0) });
            }
        }

        /// <summary>
        /// Server-side removal of a horse from this account. The owned entry is removed without any
        /// check. The market entry and the counter are touched only if a listing exists, so the
        /// counter never drops for a horse that was not listed.
        /// </summary>
        public override void onRemoveBusinessHorse(UInt64 arg1)
        {
            Debug.LogWarning("onRemoveBusinessHorse" + arg1);
            HorseMarketDataManager.Instance.RemoveMeHorseData(arg1);
            if (HorseMarketDataManager.Instance.m_HorseMarketData.ContainsKey(arg1))
            {
                HorseMarketDataManager.Instance.RemoveHorseMarketData(arg1);
                HorseMarketDataManager.Instance.m_HorseMarketNumber -= 1;
            }
            Event.fireOut("onRemoveBusinessHorse",new object[] { arg1});
        }

        /// <summary>
        /// Handles a numeric result code from the server, with an optional numeric payload in arg2.
        /// Some codes also raise a dedicated event. Every code then ends with the generic
        /// onServerCode event, which carries the text that serverErr returns.
        /// </summary>
        public override void onServerCode(Int32 arg1, String arg2)
        {
            Debug.LogWarning("Account:onServerCode "+ arg1);
            UInt64 vbc = 0; 
            // arg2 must be empty or a decimal unsigned integer. A null or non-numeric value makes
            // UInt64.Parse throw, and no event fires at all. An empty string leaves vbc at 0.
            if (arg2 != string.Empty)
            {
                vbc = UInt64.Parse(arg2);
            }
            // Codes 51, 60 and 69, as well as 70 to 74 and 76 further down, all route to
            // onServerCode12 with the parsed value. Because the checks are separate if statements,
            // a code outside these lists skips them and only reaches the final event.
            if (arg1== 51|| arg1 == 60|| arg1 == 69)
            {
               
               Event.fireOut("onServerCode12",new object[] { vbc });
            }
            if (arg1 ==50)
            {
                // Code 50 sends the string "50" rather than the parsed value.
                Event.fireOut("onBuyNot", new object[] { "50"});
            }
            if (arg1==70|| arg1 == 71|| arg1 == 72|| arg1 == 73 || arg1 == 74|| arg1 == 76)
            {
                 Event.fireOut("onServerCode12", new object[] { vbc });
            }

            if (arg1==75)
            {
                Event.fireOut("onServerCode75", new object[] { vbc });
            }
            // The code is cast to ushort before lookup, so values outside 0 to 65535 wrap. For
            // example, 70000 becomes 4464 and -1 becomes 65535.
            Event.fireOut("onServerCode",new object[] { KBEngineApp.app.serverErr((ushort)arg1)});
        }
        /// <summary>
        /// The server has taken a trade listing off the market. The bookkeeping matches the remove
        /// reply, but no notice text is fired.
        /// </summary>
        public override void noticeTimeOutDropState(UInt64 arg1)
        {
            Debug.LogWarning("Account:noticeTimeOutDropState");
            if (HorseMarketDataManager.Instance.m_HorseMarketData.ContainsKey(arg1))
            {
                HorseMarketDataManager.Instance.m_HorseMarketData[arg1].isshangjia = 0;
                HorseMarketDataManager.Instance.RemoveHorseMarketData(arg1);
                HorseMarketDataManager.Instance.m_HorseMarketNumber -= 1;
            }
            if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(arg1))
            {
                HorseMarketDataManager.Instance.m_MeHorseData[arg1].isshangjia = 0;
            }
            Event.fireOut("noticeTimeOutDropState", new object[] { arg1 });
        }

        /// <summary>
        /// The server has ended a breeding listing. The breed entry is marked with cstate 0 and
        /// removed, and its counter drops only if the entry existed. The owned copy gets cstate 0.
        /// </summary>
        public override void noticeProcreateState(UInt64 arg1)
        {
            Debug.LogWarning("Account:noticeProcreateState");
            if (HorseMarketDataManager.Instance.breed_HorseMarketData.ContainsKey(arg1))
            {
                HorseMarketDataManager.Instance.breed_HorseMarketData[arg1].cstate = 0;
                HorseMarketDataManager.Instance.RemovBreedHorseData(arg1);
                HorseMarketDataManager.Instance.breed_HorseMarketNumber -= 1;
            }
            if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(arg1))
            {
                HorseMarketDataManager.Instance.m_MeHorseData[arg1].cstate =0;

            }
            Event.fireOut("noticeProcreateState", new object[] { arg1 });            
        }
        /// <summary>
        /// Same bookkeeping as noticeProcreateState, and it also sets rstate to 1 on the owned
        /// horse. It fires the same out-event name, so listeners cannot tell the two calls apart by
        /// event.
        /// </summary>
        public override void noticeProcreateMsg(UInt64 arg1)
        {
            Debug.LogWarning("Account:noticeProcreateState");
            if (HorseMarketDataManager.Instance.breed_HorseMarketData.ContainsKey(arg1))
            {
                HorseMarketDataManager.Instance.breed_HorseMarketData[arg1].cstate = 0;
                HorseMarketDataManager.Instance.RemovBreedHorseData(arg1);
                HorseMarketDataManager.Instance.breed_HorseMarketNumber -= 1;
            }
            if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(arg1))
            {
                HorseMarketDataManager.Instance.m_MeHorseData[arg1].cstate = 0;
                HorseMarketDataManager.Instance.m_MeHorseData[arg1].rstate = 1;
            }
            Event.fireOut("noticeProcreateState", new object[] { arg1 });
        }
        /// <summary>
        /// Confirms that an owned horse was put on the breeding market. It sets cstate to 1, stamps
        /// ptime with the local time, adds the record to the breeding collection and raises that
        /// counter. A horse not found in the owned collection changes nothing locally.
        /// </summary>
        public override void onReqPublishProcreateHorse(UInt64 arg1)
        {
            Debug.LogWarning("Account:onReqPublishProcreateHorse"+ arg1);
            if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(arg1))
            {
                var hores = HorseMarketDataManager.Instance.m_MeHorseData[arg1];
                hores.cstate = 1;
                DateTime now = DateTime.Now;
                hores.ptime = now.ToString("yyyy-MM-dd HH:mm:ss");
                HorseMarketDataManager.Instance.AddBreedMeHorseData(hores);
                HorseMarketDataManager.Instance.breed_HorseMarketNumber += 1;
            }
            Event.fireOut("onReqPublishProcreateHorse", new object[] { arg1 });
        }

        /// <summary>
        /// Confirms that a breeding listing was withdrawn. The breed and owned entries are updated
        /// only if present, and the counter drops only when a breed entry was removed.
        /// </summary>
        public override void onReqRemoveProcreateHorse(UInt64 arg1)
        {
            Debug.LogWarning("Account:onReqRemoveProcreateHorse");
            if (HorseMarketDataManager.Instance.breed_HorseMarketData.ContainsKey(arg1))
            {
                HorseMarketDataManager.Instance.breed_HorseMarketData[arg1].cstate = 0;
                HorseMarketDataManager.Instance.RemovBreedHorseData(arg1);               
                HorseMarketDataManager.Instance.breed_HorseMarketNumber -= 1;
            }
            if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(arg1))
            {
                HorseMarketDataManager.Instance.m_MeHorseData[arg1].cstate = 0;
            }
            Event.fireOut("onReqRemoveProcreateHorse", new object[] { arg1 });
            Event.fireOut("onServerCode", new object[] { "已下架！" });
        }

        /// <summary>
        /// Receives one page of breeding-market listings. arg2 replaces the breeding total. Unlike
        /// the trade page, entries are kept in server order and are not sorted.
        /// </summary>
        public override void onReqGetProcreateHorseInfo(LIST_HORSE_RANGE_INFOS arg1, UInt32 arg2)
        {
            Debug.LogWarning("Account:onReqGetProcreateHorseInfo" + arg1.values.Count + " arg2 " + arg2);
            HorseMarketDataManager.Instance.breed_HorseMarketNumber = (int)arg2;
            for (int i = 0; i < arg1.values.Count; i++)
            {
                var hor = arg1.values[i];
                HorseData data = new HorseData()
                {
                    horseUID = hor.uuid,
                    hid = hor.hid,
                    confid = hor.confid,
                    race = hor.race,
                    severalGenerations = hor.generation,
                    horseType = (int)hor.qua,
                    gene = hor.gene,
                    price = hor.vbc,
                    sex = hor.sex,
                    grade=hor.grade,
                    costume = hor.costume,
                    
                    
                };
                HorseMarketDataManager.Instance.AddBreedMeHorseData(data);
            }
            // The same UserDataJSONManager flag as for the trade page chooses between the Next
            // event, which carries the type saved by reqGetProcreateHorse and the page, and the
            // bare event.
            if (UserDataJSONManager.GetManager().m_IsNoList)
            {
                Event.fireOut("onReqGetProcreateHorseInfoNext", new object[] { m_reqGetProcreateHorseType, arg1 });
            }
            else
            {
                Event.fireOut("onReqGetProcreateHorseInfo");
            }
           
        }
        /// <summary>
        /// Reply to a breeding request. arg1 is the newborn horse, which is stored in the cub
        /// collection rather than among the owned horses. arg2 is not used.
        /// </summary>
        public override void onReqProcreateHorse(HORSE_INFOS arg1, byte arg2)
        {
            Debug.LogWarning("Account:onReqProcreateHorse"+ arg1);
            var horses = arg1;
            HorseData data = new HorseData()
            {
                horseUID = horses.uuid,
                hid = horses.hid,
                horseName = horses.name,
                confid = horses.confid,
                race = horses.race,
                severalGenerations = horses.generation,
                horseType = (int)horses.qua,
                grade = horses.grade,
                restTime = horses.rtime,
                comment = horses.comment,
                gene = horses.gene,
                isshangjia = horses.state,
                horseAllInfo =

                {
                    birthTime = horses.brtime,
                    tili = horses.inistr,
                    chongci = horses.iniacc,
                    zhuangtai = horses.inista,
                    baofa = horses.inipow

                },
                cstate = horses.cstate,
                rstate = horses.rstate,
                brcount = horses.brcount,
                createtime = horses.createtime,
                waittime = horses.waittime,
                fhorseid = horses.fhorseid,
                mhorseid = horses.mhorseid,
                owner_name = horses.owner_name,
                procreate_time = horses.procreate_time,
                buy_time = horses.buy_time,
                sex = horses.sex,
                upinistr = horses.upinistr,
                upiniacc = horses.upiniacc,
                upinista = horses.upinista,
                upinipow = horses.upinipow,
                upiniski = horses.upiniski,
                purinistr = horses.purinistr,
                puriniacc = horses.puriniacc,
                purinista = horses.purinista,
                purinipow = horses.purinipow,
                puriniski = horses.puriniski,
                costume = horses.costume,

            };

            data.horseAllInfo.iniski = horses.iniski;
            // The cub stays in the cub collection until addProcreateHorse moves it into the owned
            // collection.
            HorseMarketDataManager.Instance.AddCubHorseData(data);
            // The breeding listing to drop is taken from HorseMarketDataManager.m_HorseMarketId,
            // not from the reply. That field must hold the listing's id before the reply arrives,
            // and its counter drops only if the listing is still present.
            if (HorseMarketDataManager.Instance.breed_HorseMarketData.ContainsKey(HorseMarketDataManager.Instance.m_HorseMarketId))
            {
                HorseMarketDataManager.Instance.RemovBreedHorseData(HorseMarketDataManager.Instance.m_HorseMarketId);
                HorseMarketDataManager.Instance.breed_HorseMarketNumber -= 1;
            }
            // Two events follow: one carries the cub's id, the other the listing id read from
            // m_HorseMarketId.
            Event.fireOut("onReqProcreateHorseCub",new object[] { arg1.uuid });
            Event.fireOut("onReqProcreateHorse", new object[] { HorseMarketDataManager.Instance.m_HorseMarketId});
            Event.fireOut("onServerCode", new object[] { "繁殖马匹 "+ arg1.hid + " 成功！" });
        }

        /// <summary>
        /// Moves a newborn horse into the owned collection. A null argument is reported with id 0.
        /// </summary>
        public override void addProcreateHorse(HORSE_INFOS arg1)
        {
            Debug.LogWarning("Account:addProcreateHorse");
            if (arg1 != null)
            {
                var horses = arg1;
                HorseData data = new HorseData()
                {
                    horseUID = horses.uuid,
                    hid = horses.hid,
                    horseName = horses.name,
                    confid = horses.confid,
                    race = horses.race,
                    severalGenerations = horses.generation,
                    horseType = (int)horses.qua,
                    grade = horses.grade,
                    restTime = horses.rtime,
                    comment = horses.comment,
                    gene = horses.gene,
                    isshangjia = horses.state,
                    horseAllInfo =

                    {
                        birthTime = horses.brtime,
                        tili = horses.inistr,
                        chongci = horses.iniacc,
                        zhuangtai = horses.inista,
                        baofa = horses.inipow

                    },
                    cstate = horses.cstate,
                    rstate = horses.rstate,
                    brcount = horses.brcount,
                    createtime = horses.createtime,
                    waittime = horses.waittime,
                    fhorseid = horses.fhorseid,
                    mhorseid = horses.mhorseid,
                    owner_name = horses.owner_name,
                    procreate_time = horses.procreate_time,
                    buy_time = horses.buy_time,
                    sex = horses.sex,
                    upinistr = horses.upinistr,
                    upiniacc = horses.upiniacc,
                    upinista = horses.upinista,
                    upinipow = horses.upinipow,
                    upiniski = horses.upiniski,
                    purinistr = horses.purinistr,
                    puriniacc = horses.puriniacc,
                    purinista = horses.purinista,
                    purinipow = horses.purinipow,
                    puriniski = horses.puriniski,
                    costume = horses.costume,

                };
                data.horseAllInfo.iniski = horses.iniski;
                HorseMarketDataManager.Instance.AddMeHorseData(data);
                // The horse is added to the owned collection first and only then removed from the
                // cub collection, so it is never missing from both.
                HorseMarketDataManager.Instance.RemovCubHorseData(data.horseUID);
                Event.fireOut("addProcreateHorse", new object[] { data.horseUID });
                Event.fireOut("onServerCode", new object[] { "生育电子马 :" + data.hid + " 成功！" });
            }
            else
            {
                Event.fireOut("addProcreateHorse", new object[] { (UInt64)(0) });
            }
        }

        /// <summary>
        /// Only forwards the horse id. No local record changes, so listeners must fetch any new
        /// rest data themselves.
        /// </summary>
        public override void flushHorseRestState(UInt64 arg1)
        {
            Debug.LogWarning("Account:flushHorseRestState ");
            Event.fireOut("flushHorseRestState", new object[] { arg1 });
        }
        /// <summary>
        /// Copies rstate, cstate, the rest time (rtime) and procreate_time from the server onto
        /// every local copy of the horse that exists: trade listing, owned record and breeding
        /// listing. Absent copies are skipped. arg1 must not be null, because its uuid is read
        /// first.
        /// </summary>
        public override void flushParentsInfo( HORSE_INFOS arg1)
        {
            Debug.LogWarning("Account:flushParentsInfo  ");
            if (HorseMarketDataManager.Instance.m_HorseMarketData.ContainsKey(arg1.uuid))
            {
                HorseMarketDataManager.Instance.m_HorseMarketData[arg1.uuid].rstate = arg1.rstate;
                HorseMarketDataManager.Instance.m_HorseMarketData[arg1.uuid].cstate = arg1.cstate;
                HorseMarketDataManager.Instance.m_HorseMarketData[arg1.uuid].restTime = arg1.rtime;
                HorseMarketDataManager.Instance.m_HorseMarketData[arg1.uuid].procreate_time = arg1.procreate_time;
            }
            if (HorseMarketDataManager.Instance.m_MeHorseData.ContainsKey(arg1.uuid))
            {
                HorseMarketDataManager.Instance.m_MeHorseData[arg1.uuid].rstate = arg1.rstate;
                HorseMarketDataManager.Instance.m_MeHorseData[arg1.uuid].cstate = arg1.cstate;
                HorseMarketDataManager.Instance.m_MeHorseData[arg1.uuid].restTime = arg1.rtime;
                HorseMarketDataManager.Instance.m_MeHorseData[arg1.uuid].procreate_time = arg1.procreate_time;
            }
            if (HorseMarketDataManager.Instance.breed_HorseMarketData.ContainsKey(arg1.uuid))
            {
                HorseMarketDataManager.Instance.breed_HorseMarketData[arg1.uuid].rstate = arg1.rstate;
                HorseMarketDataManager.Instance.breed_HorseMarketData[arg1.uuid].cstate = arg1.cstate;
                HorseMarketDataManager.Instance.breed_HorseMarketData[arg1.uuid].restTime = arg1.rtime;
                HorseMarketDataManager.Instance.breed_HorseMarketData[arg1.uuid].procreate_time = arg1.procreate_time;
            }
            Event.fireOut("flushParentsInfo", new object[] { arg1.uuid });
        }
        /// <summary>
        /// Forwards the purification result to the UI unchanged. No local horse record is updated
        /// here.
        /// </summary>
        public override void onReqPurifyAttribute(PROPERTY_DATA arg1)
        {
            Debug.LogWarning("Account:onReqPurifyAttribute ");
            Event.fireOut("onReqPurifyAttribute", new object[] { arg1 });
        }
        /// <summary>
        /// Forwards the server's result value unchanged; nothing is stored locally.
        /// </summary>
        public override void onReqSaveorCanelAttribute(UInt64 arg)
        {
            Debug.LogWarning("Account:onReqSaveorCanelAttribute "+arg);
            Event.fireOut("onReqSaveorCanelAttribute", new object[] { arg });
        }

        /// <summary>
        /// Receives the message list, possibly in several calls, with arg2 as the total. Each entry
        /// is copied field by field into MessageListData and added to HorseMarketDataManager.
        /// </summary>
        public override void onReqMessageNotifyList( List<MESSAGE_NOTIFY_INFO> arg1, UInt32 arg2)
        {
            Debug.LogWarning("Account:onReqMessageNotifyList " + arg1.Count);
            for (int i = 0; i < arg1.Count; i ++)
            {
                MessageListData messageListData = new MessageListData();
                messageListData.uuid = arg1[i].uuid;
                messageListData.msgId = arg1[i].msgId;
                messageListData.hid = arg1[i].hid;
                messageListData.race = arg1[i].race;
                messageListData.vbc = arg1[i].vbc;
                messageListData.instime = arg1[i].instime;
                messageListData.stime = arg1[i].stime;
                messageListData.rank = arg1[i].rank;
                messageListData.num1 = arg1[i].num1;
                messageListData.num2 = arg1[i].num2;
                messageListData.num3 = arg1[i].num3;
                messageListData.state = arg1[i].state;
                messageListData.buyer = arg1[i].buyer;
                HorseMarketDataManager.Instance.AddMessageListData(messageListData);
            }
            // As with the horse lists, the event fires only when the stored key count equals arg2
            // exactly, so messages already stored before this list count toward the total.
            if (HorseMarketDataManager.Instance.m_MessageListData.Keys.Count == arg2)
            {
                Event.fireOut("onReqMessageNotifyList");
            }
        }

        /// <summary>
        /// Reply to reading one message. A nonzero arg1 is a failure code and adds an error notice.
        /// In every case the result is forwarded.
        /// </summary>
        public override void onReqReadMessageNotify(byte arg1)
        {
            Debug.LogWarning("Account:onReqReadMessageNotify " + arg1);
            if (arg1!=0)
            {
                // The error text comes from the localization key "ServerCode" followed by the
                // code. For example, arg1 = 5 looks up "ServerCode5".
                Event.fireOut("onServerCode", new object[] { "读取消息失败,"+ LocalizationManager.GetValue("ServerCode" + arg1.ToString()) });
            }
            // The message id comes from m_MessageId, which reqReadMessageNotify saved, not from
            // the reply. The entry is removed whether or not arg1 reports a failure.
            HorseMarketDataManager.Instance.RemovMessageListData(m_MessageId);
            Event.fireOut("onReqReadMessageNotify", new object[] { arg1});
        }

        public override void onReqActivity(UInt32 arg1, string arg2)
        {
            Debug.LogWarning("Account:onActivity:" + arg1);
            // The out-event name comes from ServerManager, so it must match whatever the listeners
            // registered.
            Event.fireOut(ServerManager.onReqActivity, new object[] { arg1, arg2 });
        }

        /// <summary>
        /// Receives the cub list, possibly in several calls, with arg2 as the total. Each entry
        /// becomes a small HorseData with ids, generation, wait and procreate times, and costume.
        /// It is added to the cub collection.
        /// </summary>
        public override void onReqGetNewProcreateHorseList(List<NEW_PROCREATE_INFO> arg1, UInt32 arg2)
        {
            Debug.LogWarning("onReqGetNewProcreateHorseList" + arg1.Count);
            for (int i = 0; i < arg1.Count; i++)
            {
                var hor = arg1[i];
                HorseData data = new HorseData()
                {
                    confid = hor.confid,
                    horseUID = hor.uuid,
                    hid = hor.hid,
                    race = hor.race,
                    severalGenerations = hor.generation,
                    waittime = hor.waittime,
                    procreate_time = hor.procreate_time,
                    costume = hor.costume,
                };
                HorseMarketDataManager.Instance.AddCubHorseData(data);
            }
            // The event fires only when the cub collection size equals arg2, so cubs stored before
            // this list count toward the total.
            if (HorseMarketDataManager.Instance.m_CubHorseData.Count == arg2)
            {
                Event.fireOut("onReqGetNewProcreateHorseList");
            }
        }
        /// <summary>
        /// Replaces the locally stored task list with the server's. It clears first, then adds one
        /// TaskData per entry, with curcount stored as currentDone.
        /// </summary>
        public override void onReqGetTaskIdList(LIST_TASK_INFO arg1)
        {
            Debug.LogWarning("onReqGetDailyTasksList" + arg1.values.Count);
            // Clearing before adding means that the tasks held afterwards are exactly the ones in
            // this reply, including none.
            HorseMarketDataManager.Instance.ClearTasksData();

            if(arg1.values.Count >=1)
             {
                for(int b=0;b<arg1.values.Count;b++)
                {
                    Debug.Log("任务ID:"+ arg1.values[b].taskid+"count:"+ arg1.values[b].curcount+";fstate:"+ arg1.values[b].fstate);
                    TaskData data = new TaskData();
                    data.taskid = arg1.values[b].taskid;
                    data.type = arg1.values[b].type;
                    data.currentDone = arg1.values[b].curcount;
                    data.fstate = arg1.values[b].fstate;
                    data.maxcount = arg1.values[b].maxcount;
                    HorseMarketDataManager.Instance.AddTaskData(data);
                }
               
            }
            // Fires even when the reply is empty, so listeners can show an empty list.
            Event.fireOut("onReqGetTaskIdList");
        } 
         
        public override void onReqGetTaskReward(byte arg1)
        {
            Debug.LogWarning("onReqGetTaskReward");
            Event.fireOut("onReqGetTaskReward", new object[] {  arg1 });
        }
        /// <summary>
        /// Copies the order details (code, order id, payment method, count and page HTML) into an
        /// OrderInfoData and passes it to the UI. Nothing is stored locally.
        /// </summary>
        public override void onReqAddVbc(ORDER_INFO infos)
        {
            OrderInfoData orderInfoData = new OrderInfoData();
            orderInfoData.code = infos.code;
            orderInfoData.orderID = infos.orderID;
            orderInfoData.payway = infos.payway;
            orderInfoData.count = infos.count;
            orderInfoData.pageHtml = infos.pageHtml;
            Event.fireOut("onReqAddVbc", new object[] { orderInfoData });
        }

        /// <summary>
        /// Reply to creating a race character. arg1 equal to 0 means success.
        /// </summary>
        public override void onReqCreateHorse(byte arg1, HORSE_SUB_INFO arg2)
        {
            Debug.LogWarning("Account:onReqCreateHorse");
            if (arg1==0)
            {
                Event.fireOut("onReqCreateHorse",new object[] { arg2 });
                // On success, selecting the new character is requested at once with its dbid.
                // onReqSelectHorseGame therefore follows without any UI action.
                reqSelectHorseGame(arg2.dbid);
            }
            else
            {
                Event.fireOut("onServerCode", new object[] { "创建赛马角色失败" });
            }
        }

        /// <summary>
        /// arg1 equal to 0 means the selection succeeded; any other value fires a fixed failure
        /// text through onServerCode.
        /// </summary>
        public override void onReqSelectHorseGame(byte arg1)
        {
            if (arg1 == 0)
            {
                Event.fireOut("onReqSelectHorseGame");
            }
            else
            {
                Event.fireOut("onServerCode", new object[] { "选择赛马角色失败" });
            }
        }

        /// <summary>
        /// Only the size of the list is used. A non-empty list fires a bare event, an empty one
        /// fires a failure text, and the entries themselves are not stored here.
        /// </summary>
        public override void onReqHorseList(LIST_HORSE_SUB_INFO arg1)
        {
            if (arg1.values.Count > 0)
            {
                Event.fireOut("onReqHorseList");
            }
            else
            {
                Event.fireOut("onServerCode", new object[] { "获取赛马角色列表失败" });
            }
        }

        /// <summary>
        /// Forwards the server's result value unchanged.
        /// </summary>
        public override void onReqModifyNickName(byte arg)
        {
            Event.fireOut("onReqModifyNickName", new object[] { arg});
        }
        /// <summary>
        /// Reply for one trade-market horse. It is built field by field, because the
        /// PUBLISH_HORSE_INFO shape differs from HORSE_INFOS. The leading 1 in the payload marks
        /// this source; the procreate reply sends 4 and the business reply sends 3.
        /// </summary>
        public override void onReqGetSingleTradeHorseInfo(PUBLISH_HORSE_INFO arg1)
        {
            Debug.LogWarning("Account:onReqFindBusinessHorse "+(arg1 != null ? arg1.hid.ToString() : "null"));

            HorseDataList horseDatas = new HorseDataList();
            if (arg1!=null)
            {
                var hor = arg1;
                HorseData data = new HorseData();
                List<HorseData> list = new List<HorseData>();
                data.horseUID = hor.uuid;
                data.hid = hor.hid;
                data.horseName = hor.name;
                data.confid = hor.confid;
                data.price = hor.vbc;
                data.pvbc = hor.pvbc;
                data.backtime = hor.backtime;
                data.race = hor.race;
                data.severalGenerations = hor.generation;
                data.horseType = (int)hor.qua;
                data.grade = hor.grade;
                data.comment = hor.comment;
                data.gene = hor.gene;
                data.restTime = hor.rtime;
                // Each horseAllInfo member is assigned on the instance HorseData already holds, as
                // in the nested initializers elsewhere.
                data.horseAllInfo.birthTime = hor.brtime;
                data.ptime = hor.ptime;
                data.horseAllInfo.tili = hor.inistr;
                data.horseAllInfo.chongci = hor.iniacc;
                data.horseAllInfo.zhuangtai = hor.inista;
                data.horseAllInfo.baofa = hor.inipow;
               
                data.sex = hor.sex;
                data.upinistr = hor.upinistr;
                data.upiniacc = hor.upiniacc;
                data.upinista = hor.upinista;
                data.upinipow = hor.upinipow;
                data.upiniski = hor.upiniski;
                data.purinistr = hor.purinistr;
                data.puriniacc = hor.puriniacc;
                data.purinista = hor.purinista;
                data.purinipow = hor.purinipow;
                data.puriniski = hor.puriniski;
                data.costume = hor.costume;
                data.horseAllInfo.iniski = hor.iniski;
                list.Add(data);
                horseDatas.horseDatas = list;
                // Routing uses the type saved by reqGetSingleTradeHorseInfo. Only 1, 2 and 4 are
                // handled, and any other value fires nothing.
                if (m_InterfaceType == 1)
                {
                    Event.fireOut("SingleHorseInfo1", new object[] { 1, data });
                }
                else if (m_InterfaceType == 2)
                {
                    Event.fireOut("SingleHorseInfo2", new object[] { 1, data });
                }
                else if (m_InterfaceType == 4)
                {
                    Event.fireOut("SingleHorseInfo4", new object[] { 1, data });
                }
            }
            else
            {
                // A null reply follows the same routing, with null in place of the data, so the
                // selected listener is still answered.
                if (m_InterfaceType == 1)
                {
                    Event.fireOut("SingleHorseInfo1", new object[] { 1, null });
                }
                else if (m_InterfaceType == 2)
                {
                    Event.fireOut("SingleHorseInfo2", new object[] { 1, null });
                }
                else if (m_InterfaceType == 4)
                {
                    Event.fireOut("SingleHorseInfo4", new object[] { 1, null });
                }
            }
            
        }
        /// <summary>
        /// Reply for one breeding-market horse, tagged 4. The fields this method does not set
        /// (comment, cstate and the purification stats) stay at their HorseData defaults. Only
        /// types 1, 2 and 5 are routed.
        /// </summary>
        public override void onReqGetSingleProcreateHorseInfo(PROCREATE_HORSE_INFO arg)
        {
            var hor = arg;
            HorseData data = new HorseData()
            {
                horseUID = hor.uuid,
                hid = hor.hid,
                horseName = hor.name,
                confid = hor.confid,
                race = hor.race,
                severalGenerations = hor.generation,
                horseType = (int)hor.qua,
                grade = hor.grade,
                restTime = hor.rtime,
                gene = hor.gene,
                ptime=hor.ptime,
                backtime=hor.backtime,
                price=hor.vbc,
                pvbc = hor.pvbc,
                horseAllInfo =

                {
                    birthTime = hor.brtime,
                    tili = hor.inistr,
                    chongci = hor.iniacc,
                    zhuangtai = hor.inista,
                    baofa = hor.inipow

                },
                rstate = hor.rstate,
                brcount = hor.brcount,
                createtime = hor.createtime,
                sex = hor.sex,
                upinistr = hor.upinistr,
                upiniacc = hor.upiniacc,
                upinista = hor.upinista,
                upinipow = hor.upinipow,
                upiniski = hor.upiniski,               
                costume = hor.costume,
            };
            data.horseAllInfo.iniski = hor.iniski;
            if (m_InterfaceType == 1)
            {
                Event.fireOut("SingleHorseInfo1", new object[] { 4, data });
            }
            else if (m_InterfaceType == 2)
            {
                Event.fireOut("SingleHorseInfo2", new object[] { 4, data });
            }
            else if (m_InterfaceType == 5)
            {
                Event.fireOut("SingleHorseInfo5", new object[] { 4, data });
            }
        }

        /// <summary>
        /// Reply for one horse in its full form, tagged 3. The listing time, return time and price
        /// come from pub_curtime, pub_btime and pub_vbc. Only types 1, 2 and 3 are routed.
        /// </summary>
        public override void onReqGetSingleBusinessHorseInfo( HORSE_INFOS arg)
        {

            var hor = arg;
            HorseData data = new HorseData()
            {
                horseUID = hor.uuid,
                hid = hor.hid,
                horseName = hor.name,
                confid = hor.confid,
                race = hor.race,
                severalGenerations = hor.generation,
                horseType = (int)hor.qua,
                grade = hor.grade,
                restTime = hor.rtime,
                comment = hor.comment,
                gene = hor.gene,
                ptime=hor.pub_curtime,
                backtime=hor.pub_btime,
                price = hor.pub_vbc,
                isshangjia = hor.state,
                horseAllInfo =

                {
                    birthTime = hor.brtime,
                    tili = hor.inistr,
                    chongci = hor.iniacc,
                    zhuangtai = hor.inista,
                    baofa = hor.inipow

                },
                cstate = hor.cstate,
                rstate = hor.rstate,
                brcount = hor.brcount,
                createtime = hor.createtime,
                waittime = hor.waittime,
                fhorseid = hor.fhorseid,
                mhorseid = hor.mhorseid,
                owner_name = hor.owner_name,
                procreate_time = hor.procreate_time,
                buy_time = hor.buy_time,
                sex = hor.sex,
                upinistr = hor.upinistr,
                upiniacc = hor.upiniacc,
                upinista = hor.upinista,
                upinipow = hor.upinipow,
                upiniski = hor.upiniski,
                purinistr = hor.purinistr,
                puriniacc = hor.puriniacc,
                purinista = hor.purinista,
                purinipow = hor.purinipow,
                puriniski = hor.puriniski,
                costume = hor.costume,
                isTrade=hor.isTrade
            };
            data.horseAllInfo.iniski = hor.iniski;
            if (m_InterfaceType == 1)
            {
                Event.fireOut("SingleHorseInfo1", new object[] { 3, data });
            }
            else if (m_InterfaceType == 2)
            {
                Event.fireOut("SingleHorseInfo2", new object[] { 3, data });
            }
            else if (m_InterfaceType == 3)
            {
                Event.fireOut("SingleHorseInfo3", new object[] { 3, data });
            }
        }

        /// <summary>
        /// Receives the results of a sort or filter query. arg2 is the total and is saved as
        /// sel_Num, and each entry is appended to seHorseList.
        /// </summary>
        public override void onReqHorseSort(List<HORSE_RANGE_INFOS> arg1, UInt32 arg2, byte arg3)
        {
            HorseDataManage.Instance.sel_Num = (int)arg2;
            for (int i = 0; i < arg1.Count; i ++)
            {
                var hor = arg1[i];
                HorseData data = new HorseData()
                {
                    horseUID = hor.uuid,
                    hid = hor.hid,
                    confid = hor.confid,
                    race = hor.race,
                    severalGenerations = hor.generation,
                    horseType = (int)hor.qua,
                    price = hor.vbc,
                    grade=hor.grade,
                    gene = hor.gene,
                    sex = hor.sex,
                    costume = hor.costume,
                };
                // The list is only appended to here. It must be emptied before a new query, or the
                // count check below will not match the new total.
                HorseDataManage.Instance.seHorseList.Add(data);
            }
            // Fires once the list size equals arg2 and passes arg3 back unchanged.
            if (HorseDataManage.Instance.seHorseList.Count == arg2)
            {
                Event.fireOut("onReqHorseSort",new object[] { arg3 });
            }
        }

        /// <summary>
        /// Result of looking up a breeding horse. The single HorseData is sent in a new
        /// HorseDataList and also appended to seHorseList, so the search view and the sort view
        /// share results.
        /// </summary>
        public override void onReqFindProcreateHorseInfo(PROCREATE_HORSE_INFO arg1)
        {
            var hor = arg1;
            HorseData data = new HorseData()
            {
                horseUID = hor.uuid,
                hid = hor.hid,
                horseName = hor.name,
                confid = hor.confid,
                race = hor.race,
                severalGenerations = hor.generation,
                horseType = (int)hor.qua,
                grade = hor.grade,
                comment = hor.comment,
                restTime = hor.rtime,
                gene = hor.gene,
                ptime = hor.ptime,
                backtime = hor.backtime,
                price = hor.vbc,
                pvbc = hor.pvbc,
                horseAllInfo =

                {
                    birthTime = hor.brtime,
                    tili = hor.inistr,
                    chongci = hor.iniacc,
                    zhuangtai = hor.inista,
                    baofa = hor.inipow

                },
                rstate = hor.rstate,
                brcount = hor.brcount,
                createtime = hor.createtime,
                sex = hor.sex,
                upinistr = hor.upinistr,
                upiniacc = hor.upiniacc,
                upinista = hor.upinista,
                upinipow = hor.upinipow,
                upiniski = hor.upiniski,
                purinistr = hor.purinistr,
                puriniacc = hor.puriniacc,
                purinista = hor.purinista,
                purinipow = hor.purinipow,
                puriniski = hor.puriniski,
                costume = hor.costume,
            };
            data.horseAllInfo.iniski = hor.iniski;
            HorseDataList horseDatas = new HorseDataList();
            // Add is called straight away, so the HorseDataList constructor must have created its
            // horseDatas list.
            horseDatas.horseDatas.Add(data);
            HorseDataManage.Instance.seHorseList.Add(data);
            Event.fireOut("onReqFindProcreateHorseInfo", new object[] { horseDatas });
        }

        /// <summary>
        /// Result of looking up a trade horse, handled like the breeding lookup. The state fields
        /// (cstate, rstate, brcount) are not set and stay at their defaults.
        /// </summary>
        public override void onReqFindTradeHorseInfo(PUBLISH_HORSE_INFO arg1)
        {
            var hor = arg1;
            HorseData data = new HorseData()
            {
                horseUID = hor.uuid,
                hid = hor.hid,
                horseName = hor.name,
                confid = hor.confid,
                race = hor.race,
                severalGenerations = hor.generation,
                horseType = (int)hor.qua,
                grade = hor.grade,
                comment = hor.comment,
                restTime = hor.rtime,
                horseAllInfo =

                {
                    birthTime = hor.brtime,
                    tili = hor.inistr,
                    chongci = hor.iniacc,
                    zhuangtai = hor.inista,
                    baofa = hor.inipow

                },
                gene = hor.gene,
                ptime = hor.ptime,
                backtime = hor.backtime,
                price = hor.vbc,
                pvbc = hor.pvbc,
                
                createtime = hor.createtime,
                sex = hor.sex,
                upinistr = hor.upinistr,
                upiniacc = hor.upiniacc,
                upinista = hor.upinista,
                upinipow = hor.upinipow,
                upiniski = hor.upiniski,
                purinistr = hor.purinistr,
                puriniacc = hor.puriniacc,
                purinista = hor.purinista,
                purinipow = hor.purinipow,
                puriniski = hor.puriniski,
                costume=hor.costume,
            };
            data.horseAllInfo.iniski = hor.iniski;
            HorseDataList horseDatas = new HorseDataList();
            horseDatas.horseDatas.Add(data);
            HorseDataManage.Instance.seHorseList.Add(data);
            Event.fireOut("onReqFindTradeHorseInfo", new object[] { horseDatas });
        }


        public override void onNotice(byte arg1, string arg2)
        {
            // Passes the notice type and text to the UI unchanged.
            Event.fireOut("onNotice",new object[] {arg1, arg2 });
        }

        public override void onReqAddVirtualVbc(byte arg1)
        {
            // Reuses the onReqAddVbc event name with a byte payload, whereas onReqAddVbc sends an
            // OrderInfoData. Listeners must check the type of the first argument.
            Event.fireOut("onReqAddVbc", new object[] { arg1 });
        }

        public override void onReqAddPurifyProp(byte arg1)
        {
       
        }


        public override void notifyReadMessage(UInt64 arg1)
        {
            Debug.LogWarning("消息列表通知：新消息");
            // Forwards the id from the server's new-message notice; the message list itself is not
            // refreshed here.
            Event.fireOut("notifyReadMessage", new object[] { arg1});
        }
        public override void notifyTaskFinish(UInt32 arg1)
        {
            Debug.LogWarning("任务列表通知：有可领取任务");
            // Forwards the value from the server's task notice; the stored task list is not
            // refreshed here.
            Event.fireOut("notifyTaskFinish", new object[] { arg1 });
        }
        #endregion

        /// <summary>
        /// The req methods below are the targets of the in-event bindings made in __init__. Each
        /// logs and forwards to the matching call on baseEntityCall. The reply later arrives on the
        /// override with the same name prefixed by on.
        /// </summary>
        public void reqBuildBusinessHorse(Int32 arg1)
        {
            Dbg.DEBUG_MSG("reqBuildBusinessHorse=" + arg1);
            baseEntityCall.reqBuildBusinessHorse(arg1);
        }
        public void reqBuildTestBusinessHorse(byte arg1)
        {
            Dbg.DEBUG_MSG("reqBuildTestBusinessHorse=" + arg1);
            baseEntityCall.reqBuildTestBusinessHorse(arg1);
        }
        
        public void reqGetBusinessHorseList( )
        {
            Dbg.DEBUG_MSG("reqGetBusinessHorseList");
            baseEntityCall.reqGetBusinessHorseList();
        }
        /// <summary>
        /// Type saved by reqGetBusinessHorse and echoed in onReqGetBusinessHorseInfoNext. A second
        /// request before the first reply overwrites it.
        /// </summary>
        int m_reqGetBusinessHorseType;
        //获取上架电子马列表
        public void reqGetBusinessHorse(int type,byte start, byte end)
        {
            // start and end are bytes, so the requested range stays within 0 to 255.
            m_reqGetBusinessHorseType = type;
            Dbg.DEBUG_MSG("reqGetBusinessHorse:start=" + start + ",end=" + end);
            baseEntityCall.reqGetBusinessHorseInfo(start, end);
        }

        /// <summary>
        /// Maps the UI record to the server's listing form: uuid and hid as they are, price to vbc,
        /// pvbc as it is, and backtime to btime. Other HorseData fields are not sent.
        /// </summary>
        public void reqPublishBusinessHorse(HorseData info)
        {
            
            COMMIT_HORSE_INFO commitHorseInfo = new COMMIT_HORSE_INFO();
            commitHorseInfo.uuid = info.horseUID;
            commitHorseInfo.hid = info.hid;
            commitHorseInfo.pvbc = info.pvbc;
            commitHorseInfo.vbc = info.price;
            commitHorseInfo.btime = info.backtime;
            Dbg.DEBUG_MSG("reqPublishBusinessHorse:info=" + info);
            baseEntityCall.reqPublishBusinessHorse(commitHorseInfo);
        }

        public void reqRemoveBusinessHorse(UInt64 horseid)
        {
            Dbg.DEBUG_MSG("reqRemoveBusinessHorse:horseid=" + horseid);
            // The reply arrives on onReqRemoveBusinessHorse, which withdraws the listing locally
            // and adjusts the market counter.
            baseEntityCall.reqRemoveBusinessHorse(horseid);
        }
        public void reqBuyBusinessHorse(UInt64 horseid)
        {
            Dbg.DEBUG_MSG("reqRemoveBusinessHorse:horseid=" + horseid);
            // A successful reply arrives on onReqBuyBusinessHorse with the full horse record.
            baseEntityCall.reqBuyBusinessHorse(horseid);
        }

        public void reqPublishProcreateHorse(HorseData info)
        {
            // Uses the same field mapping as reqPublishBusinessHorse, sent to the breeding-market
            // call.
            Dbg.DEBUG_MSG("reqPublishProcreateHorse:horseid=" + info.horseUID);
            COMMIT_HORSE_INFO commitHorseInfo = new COMMIT_HORSE_INFO();
            commitHorseInfo.uuid = info.horseUID;
            commitHorseInfo.hid = info.hid;
            commitHorseInfo.pvbc = info.pvbc;
            commitHorseInfo.vbc = info.price;
            commitHorseInfo.btime = info.backtime;
            baseEntityCall.reqPublishProcreateHorse(commitHorseInfo);
        }
        public void reqRemoveProcreateHorse(UInt64 horseid )
        {
            Dbg.DEBUG_MSG("reqRemoveProcreateHorse:horseid=" + horseid);
            baseEntityCall.reqRemoveProcreateHorse(horseid);
        }
        /// <summary>
        /// Type saved by reqGetProcreateHorse and echoed in onReqGetProcreateHorseInfoNext.
        /// </summary>
        int m_reqGetProcreateHorseType;
        public void reqGetProcreateHorse(int type, byte start, byte end)
        {
            m_reqGetProcreateHorseType = type;
            Dbg.DEBUG_MSG("reqGetProcreateHorse:start=" + start + ",end=" + end);
            baseEntityCall.reqGetProcreateHorseInfo(start, end);
        }

        /// <summary>
        /// The server call receives horseid2 first and horseid1 second. Callers pass the ids in
        /// this method's own order, and the swap happens here.
        /// </summary>
        public void reqProcreateHorse(UInt64 horseid1, UInt64 horseid2, byte arg3)
        {
            Dbg.DEBUG_MSG("reqProcreateHorse:horseid1=" + horseid1 + " horseid2=  " + horseid2 + " arg3="+arg3);
            baseEntityCall.reqProcreateHorse(horseid2, horseid1, arg3);
        }

        public void reqPurifyAttribute(UInt64 horseid,byte arg)
        {
            Dbg.DEBUG_MSG("reqPurifyAttribute:horseid=" + horseid + "arg="+arg);
            // The result comes back on onReqPurifyAttribute.
            baseEntityCall.reqPurifyAttribute(horseid, arg);
        }
        public void reqSaveorCanelAttribute(UInt64 horseid,byte arg)
        {
            Dbg.DEBUG_MSG("reqSaveorCanelAttribute:horseid=" + horseid + "arg=" + arg);
            // The result comes back on onReqSaveorCanelAttribute.
            baseEntityCall.reqSaveorCanelAttribute(horseid, arg);
        }


        public void reqMessageNotifyList()
        {
            Dbg.DEBUG_MSG("reqMessageNotifyList");
            // The reply handler adds to the stored message list without clearing it.
            baseEntityCall.reqMessageNotifyList();
        } 


        /// <summary>
        /// Id of the message last asked to be read. onReqReadMessageNotify removes this id from the
        /// message list, so it must stay unchanged until that reply arrives.
        /// </summary>
        UInt64 m_MessageId;
        public void reqReadMessageNotify(UInt64 arg1)
        {
            Dbg.DEBUG_MSG("reqReadMessageNotify " + m_MessageId);
            // Saved before sending so the reply handler knows which message to drop.
            m_MessageId = arg1;
            baseEntityCall.reqReadMessageNotify(arg1);
        }

        public void reqGetNewProcreateHorseList()
        {
            Dbg.DEBUG_MSG("reqGetNewProcreateHorseList ");
            // Cubs arrive on onReqGetNewProcreateHorseList and are added to the cub collection.
            baseEntityCall.reqGetNewProcreateHorseList();
        }

        public void reqGetTaskIdList()
        {
            Dbg.DEBUG_MSG("reqGetTaskIdList");
            // The reply clears and refills the stored task list.
            baseEntityCall.reqGetTaskIdList();
        }

        public void reqGetTaskReward(uint taskID)
        {
            Dbg.DEBUG_MSG("reqGetTaskReward");
            // The reward result comes back on onReqGetTaskReward.
            baseEntityCall.reqGetTaskReward(taskID);
        }

        public void reqAddVbc(uint price, byte b)
        {
            Dbg.DEBUG_MSG("reqAddVbc");
            // Both arguments are forwarded unchanged, and the order details return on onReqAddVbc.
            baseEntityCall.reqAddVbc(price, b);
        }
        public void reqCreateHorse(ulong arg1,Vector3 arg2, Vector3 arg3)
        {
            Dbg.DEBUG_MSG("reqCreateHorse" + arg1);
            // The two Vector3 values are forwarded unchanged. On success, onReqCreateHorse also
            // calls reqSelectHorseGame.
            baseEntityCall.reqCreateHorse(arg1, arg2, arg3);
        }
        public void reqSelectHorseGame(ulong arg1)
        {
            Dbg.DEBUG_MSG("reqSelectHorseGame" + arg1);
            // Called directly by onReqCreateHorse after a successful creation, as well as through
            // its in-event binding.
            baseEntityCall.reqSelectHorseGame(arg1);
        }
        public void reqHorseList()
        {
            Dbg.DEBUG_MSG("reqHorseList");
            // The reply only reports whether the list was empty.
            baseEntityCall.reqHorseList();
        }
        public void reqModifyNickName(string arg)
        {
            Dbg.DEBUG_MSG("reqModifyNickName" +arg);
            // The result code returns on onReqModifyNickName.
            baseEntityCall.reqModifyNickName(arg);
        }

        public void reqBuildSpecialBusinessHorse(byte b1,byte b2,uint b3)
        {
            // The only request here that forwards without logging.
            baseEntityCall.reqBuildSpecialBusinessHorse(b1,b2,b3);
        }

        public void reqGetSingleTradeHorseInfo(ulong horseid,int type)
        {
            // Sets the route for the reply before sending. onReqGetSingleTradeHorseInfo handles
            // types 1, 2 and 4.
            m_InterfaceType = type;
            Dbg.DEBUG_MSG("reqFindBusinessHorse "+ horseid);
            baseEntityCall.reqGetSingleTradeHorseInfo(horseid);
        }

        public void reqGetSingleProcreateHorseInfo( ulong arg,int type)
        {
            // Sets the route for the reply. onReqGetSingleProcreateHorseInfo handles types 1, 2
            // and 5.
            m_InterfaceType = type;
            Dbg.DEBUG_MSG("reqGetSingleProcreateHorseInfo");
            baseEntityCall.reqGetSingleProcreateHorseInfo(arg);
        }

        public void reqGetSingleBusinessHorseInfo(ulong arg,int type)
        {
            // Sets the route for the reply. onReqGetSingleBusinessHorseInfo handles types 1, 2 and
            // 3.
            m_InterfaceType = type;
            Dbg.DEBUG_MSG("reqGetSingleBusinessHorseInfo");
            baseEntityCall.reqGetSingleBusinessHorseInfo(arg);
        }
        public void reqHorseSort(byte arg1, byte arg2, byte arg3, byte arg4, sbyte arg5, string arg6,string arg7)
        {
            Dbg.DEBUG_MSG("reqHorseSort");
            // All seven query arguments are forwarded unchanged. The reply appends to
            // HorseDataManage.seHorseList and passes arg3 back.
            baseEntityCall.reqHorseSort(arg1, arg2, arg3, arg4, arg5, arg6, arg7);
        }
        public void reqFindProcreateHorseInfo(string arg)
        {
            Dbg.DEBUG_MSG("reqFindProcreateHorseInfo");
            // The search string is forwarded unchanged, and the result arrives on
            // onReqFindProcreateHorseInfo.
            baseEntityCall.reqFindProcreateHorseInfo(arg);
        }
        public void reqFindTradeHorseInfo(string arg)
        {
            Dbg.DEBUG_MSG("reqFindTradeHorseInfo");
            // The search string is forwarded unchanged, and the result arrives on
            // onReqFindTradeHorseInfo.
            baseEntityCall.reqFindTradeHorseInfo(arg);
        }
        public void reqAddVirtualVbc(uint arg)
        {
            Dbg.DEBUG_MSG("reqAddVirtualVbc");
            // The reply arrives on onReqAddVirtualVbc, which fires the onReqAddVbc event with a
            // byte.
            baseEntityCall.reqAddVirtualVbc(arg);
        }

        public void reqAddPurifyProp(uint arg)
        {
            Dbg.DEBUG_MSG("reqAddPurifyProp");
            // The amount is forwarded to the server.
            baseEntityCall.reqAddPurifyProp(arg);
        }

        public void reqActivity(uint arg1, string arg2)
        {
            Dbg.DEBUG_MSG("reqActivity");
            // Bound in __init__ through the ServerManager.reqActivity constant. The reply is
            // forwarded by onReqActivity.
            baseEntityCall.reqActivity(arg1, arg2);
        }
    }
}
