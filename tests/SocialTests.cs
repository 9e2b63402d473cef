/*
 * Drives the game client end to end through scripted runs covering the daily tasks, the message
 * inbox, the profile, the scrolling notice board and the horse booking activity. Each test builds
 * one script and hands it to PlayerRun.Run, then checks the printed output. The script starts with
 * the shared login prefix and adds clicks, typed text, waits and injected server calls. TaskList,
 * Task, Message and Activity only build the JSON for those injected replies. Trees cuts out the
 * printed block of every run of a tree command, in order, so an index picks the first or second
 * snapshot of a screen. Requests the client sends are checked through the "[server]" lines in the
 * same output.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Daily tasks, messages, the profile, the notice board and activities, through the real screens.</summary>
public class SocialTests
{
    /// <summary>
    /// Top anchors of the city screen, built on PlayerRun.City; the task button and the head
    /// portrait badge are read under it.
    /// </summary>
    const string Top = PlayerRun.City + "Top_Anchors/";
    const string Tasks = "/UIWindows/DailyTasks/";
    /// <summary>
    /// Container of the task rows; every row is named SingleTaskList(Clone), and the tests expect a
    /// click on that name to reach the first row in display order.
    /// </summary>
    const string Rows = Tasks + "DailyTaskIn/DailyTask_All/Lists";
    const string Inbox = "/UIWindows/UINoticeInterface/";
    /// <summary>
    /// Tab toggles of the inbox, used to switch between toggle_Activity and toggle_Notice.
    /// </summary>
    const string Tabs = Inbox + "Root_Anchors/toggleGroup_Notice/toggleGroup/";
    const string Profile = "/UIWindows/UIHeadPortrait/";
    const string Order = "/UIWindows/UIActivityOrderHorse/";
    /// <summary>
    /// Ends in a newline so it can be appended straight into a script.
    /// </summary>
    const string Tip = "tree /UIWindows/Common/FlyTips/Content\n";

    /// <summary>
    /// Login prefix shared by every test; one test edits its text with Replace before running it.
    /// </summary>
    static string City() { return PlayerRun.LoginToCity("tester", "secret123"); }

    static string TaskList(params string[] tasks)
    {
        // Wraps task objects that are already built into an injected onReqGetTaskIdList reply;
        // with no arguments the values array is empty.
        return "server call onReqGetTaskIdList [{\"values\": [" + string.Join(", ", tasks) + "]}]\n";
    }

    static string Task(int id, int done, int state)
    {
        // maxcount is fixed at 3 and type at 1; state becomes fstate, which the asserts expect to
        // show as "未完成" for 0, the "领取" button for 1 and "已领取" for 2.
        return "{\"taskid\": " + id + ", \"curcount\": " + done + ", \"maxcount\": 3, \"fstate\": " + state + ", \"type\": 1}";
    }

    /// <summary>A message sent the given number of days ago.</summary>
    static string Message(int uuid, int msgId, int daysAgo, int state)
    {
        // instime is taken from the current clock, so the remaining-days text does not depend on
        // the day the tests run. For example, daysAgo 2 gives a timestamp two days back, which the
        // inbox shows as five days left. stime is empty, and hid, race and vbc feed the message
        // body that is asserted later.
        return "{\"uuid\": " + uuid + ", \"hid\": \"H" + uuid + "\", \"race\": \"纯血马\", \"msgId\": " + msgId +
            ", \"vbc\": 1500, \"rank\": 0, \"instime\": \"" + DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd HH:mm:ss") +
            "\", \"stime\": \"\", \"buyer\": \"买家甲\", \"num1\": 0, \"num2\": 0, \"num3\": 0, \"state\": " + state + "}";
    }

    static string Activity(string json)
    {
        // Inner quotes are backslash-escaped because the whole object travels as one string
        // argument after 3001001; {"action":1} becomes "{\"action\":1}".
        return "server call onReqActivity [3001001, \"" + json.Replace("\"", "\\\"") + "\"]\n";
    }

    /// <summary>What each `tree path` command printed, indentation dropped.</summary>
    static List<string> Trees(string output, string path)
    {
        var list = new List<string>();
        // The leading "> " and the trailing newline tie the match to the echoed command line, so a
        // longer path that only starts with path is not taken.
        string cmd = "> tree " + path + "\n";
        // Searching again from i + 1 walks every run of the same command in order, so list[0] is
        // the first snapshot and list[1] the second.
        for (int i = output.IndexOf(cmd); i >= 0; i = output.IndexOf(cmd, i + 1))
        {
            // A block runs from just after its command line to the next echoed command, or to the
            // end of the output for the last command.
            int s = i + cmd.Length, e = output.IndexOf("\n> ", s);
            // Spaces are stripped at the start and after every newline, so asserts can put parent
            // and child names on consecutive lines without knowing their depth; "  Award\n
            // Text" becomes "Award\nText".
            list.Add(Regex.Replace(output.Substring(s, (e < 0 ? output.Length : e) - s), @"(^|\n) +", "$1"));
        }
        return list;
    }

    [Fact]
    public void DailyTasksShowProgressClaimARewardAndRefresh()
    {
        // A finished-task notice is injected before the task window opens. Task 2 (not done) is
        // listed ahead of task 1 (claimable), the first row is claimed and the claim is answered
        // with code 0. A shorter list then arrives with task 1 claimed, and the window is closed.
        string output = PlayerRun.Run(City() + "server call notifyTaskFinish [1]\ntree " + Top + "Task_Button\n" +
            "click " + Top + "Task_Button\n" + TaskList(Task(2, 1, 0), Task(1, 1, 1)) + "tree " + Rows + "\n" +
            "click " + Rows + "/SingleTaskList(Clone)/btn_GetAward\n" +
            "server call onReqGetTaskReward [0]\n" + Tip +
            TaskList(Task(1, 1, 2)) + "tree " + Rows + "\n" +
            "click " + Tasks + "Btn_Close2\ntree " + Top + "Task_Button\n");
        // button[0] is the badge before the window opened and button[1] is the badge after it
        // closed; rows[0] and rows[1] are the list before and after the claim.
        List<string> button = Trees(output, Top + "Task_Button"), rows = Trees(output, Rows);
        Assert.Contains("isDone", button[0]);
        // Rows in task id order, progress over the task's target num, the reward from D_Task.
        Assert.Contains("Award\nText [Text \"x10\"]\nText_Task [Text \"每日登录游戏\"]\nCurrentDone\nText [Text \"1/1\"]\nbtn_GetAward [Button]\nLabel [Text \"领取\"]\n" +
            "Background\nCanDo\nSingleTaskList(Clone)\nAward\nText [Text \"x20\"]\nText_Task [Text \"在市场购买3匹马\"]\nCurrentDone\nText [Text \"1/3\"]\nbtn_GetAward [Button]\nLabel [Text \"未完成\"]", rows[0]);
        // The first row is task 1 although the reply listed it second, so the claim names id 1.
        Assert.Contains("[server] Account.reqGetTaskReward(1)", output);
        Assert.Contains("biaoti [Text \"领取成功\"]", output);
        // The count is exact, so one request for the list too many or too few fails the test.
        Assert.Equal(3, Regex.Matches(output, @"\[server\] Account\.reqGetTaskIdList\(\)").Count);
        // The fresh list has fewer tasks: one row, claimed.
        Assert.Single(Regex.Matches(rows[1], "SingleTaskList"));
        Assert.Contains("Label [Text \"已领取\"]", rows[1]);
        // Once the only task in the fresh list is claimed, nothing claimable is left and isDone
        // disappears from the badge.
        Assert.DoesNotContain("isDone", button[1]);
    }

    [Fact]
    public void MessagesListReadTabsAndBadge()
    {
        // Message 12 is read and one day old; message 11 is unread and two days old. The reply
        // lists the read one first, so the unread-first ordering is exercised. The trailing 2
        // matches the array length.
        string output = PlayerRun.Run(City() + "server call notifyReadMessage [11]\ntree " + Top + "HeadPortrait\n" +
            "click " + Top + "HeadPortrait\n" +
            "server call onReqMessageNotifyList [[" + Message(12, 3001002, 1, 1) + ", " + Message(11, 3001001, 2, 0) + "], 2]\n" +
            "tree " + Inbox + "content\n" +
            "click " + Inbox + "content/Messages/Lists/List_Msg(Clone)\ntree " + Inbox + "MessageBox\n" +
            "server call onReqReadMessageNotify [0]\n" +
            "click " + Tabs + "toggle_Activity\ntree " + Inbox + "content\n" +
            "click " + Tabs + "toggle_Notice\ntree " + Inbox + "content\n" +
            "tree " + Inbox + "Root_Anchors/Head\n" +
            "click " + Inbox + "Root_Anchors/Close_Button\ntree " + Top + "HeadPortrait\n");
        List<string> badge = Trees(output, Top + "HeadPortrait"), content = Trees(output, Inbox + "content");
        // The badge is lit by the notifyReadMessage injected before the inbox opened.
        Assert.Contains("IsDone\n", badge[0]);
        // Unread first; titles from D_Text, seven days less the days since sending.
        Assert.Contains("List_Msg(Clone) [Button]\nContent\ntheLogo\nUnOpen\nBackground\nOpened\nText_theTitle [Text \"马匹售出\"]\nText_lastTime [Text \"剩余：5天\"]\n" +
            "List_Msg(Clone) [Button]\nContent\ntheLogo\nOpened\nBackground\nUnOpen\nText_theTitle [Text \"马匹下架\"]\nText_lastTime [Text \"剩余：6天\"]", content[0]);
        // The first row is the unread message 11, so the read request carries its uuid.
        Assert.Contains("[server] Account.reqReadMessageNotify(11)", output);
        // Body built from message 11's hid, race and vbc.
        Assert.Contains("text_Message [Text \"您的马匹<color=#00c6f0>H11</color>（<color=#00c6f0>纯血马</color>）已以<color=#00c6f0>1500</color>骑士币售出", output);
        // content[1] is the activity tab's list.
        Assert.Contains("Activity\nLists\nList_Msg\nList_Msg(Clone) [Button]\nText_Start [Text \"2026年01月01日\"]\nText_End [Text \"2099年12月31日\"]", content[1]);
        Assert.Single(Regex.Matches(content[1], "Text_Start"));   // 3002001 is switched off
        // After trimming, the notice tab holds only the content node and an empty Notices node.
        Assert.Equal("content\nNotices", content[2].Trim());
        Assert.Contains("Head_RawImage [RawImage bbbbb]", output);   // no saved avatar: the default
        // The read message is gone, the other is read: the badge clears on closing.
        Assert.DoesNotContain("IsDone\n", badge[1]);
    }

    [Fact]
    public void ProfileTakesAnAvatarFromTheAlbumAndRenamesOnEveryScreen()
    {
        // The same data directory goes to both runs of this test, so the avatar saved by the first
        // run is found by the second.
        string data = PlayerRun.NewDataDir();
        // The nickname prop is set first, and the profile is reached by way of the inbox and the
        // stable's PlayerMessage_Button. The album button comes before the camera button. The name
        // is typed twice, first with a space and then without, and the server prop is updated
        // before the success reply is injected.
        string output = PlayerRun.Run(City() + "server prop nickname \"骑手甲\"\n" +
            "click " + Top + "HeadPortrait\n" +
            "click " + "/UIWindows/UIHorseCityMain/Bottom_Button/Notice_Button\nwait 1\n" +
            "click /UIWindows/UIStable/Root_Anchors/Top_Anchors/PlayerMessage_Button\n" +
            "tree " + Profile + "Anchors_Button/Background\n" +
            "click " + Profile + "Anchors_Button/Background/Compile_Button\n" +
            "click " + Profile + "Compile_Panel/Background/btn_headMod_Album\n" +
            "tree " + Profile + "Anchors_Button/Background/HeadPortrait\ntree " + Top + "HeadPortrait\n" +
            "click " + Profile + "Compile_Panel/Background/btn_headMod_Camera\n" +
            "type " + Profile + "Compile_Panel/Background/InputField 新 名字\n" +
            "click " + Profile + "Compile_Panel/Background/Sure_Button\n" +
            "type " + Profile + "Compile_Panel/Background/InputField 新名字\n" +
            "click " + Profile + "Compile_Panel/Background/Sure_Button\n" +
            "server prop nickname \"新名字\"\nserver call onReqModifyNickName [0]\n" +
            "tree " + Profile + "Anchors_Button/Background\ntree /UIWindows/UIStable/Root_Anchors/Top_Anchors/UserName\n" +
            "tree " + Inbox + "Root_Anchors/Play_Name\n", data);
        // profile[0] is taken before any edit and profile[1] after the rename reply.
        List<string> profile = Trees(output, Profile + "Anchors_Button/Background");
        Assert.Contains("PlayID [Text \"account-1\"]\nPlayName [Text \"骑手甲\"]", profile[0]);
        Assert.Contains("HeadPortrait [RawImage bbbbb]", profile[0]);
        // The phone saves the album's picture and names it to the game: profile and city show it.
        Assert.Contains("java.lang.Object.Call TakePhoto(takeSave)", output);
        // After Trim, Equal means the block holds exactly this one node line.
        Assert.Equal("HeadPortrait [RawImage Image_headPortrait]", Trees(output, Profile + "Anchors_Button/Background/HeadPortrait")[0].Trim());
        Assert.StartsWith("HeadPortrait [Button, RawImage Image_headPortrait]", Trees(output, Top + "HeadPortrait")[0]);
        // The camera button also reaches the phone side, with takePhoto instead of takeSave.
        Assert.Contains("java.lang.Object.Call TakePhoto(takePhoto)", output);
        // A name with a space is not sent.
        Assert.Single(Regex.Matches(output, @"\[server\] Account\.reqModifyNickName"));
        // The one request that was sent carries the name without a space.
        Assert.Contains("[server] Account.reqModifyNickName(\"新名字\")", output);
        Assert.Contains("PlayName [Text \"新名字\"]", profile[1]);
        // The new name reaches the stable's UserName and the inbox's Play_Name as well as the
        // profile; both screens were opened earlier in the run.
        Assert.Contains("UserName [Text \"新名字\"]", output);
        Assert.Contains("Play_Name [Text \"新名字\"]", output);
        // The saved avatar is shown again at the next start.
        string next = PlayerRun.Run(City() + "tree " + Top + "HeadPortrait\n", data);
        // Only the data directory carries over: this second run logs in afresh and still shows the
        // saved image.
        Assert.StartsWith("HeadPortrait [Button, RawImage Image_headPortrait]", Trees(next, Top + "HeadPortrait")[0]);
    }

    [Fact]
    public void NoticeBoardScrollsQueuedNoticesInTurn()
    {
        const string Board = "/UIWindows/UINoticeBoard/BG/NoticeContent";
        // Two notices are queued back to back, and the board is snapshotted after cumulative waits
        // of 5, 20 and 40.
        string output = PlayerRun.Run(City() + "server call onNotice [1, \"恭喜玩家骑手甲购得卓越母马一匹！\"]\n" +
            "server call onNotice [1, \"第二条公告\"]\nwait 5\ntree " + Board + "\nwait 15\ntree " + Board +
            "\nwait 20\ntree " + Board + "\n");
        // board[0], board[1] and board[2] match those three waits.
        List<string> board = Trees(output, Board);
        Assert.Contains("恭喜玩家骑手甲购得卓越母马一匹！", board[0]);
        // The second waits until the first has scrolled past.
        Assert.Contains("恭喜玩家骑手甲购得卓越母马一匹！", board[1]);
        Assert.Contains("第二条公告", board[2]);
    }

    [Fact]
    public void ActivityBookingOpensPaysAndClaims()
    {
        // The first offer is action 2 with two left, nothing booked and curr 10. The script
        // confirms, presses add twice and tries to pay without gold, then opens the top-up. After
        // 5000 gold is granted it pays again, and the action 1 reply books two. Re-entering from
        // the inbox's activity tab with count 2 and left 0, it claims through btn_GetOrder,
        // answered by action 3.
        string output = PlayerRun.Run(City() + Activity("{\"action\":2,\"left\":2,\"status\":0,\"count\":0,\"curr\":10}") +
            "tree " + Order + "Order_FirstStep/Content\n" +
            "click " + Order + "Order_FirstStep/btn_Sure\n" +
            "click " + Order + "Order_SecendStep/SetNum/btn_Add\nclick " + Order + "Order_SecendStep/SetNum/btn_Add\n" +
            "click " + Order + "Order_SecendStep/btn2_Sure\ntree " + Order + "Order_SecendStep\n" +
            "click " + Order + "Order_SecendStep/MsgShow/btn_Recharge\nwait 1\ntree /UIWindows/UITopUp/BJ\n" +
            "server prop gold 5000\nclick " + Order + "Order_SecendStep/btn2_Sure\n" +
            Activity("{\"action\":1,\"count\":2}") + "tree " + Order + "\n" +
            "click " + Order + "Order_ThirdStep/btn_Sure\nwait 1\n" +
            "click " + Top + "HeadPortrait\nclick " + Tabs + "toggle_Activity\n" +
            "click " + Inbox + "content/Activity/Lists/List_Msg(Clone)\n" +
            Activity("{\"action\":2,\"left\":0,\"status\":0,\"count\":2,\"curr\":12}") +
            "click " + Order + "Order_FirstStep/GetTheOrder/btn_GetOrder\n" +
            Activity("{\"action\":3,\"count\":2}") + Tip);
        // Opening the booking asks the server with action 2 and nothing else.
        Assert.Contains("[server] Account.reqActivity(3001001, \"{\\\"action\\\":2}\")", output);
        // Nothing is requested for 3002001.
        Assert.DoesNotContain("reqActivity(3002001", output);
        // The first step shows the price per horse, the maximum taken from left, and the current
        // value taken from curr.
        Assert.Contains("PayVbc\nText [Text \"支付骑士币 1280币\"]\nMaxNum\nText_Num [Text \"2\"]\nCurrentNum\nText_Num [Text \"10\"]",
            Trees(output, Order + "Order_FirstStep/Content")[0]);
        // Two at 1280 is more than the gold: the top-up prompt, and its button opens the top-up.
        string second = Trees(output, Order + "Order_SecendStep")[0];
        // The pay button shows the total, 2 × 1280 = 2560.
        Assert.Contains("btn2_Sure [Button]\nText [Text \"2560\"]", second);
        Assert.Contains("MsgShow\nbtn_Cancle [Button]\nbtn_Recharge [Button]", second);
        Assert.Contains("UserAccount [Text \"tester\"]", Trees(output, "/UIWindows/UITopUp/BJ")[0]);
        // Exactly one action 1 request: the attempt without gold sent none, so only the attempt
        // after the gold prop did.
        Assert.Single(Regex.Matches(output, @"\[server\] Account\.reqActivity\(3001001, ""\{\\""action\\"":1"));
        Assert.Contains("[server] Account.reqActivity(3001001, \"{\\\"action\\\":1,\\\"count\\\":2}\")", output);
        // Order's first snapshot, taken after the booking reply, holds the third step.
        Assert.Contains("Order_ThirdStep\nbtn_Sure [Button]", Trees(output, Order)[0]);
        Assert.Contains("[server] Account.reqActivity(3001001, \"{\\\"action\\\":3,\\\"count\\\":2}\")", output);
        // The claim tip repeats the count of 2 from the action 3 reply.
        Assert.Contains("biaoti [Text \"成功领取2匹马\"]", output);
    }

    // ---- rules and error paths ----

    [Fact]
    public void TaskRowsClaimOnlyWhenClaimableAndFollowTheServersList()
    {
        // Task 1 is not done and task 2 is claimable. The refusal reply with code 1 is injected
        // anyway. Then a three-task list arrives with the new task 3 first, and the window is
        // closed through the inner Btn_Close.
        string output = PlayerRun.Run(City() + "click " + Top + "Task_Button\n" + TaskList(Task(1, 0, 0), Task(2, 3, 1)) +
            "click " + Rows + "/SingleTaskList(Clone)/btn_GetAward\n" +
            "server call onReqGetTaskReward [1]\n" + Tip +
            TaskList(Task(3, 0, 0), Task(1, 1, 1), Task(2, 3, 2)) + "tree " + Rows + "\n" +
            "click " + Tasks + "DailyTaskIn/Btn_Close\ntree " + Top + "Task_Button\n");
        // The first row is not done: its button sends nothing.
        Assert.DoesNotContain("[server] Account.reqGetTaskReward", output);
        // The failure tip comes from the injected reply code 1, since no request was sent.
        Assert.Contains("biaoti [Text \"领取失败\"]", output);
        // Same exact count of list requests as in the first task test.
        Assert.Equal(3, Regex.Matches(output, @"\[server\] Account\.reqGetTaskIdList\(\)").Count);
        // A longer list gets a row for each task, in id order.
        string rows = Trees(output, Rows)[0];
        // One row per task in the three-entry list.
        Assert.Equal(3, Regex.Matches(rows, "SingleTaskList").Count);
        // [^$]* also spans newlines, which . would not, so the pattern checks the order of the
        // rows across the whole block. Task 3 comes last, showing 0/2, although it was first in
        // the reply.
        Assert.Matches("每日登录游戏[^$]*\"领取\"[^$]*在市场购买3匹马[^$]*已领取[^$]*繁殖2次\"\\]\nCurrentDone\nText \\[Text \"0/2\"\\]", rows);
        // A claimable task is left, so the badge stays.
        Assert.Contains("isDone", Trees(output, Top + "Task_Button")[0]);
    }

    [Fact]
    public void MessagesCachedAtLoginAreOrderedAndAFailedReadIsReported()
    {
        // The login script's empty message list reply is swapped for one holding unread message
        // 21, so the client has a cached message before the inbox is ever opened.
        string login = City().Replace("onReqMessageNotifyList [[], 0]", "onReqMessageNotifyList [[" + Message(21, 3001001, 3, 0) + "], 1]");
        // The fresh list adds read message 22 (one day old) and unread message 23 (one day old,
        // msgId 3005001).
        string output = PlayerRun.Run(login + "tree " + Top + "HeadPortrait\nclick " + Top + "HeadPortrait\n" +
            "server call onReqMessageNotifyList [[" + Message(21, 3001001, 3, 0) + ", " + Message(22, 3001002, 1, 1) + ", " +
            Message(23, 3005001, 1, 0) + "], 3]\ntree " + Inbox + "content/Messages/Lists\n" +
            "click " + Inbox + "content/Messages/Lists/List_Msg(Clone)\ntree " + Inbox + "MessageBox\n" +
            "server call onReqReadMessageNotify [1]\n" + Tip +
            "click " + Inbox + "Root_Anchors/Close_Button\ntree " + Top + "HeadPortrait\n");
        // No exception text may be printed while the cached list and the fresh list are handled.
        Assert.DoesNotContain("Exception", output);
        // The cached unread message alone lights the badge after login.
        Assert.Contains("IsDone\n", Trees(output, Top + "HeadPortrait")[0]);
        // Unread before read, newest first within each: 23, 21, then 22.
        string rows = Trees(output, Inbox + "content/Messages/Lists")[0];
        Assert.Equal(3, Regex.Matches(rows, @"List_Msg\(Clone\)").Count);
        // The titles run in the order 23, 21, 22; 23 was sent one day ago and shows 6 days, 21 was
        // sent three days ago and shows 4.
        Assert.Matches("预定马到账[^$]*剩余：6天[^$]*马匹售出[^$]*剩余：4天[^$]*马匹下架", rows);
        // The first row is message 23, so its uuid is the one read.
        Assert.Contains("[server] Account.reqReadMessageNotify(23)", output);
        Assert.Contains("text_Message [Text \"您领取了普通马<color=#00c6f0>0</color>匹", output);
        // The injected reply code 1 produces this tip.
        Assert.Contains("biaoti [Text \"读取消息失败,消息不存在\"]", output);
        // 21 is still unread.
        Assert.Contains("IsDone\n", Trees(output, Top + "HeadPortrait")[1]);
    }

    [Fact]
    public void BookingIsRefusedWhenFullClaimedOrFreeAndABookedPlayerIsNotPrompted()
    {
        // Re-enters the booking window from the inbox's activity tab; each later step adds this
        // before its injected action 2 reply.
        string fromList = "click " + Top + "HeadPortrait\nclick " + Tabs + "toggle_Activity\n" +
            "click " + Inbox + "content/Activity/Lists/List_Msg(Clone)\n";
        // Gold is set to 5000 first, so a later refusal cannot come from lack of gold. Four offers
        // follow in turn: one already booked (count 1) at login, one with curr 500, one with
        // status 1 and count 1, and a fresh one where btn_less lowers the number before paying.
        string output = PlayerRun.Run(City() + "server prop gold 5000\n" +
            Activity("{\"action\":2,\"left\":1,\"status\":0,\"count\":1,\"curr\":10}") + "tree /UIWindows\n" +
            fromList + Activity("{\"action\":2,\"left\":2,\"status\":0,\"count\":0,\"curr\":500}") +
            "click " + Order + "Order_FirstStep/btn_Sure\ntree " + Order + "Order_FirstStep/Content/text_First_Order\n" +
            "click " + Order + "Order_FirstStep/btn_Close\nwait 1\n" +
            fromList + Activity("{\"action\":2,\"left\":1,\"status\":1,\"count\":1,\"curr\":10}") +
            "click " + Order + "Order_FirstStep/GetTheOrder/btn_GetOrder\n" +
            "click " + Order + "Order_FirstStep/btn_Sure\ntree " + Order + "Order_FirstStep/Content/text_First_Order\n" +
            "tree " + Top + "HeadPortrait\nclick " + Order + "Order_FirstStep/btn_Close\nwait 1\n" +
            fromList + Activity("{\"action\":2,\"left\":2,\"status\":0,\"count\":0,\"curr\":10}") +
            "click " + Order + "Order_FirstStep/btn_Sure\nclick " + Order + "Order_SecendStep/SetNum/btn_less\n" +
            "click " + Order + "Order_SecendStep/btn2_Sure\ntree " + Order + "Order_SecendStep\n");
        // Already booked: the window does not open on its own.
        Assert.DoesNotContain("UIActivityOrderHorse", Trees(output, "/UIWindows")[0]);
        // refusal[0] follows the curr 500 offer and refusal[1] the status 1 offer.
        List<string> refusal = Trees(output, Order + "Order_FirstStep/Content/text_First_Order");
        Assert.Contains("该批次预定已结束", refusal[0]);
        Assert.Contains("您已经领取了预定马，不能再预定了", refusal[1]);
        // No claim is sent, even though btn_GetOrder was pressed on the status 1 offer.
        Assert.DoesNotContain("action\\\":3", output);
        // While the claimed offer is open, the portrait shows no activity badge.
        Assert.DoesNotContain("IsDone_Activity", Trees(output, Top + "HeadPortrait")[0]);
        // Zero horses cost nothing, which the pay check refuses even with gold.
        Assert.Contains("text_Num [Text \"0\"]\nPlayerIDShow\nText_ID [Text \"tester\"]\nMsgShow", Trees(output, Order + "Order_SecendStep")[0]);
        // No pay request goes out for the zero count.
        Assert.DoesNotContain("action\\\":1", output);
    }
}
