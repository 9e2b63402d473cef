using KBEngine;

/// <summary>
/// Method names sent to or received from the server; each string must match the server-side name
/// exactly.
/// </summary>
public static class ServerManager {
	#region onGoldChanged
	/// <summary>
	/// 没用啊
	/// </summary>
	public const string onGoldChanged = "onGoldChanged";
	#endregion

	#region reqBuildBusinessHorse
	/// <summary>
	/// 强征一匹马
	/// </summary>
	public const string reqBuildBusinessHorse = "reqBuildBusinessHorse";
	/// <summary>
	/// 没用啊
	/// </summary>
	public const string reqBuildTestBusinessHorse = "reqBuildTestBusinessHorse";
	/// <summary>
	/// 强征一匹 成功
	/// </summary>
	public const string onReqBuildBusinessHorse = "onReqBuildBusinessHorse";
	#endregion

	#region reqGetBusinessHorseList
	/// <summary>
	/// 请求自己的马
	/// </summary>
	public const string reqGetBusinessHorseList = "reqGetBusinessHorseList";
	/// <summary>
	/// 请求自己的马 成功
	/// </summary>
	public const string onReqBusinessHorseList = "onReqBusinessHorseList";
	#endregion

	#region reqGetBusinessHorse
	/// <summary>
	/// 请求单匹马 的信息
	/// </summary>
	public const string reqGetBusinessHorse = "reqGetBusinessHorse";
	/// <summary>
	/// 请求单匹马 的信息 成功
	/// </summary>
	public const string onReqGetBusinessHorseInfo = "onReqGetBusinessHorseInfo";
	/// <summary>
	/// 请求下一匹马的属性
	/// </summary>
	public const string onReqGetBusinessHorseInfoNext = "onReqGetBusinessHorseInfoNext";
	#endregion

	#region reqPublishBusinessHorse
	/// <summary>
	/// 自己挂单一匹自己的马
	/// </summary>
	public const string reqPublishBusinessHorse = "reqPublishBusinessHorse";
	/// <summary>
	/// 自己挂单一匹自己的马 成功
	/// </summary>
	public const string onReqPublishBusinessHorse = "onReqPublishBusinessHorse";
	#endregion

	#region reqRemoveBusinessHorse
	/// <summary>
	/// 自己下属某匹马的交易
	/// </summary>
	public const string reqRemoveBusinessHorse = "reqRemoveBusinessHorse";
	/// <summary>
	/// 下属某匹马的交易 成功
	/// </summary>
	public const string onReqRemoveBusinessHorse = "onReqRemoveBusinessHorse";
	#endregion

	#region reqBuyBusinessHorse
	/// <summary>
	/// 请求 买一匹别人的马
	/// </summary>
	public const string reqBuyBusinessHorse = "reqBuyBusinessHorse";
	/// <summary>
	/// 请求 买一匹别人的马 成功
	/// </summary>
	public const string onReqBuyBusinessHorse = "onReqBuyBusinessHorse";
	/// <summary>
	/// 买下某一匹马的时候 会被删除
	/// </summary>
	public const string onRemoveBusinessHorse = "onRemoveBusinessHorse";
    #endregion

    #region noticeTimeOutDropState
    /// <summary>
    /// 54消息
    /// </summary>
    public const string noticeTimeOutDropState = "noticeTimeOutDropState";
    #endregion

    #region noticeProcreateState
    /// <summary>
    /// 交配相关55消息
    /// </summary>
    public const string noticeProcreateState = "noticeProcreateState";
    /// <summary>
    /// A second name for the same procreate notice group.
    /// </summary>
    public const string noticeProcreateMsg = "noticeProcreateMsg";
    #endregion

    #region reqPublishProcreateHorse
    /// <summary>
    /// 70交配挂单
    /// </summary>
    public const string reqPublishProcreateHorse = "reqPublishProcreateHorse";
    /// <summary>
    /// 70交配挂单返回
    /// </summary>
    public const string onReqPublishProcreateHorse = "onReqPublishProcreateHorse";
    #endregion

    #region reqRemoveProcreateHorse
    /// <summary>
    /// 71取消交配挂单
    /// </summary>
    public const string reqRemoveProcreateHorse = "reqRemoveProcreateHorse";
    /// <summary>
    /// 71取消交配挂单返回
    /// </summary>
    public const string onReqRemoveProcreateHorse = "onReqRemoveProcreateHorse";
    #endregion

    #region reqGetProcreateHorse
    /// <summary>
    /// 72请求自己交配中心的马
    /// </summary>
    public const string reqGetProcreateHorse = "reqGetProcreateHorse";
    /// <summary>
    /// 72请求自己交配中心的马返回
    /// </summary>
    public const string onReqGetProcreateHorseInfo = "onReqGetProcreateHorseInfo";
    /// <summary>
    /// Follow-up reply for the next horse in the procreate list.
    /// </summary>
    public const string onReqGetProcreateHorseInfoNext = "onReqGetProcreateHorseInfoNext";
    #endregion

    #region reqGetSingleTradeHorseInfo
    /// <summary>
    /// 73查询单匹交易中的马
    /// </summary>
    public const string reqGetSingleTradeHorseInfo = "reqGetSingleTradeHorseInfo";
    /// <summary>
    /// 73查询单匹交易中的马返回
    /// </summary>
    public const string onReqGetSingleTradeHorseInfo = "onReqGetSingleTradeHorseInfo";
    #endregion

    #region reqGetSingleProcreateHorseInfo
    /// <summary>
    /// 74查询单匹挂出交配中的马
    /// </summary>
    public const string reqGetSingleProcreateHorseInfo = "reqGetSingleProcreateHorseInfo";
    /// <summary>
    /// 74查询单匹挂出交配中的马返回
    /// </summary>
    public const string onReqGetSingleProcreateHorseInfo = "onReqGetSingleProcreateHorseInfo";
    #endregion

    #region reqGetSingleBusinessHorseInfo
    /// <summary>
    /// 75请求自己单匹出售的马
    /// </summary>
    public const string reqGetSingleBusinessHorseInfo = "reqGetSingleBusinessHorseInfo";
    /// <summary>
    /// 75请求自己单匹出售的马返回
    /// </summary>
    public const string onReqGetSingleBusinessHorseInfo = "onReqGetSingleBusinessHorseInfo";
    #endregion

    #region reqHorseSort
    /// <summary>
    /// 76马儿排序
    /// </summary>
    public const string reqHorseSort = "reqHorseSort";
    /// <summary>
    /// 76马儿排序返回
    /// </summary>
    public const string onReqHorseSort = "onReqHorseSort";
    #endregion

    #region reqFindProcreateHorseInfo
    /// <summary>
    /// 77查询自己其他交配中的马
    /// </summary>
    public const string reqFindProcreateHorseInfo = "reqFindProcreateHorseInfo";
    /// <summary>
    /// 77查询自己其他交配中的马的返回
    /// </summary>
    public const string onReqFindProcreateHorseInfo = "onReqFindProcreateHorseInfo";
    #endregion

    #region reqFindTradeHorseInfo
    /// <summary>
    /// 78查询自己交易中的马
    /// </summary>
    public const string reqFindTradeHorseInfo = "reqFindTradeHorseInfo";
    /// <summary>
    /// 78查询自己交易中的马返回
    /// </summary>
    public const string onReqFindTradeHorseInfo = "onReqFindTradeHorseInfo";
    #endregion

    #region reqProcreateHorse
    /// <summary>
    /// 80请求交配
    /// </summary>
    public const string reqProcreateHorse = "reqProcreateHorse";
    /// <summary>
    /// 80请求交配返回
    /// </summary>
    public const string onReqProcreateHorse = "onReqProcreateHorse";
    /// <summary>
    /// 80请求交配返回马匹数据
    /// </summary>
    public const string onReqProcreateHorseCub = "onReqProcreateHorseCub";
    /// <summary>
    /// 用于更新交配列表的数据
    /// </summary>
    public const string addProcreateHorse = "addProcreateHorse";
    #endregion

    #region flushHorseRestState
    /// <summary>
    /// 用于更新马匹属性数据
    /// </summary>
    public const string flushHorseRestState = "flushHorseRestState";
    /// <summary>
    /// 用于更新马匹双亲属性数据
    /// </summary>
    public const string flushParentsInfo = "flushParentsInfo";
    #endregion

    #region onServerCode12
    /// <summary>
    /// 能否交配回复
    /// </summary>
    public const string onServerCode12 = "onServerCode12";
    #endregion

    #region onServerCode75
    /// <summary>
    /// 精确发送挂单与取消的结果
    /// </summary>
    public const string onServerCode75 = "onServerCode75";
    #endregion

    #region reqPurifyAttribute
    /// <summary>
    /// 75马匹提纯
    /// </summary>
    public const string reqPurifyAttribute = "reqPurifyAttribute";
    /// <summary>
    /// 75马匹提纯返回
    /// </summary>
    public const string onReqPurifyAttribute = "onReqPurifyAttribute";
    #endregion

    #region reqSaveorCanelAttribute
    /// <summary>
    /// 75马匹保存或取消属性
    /// </summary>
    public const string reqSaveorCanelAttribute = "reqSaveorCanelAttribute";
    /// <summary>
    /// 75马匹保存或取消属性返回
    /// </summary>
    public const string onReqSaveorCanelAttribute = "onReqSaveorCanelAttribute";
    #endregion

    #region reqMessageNotifyList
    /// <summary>
    /// 75消息通知列表数据
    /// </summary>
    public const string reqMessageNotifyList = "reqMessageNotifyList";
    /// <summary>
    /// 75消息通知列表数据返回
    /// </summary>
    public const string onReqMessageNotifyList = "onReqMessageNotifyList";
    #endregion

    #region reqReadMessageNotify
    /// <summary>
    /// 66消息阅读
    /// </summary>
    public const string reqReadMessageNotify = "reqReadMessageNotify";
    /// <summary>
    /// 66消息阅读返回
    /// </summary>
    public const string onReqReadMessageNotify = "onReqReadMessageNotify";
    #endregion

    #region onNotice
    /// <summary>
    /// 发送消息通知列表数据
    /// </summary>
    public const string onNotice = "onNotice";
    #endregion

    #region notifyTaskFinish
    /// <summary>
    /// 通知任务完成
    /// </summary>
    public const string notifyTaskFinish = "notifyTaskFinish";
    #endregion

    #region notifyReadMessage
    /// <summary>
    /// 通知新的消息列表
    /// </summary>
    public const string notifyReadMessage = "notifyReadMessage";
    #endregion

    #region reqGetNewProcreateHorseList
    /// <summary>
    /// 78请求交配中心
    /// </summary>
    public const string reqGetNewProcreateHorseList = "reqGetNewProcreateHorseList";
    /// <summary>
    /// 78请求交配中心的马匹列表返回
    /// </summary>
    public const string onReqGetNewProcreateHorseList = "onReqGetNewProcreateHorseList";
    #endregion

    #region reqGetTaskIdList
    /// <summary>
    /// 77请求任务列表
    /// </summary>
    public const string reqGetTaskIdList = "reqGetTaskIdList";
    /// <summary>
    /// 77请求任务列表返回
    /// </summary>
    public const string onReqGetTaskIdList = "onReqGetTaskIdList";
    #endregion

    #region reqGetTaskReward
    /// <summary>
    /// 77请求任务奖励
    /// </summary>
    public const string reqGetTaskReward = "reqGetTaskReward";
    /// <summary>
    /// 77请求任务奖励返回
    /// </summary>
    public const string onReqGetTaskReward = "onReqGetTaskReward";
    #endregion

    #region reqAddVbc
    /// <summary>
    /// 77请求增加vbc
    /// </summary>
    public const string reqAddVbc = "reqAddVbc";
    /// <summary>
    /// 77请求增加vbc返回
    /// </summary>
    public const string onReqAddVbc = "onReqAddVbc";
    #endregion

    #region reqCreateHorse
    /// <summary>
    /// 77请求马匹创建
    /// </summary>
    public const string reqCreateHorse = "reqCreateHorse";
    /// <summary>
    /// 77请求马匹创建返回
    /// </summary>
    public const string onReqCreateHorse = "onReqCreateHorse";
    #endregion

    #region reqSelectHorseGame
    /// <summary>
    /// 77程序请求赛马赋值马匹
    /// </summary>
    public const string reqSelectHorseGame = "reqSelectHorseGame";
    /// <summary>
    /// 77程序请求赛马赋值马匹返回
    /// </summary>
    public const string onReqSelectHorseGame = "onReqSelectHorseGame";
    #endregion

    #region reqHorseList
    /// <summary>
    /// 77请求马匹列表
    /// </summary>
    public const string reqHorseList = "reqHorseList";
    /// <summary>
    /// 77请求马匹列表返回
    /// </summary>
    public const string onReqHorseList = "onReqHorseList";
    #endregion

    #region reqModifyNickName
    /// <summary>
    /// 77修改马匹昵称
    /// </summary>
    public const string reqModifyNickName = "reqModifyNickName";
    /// <summary>
    /// 77修改马匹昵称返回
    /// </summary>
    public const string onReqModifyNickName = "onReqModifyNickName";
    #endregion

    #region reqBuildSpecialBusinessHorse
    /// <summary>
    /// 强征一特殊匹马
    /// </summary>
    public const string reqBuildSpecialBusinessHorse = "reqBuildSpecialBusinessHorse";
    #endregion

    #region reqAddVirtualVbc
    /// <summary>
    /// 增加虚拟货币
    /// </summary>
    public const string reqAddVirtualVbc = "reqAddVirtualVbc";
    #endregion

    #region reqAddPurifyProp
    /// <summary>
    /// 增加提纯药剂
    /// </summary>
    public const string reqAddPurifyProp = "reqAddPurifyProp";
    /// <summary>
    /// 增加提纯药剂返回
    /// </summary>
    public const string onReqAddPurifyProp = "onReqAddPurifyProp";
    #endregion

    #region reqEnterHorseGame
    /// <summary>
    /// 赛马赋值马匹
    /// </summary>
    public const string reqEnterHorseGame = "reqEnterHorseGame";

    /// <summary>
    /// Reply to reqEnterHorseGame.
    /// </summary>
    public const string onReqEnterHorseGame = "onReqEnterHorseGame";
    #endregion

    #region reqLeaveHorseGame
    /// <summary>
    /// 物理AI赋值马匹
    /// </summary>
    public const string reqLeaveHorseGame = "reqLeaveHorseGame";

    /// <summary>
    /// Reply to reqLeaveHorseGame.
    /// </summary>
    public const string onReqLeaveHorseGame = "onReqLeaveHorseGame";
    #endregion

    #region jump
    /// <summary>
    /// Request and reply pair under the jump name.
    /// </summary>
    public const string jump = "jump";
    public const string onJump = "onJump";
    #endregion

    /// <summary>
    /// static, not const, so these two can be reassigned at run time and cannot be used where a
    /// constant is needed.
    /// </summary>
    public static string reqActivity = "reqActivity";
    public static string onReqActivity = "onReqActivity";
}
