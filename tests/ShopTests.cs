/*
 * Checks the top-up, activity order, share, race course, debug panel and server-code screens. Each
 * test runs a script through PlayerRun and reads the printed tree dumps, device calls and logged
 * server requests. City prepends a login with empty data, OpenTopUp also opens the top-up window
 * from the gold button, and Order scripts one onReqAddVbc reply. Most tests split the output at
 * echoed tree commands and check the chunks in script order.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Top-up, share, race course, the debug panel and the server's tips, through the real screens.</summary>
public class ShopTests
{
    const string Top = "/UIWindows/UITopUp/";
    /// <summary>
    /// Path to the first cloned pack button; appending [2] addresses the clone that the test treats
    /// as the second pack.
    /// </summary>
    const string Pack = Top + "Bg_Anchors/Background/ScrollView/Viewport/Content/SetMeal_Button(Clone)";
    const string Share = "/UIWindows/UIShareInterface/";
    const string Race = "/UIWindows/UIRaceCourseInterface/";
    const string Debug = "/UIWindows/Common/TestKBE/";
    const string Tip = "tree /UIWindows/Common/FlyTips/Content\n";

    static string City(string script)
    {
        return PlayerRun.LoginToCity("tester", "secret123") + script;
    }

    static string OpenTopUp(string script)
    {
        // Opens the top-up window through the gold button in the top bar and waits a second before
        // the given script.
        return City("click " + PlayerRun.City + "Top_Anchors/Gold\nwait 1\n" + script);
    }

    static string Order(int code, int count, int payway, string page)
    {
        // Every reply uses the order id A1; only code, count, payway and the page text vary. For
        // payway 1, tests send the page in pieces with count 1, then count 2.
        return "server call onReqAddVbc [{\"code\": " + code + ", \"orderID\": \"A1\", \"count\": " + count +
            ", \"payway\": " + payway + ", \"pageHtml\": \"" + page + "\"}]\n";
    }

    [Fact]
    public void TopUpPackAndCustomAmountGoOutAsWeChatOrders()
    {
        // The first pack goes out as 6, the second as 30 and a typed amount as 15. Three replies
        // follow: two pieces of a web page and one device payment.
        string output = PlayerRun.Run(OpenTopUp("tree " + Top + "Bg_Anchors\n" +
            "click " + Pack + "\ntree " + Top + "BJ\nclick " + Top + "BJ/WXPay_Button\n" +
            "click " + Pack + "[2]\nclick " + Top + "BJ/WXPay_Button\n" +
            "type " + Top + "Bg_Anchors/Background/InputField 15\nclick " + Top + "Bg_Anchors/Background/Task_Button\n" +
            "tree " + Top + "BJ\nclick " + Top + "BJ/WXPay_Button\n" +
            Order(1, 1, 1, "<p>") + Order(1, 2, 1, "pay</p>") + Order(1, 1, 2, "wx") +
            "click " + Top + "PayInterface/btn_CloseWebView\ntree /UIWindows\n"));
        // The packs come from D_recharge.
        Assert.Matches("QiShiBi_Text \\[Text \"300\"\\]\n *Price_Text \\[Text \"30\"\\]", output);
        // MoneyNum holds the amount and LastMoney ten times that: 6 gives 60, and 15 gives 150
        // below.
        Assert.Contains("MoneyNum [Text \"6\"]\n  LastMoney [Text \"60\"]\n  UserAccount [Text \"tester\"]", output);
        // Each WXPay click sends the amount with 2 as the second argument.
        Assert.Contains("[server] Account.reqAddVbc(6, 2)", output);
        Assert.Contains("[server] Account.reqAddVbc(30, 2)", output);   // the second pack
        Assert.Contains("MoneyNum [Text \"15\"]\n  LastMoney [Text \"150\"]", output);
        Assert.Contains("[server] Account.reqAddVbc(15, 2)", output);
        // Payway 1: the page's two pieces are joined into the web view; payway 2 goes to the device.
        Assert.Contains("UniWebView.LoadHTMLString <p>pay</p>", output);
        Assert.Contains("AndroidJava java.lang.Object.Call WxPay(wx)", output);
        Assert.Contains("UniWebView.Hide", output);
        // Only the last window dump, taken after the web view is closed, must lack the top-up
        // window.
        Assert.DoesNotContain("UITopUp", output.Substring(output.LastIndexOf("> tree /UIWindows\n")));
    }

    [Fact]
    public void ActivityOrderWithoutEnoughGoldOffersTheTopUp()
    {
        const string Order2 = "/UIWindows/UIActivityOrderHorse/Order_SecendStep/";
        // The activity data is a JSON string inside JSON, so its quotes are escaped twice: once
        // for C# and once for the script's JSON.
        string output = PlayerRun.Run(City("server call onReqActivity [3001001, \"{\\\"action\\\": 2, \\\"count\\\": 0, " +
            "\\\"curr\\\": 0, \\\"left\\\": 1, \\\"status\\\": 0}\"]\nwait 1\n" +
            "click /UIWindows/UIActivityOrderHorse/Order_FirstStep/btn_Sure\nclick " + Order2 + "btn2_Sure\n" +
            "click " + Order2 + "MsgShow/btn_Recharge\nwait 1\ntree " + Top + "Bg_Anchors\n"));
        // No order with action 1 may go out. Instead, the recharge button opens the top-up window,
        // which shows the pack text 980.
        Assert.DoesNotContain("Account.reqActivity(3001001, \"{\\\"action\\\":1", output);
        Assert.Contains("QiShiBi_Text [Text \"980\"]", output);
    }

    [Fact]
    public void OnlyTheServersGoldPropertyChangesGold()
    {
        const string Gold = "tree " + PlayerRun.City + "Top_Anchors/Gold\n";
        // The code 2 reply shows a success tip, but the gold text stays 0 until the server's gold
        // property arrives.
        string output = PlayerRun.Run(OpenTopUp("click " + Pack + "\nclick " + Top + "BJ/WXPay_Button\n" +
            Order(2, 1, 1, "") + Tip + Gold + "server prop gold 60\n" + Gold));
        Assert.Contains("biaoti [Text \"充值成功\"]", output);
        // gold[0] is everything before the first dump, so gold[1] and gold[2] are the dumps before
        // and after the property.
        string[] gold = Regex.Split(output, "> tree " + PlayerRun.City + "Top_Anchors/Gold\n");
        Assert.StartsWith("Gold [Button]\n  Text [Text \"0\"]", gold[1]);
        Assert.StartsWith("Gold [Button]\n  Text [Text \"60\"]", gold[2]);
    }

    [Fact]
    public void WebPageLoadsOnlyOnItsSecondPieceAndAFailureLoadsNothing()
    {
        // A code 0 reply fails and loads nothing. A code 1 reply with count 1 holds back its piece
        // until the count 2 piece arrives.
        string output = PlayerRun.Run(OpenTopUp(Order(0, 1, 1, "bad") + Order(1, 1, 1, "<p>") +
            "tree " + Top + "PayInterface\n" + Order(1, 2, 1, "x</p>")));
        Assert.Contains("支付失败", output);
        Assert.Contains("btn_Close2 [Button, Text \"点击关闭支付\"]", output);
        // There is exactly one load, and it joins the two pieces of the code 1 replies.
        Assert.Single(Regex.Matches(output, "UniWebView.LoadHTMLString"));
        Assert.Contains("UniWebView.LoadHTMLString <p>x</p>", output);
    }

    [Fact]
    public void CustomAmountThatIsNoWholeNumberOrNegativeSendsNoOrder()
    {
        const string Input = Top + "Bg_Anchors/Background/InputField ";
        const string Confirm = "click " + Top + "Bg_Anchors/Background/Task_Button\n";
        // abc and -5 are typed in turn, with a BJ dump after each confirm. Then both the WXPay and
        // WebPay buttons are pressed.
        string output = PlayerRun.Run(OpenTopUp("type " + Input + "abc\n" + Confirm + "tree " + Top + "BJ\n" +
            "type " + Input + "-5\n" + Confirm + "tree " + Top + "BJ\nclick " + Top + "BJ/WXPay_Button\n" +
            "click " + Top + "BJ/WebPay_Button\n" + Tip));
        // Text that is not a number leaves both fields empty, while -5 is shown with its tenfold
        // -50; neither sends an order.
        Assert.Contains("MoneyNum [Text \"\"]\n  LastMoney [Text \"\"]", output);
        Assert.Contains("MoneyNum [Text \"-5\"]\n  LastMoney [Text \"-50\"]", output);
        Assert.DoesNotContain("reqAddVbc", output);
        // The WebPay button answers with a tip instead of an order.
        Assert.Contains("biaoti [Text \"暂不开放\"]", output);
    }

    [Fact]
    public void ShareHandsTheCaptureToWeChatAndTheOtherWaysAreNotOpen()
    {
        const string Open = "click " + PlayerRun.City + "Top_Anchors/Share_Button\nwait 1\n";
        // QQ_Button and WB_Button each raise a tip, two seconds apart. The window is then closed,
        // dumped, reopened for WX_Button and dumped again.
        string output = PlayerRun.Run(City(Open + "click " + Share + "BJ/QQ_Button\n" + Tip + "wait 2\nclick " + Share + "BJ/WB_Button\n" + Tip +
            "click " + Share + "Close\ntree /UIWindows\n" + Open + "click " + Share + "BJ/WX_Button\ntree /UIWindows\n"));
        // Two identical tips, one for each button that is not open.
        Assert.Equal(2, Regex.Matches(output, "> tree /UIWindows/Common/FlyTips/Content\nContent \\[alpha [.0-9]+\\]\n  biaoti \\[Text \"暂未开放！\"\\]").Count);
        // Singleline lets the lazy group span lines up to the next prompt or the end of the
        // output.
        MatchCollection windows = Regex.Matches(output, "> tree /UIWindows\n(.*?)(?=\n> |$)", RegexOptions.Singleline);
        Assert.Equal(2, windows.Count);
        foreach (Match m in windows) Assert.DoesNotContain("UIShareInterface", m.Groups[1].Value);
        // WeChat is there: the screen capture, a picture, goes to the device and the window closes.
        Assert.Contains("AndroidJava java.lang.Object.Call isExistWX()", output);
        // The screenshot must have a positive byte count, and the window dump must follow directly
        // after the call.
        Assert.Matches(@"AndroidJava java\.lang\.Object\.Call SdkScreenshot\([1-9]\d* bytes, 1\)\n> tree /UIWindows\n", output);
        Assert.DoesNotContain("微信未安装", output);
    }

    [Fact]
    public void RaceCourseSwitchesTabsAndItsRacesAreNotOpen()
    {
        // Each use clicks the bet toggle and dumps content, so using it twice shows both toggle
        // states.
        const string Bet = "click " + Race + "Root_Anchors/toggleGroup_Race/toggleGroup/toggle_Bet\ntree " + Race + "content\n";
        string output = PlayerRun.Run(City("click /UIWindows/UIHorseCityMain/Bottom_Button/RaceCourse_Button\nwait 1\n" +
            "tree " + Race + "content\nclick " + Race + "content/Race/Race_1\n" + Tip + Bet + Bet +
            "tree /UIWindows/UIHorseCityMain\n"));
        // content[1] is the first Race view, content[2] follows the first Bet click, and
        // content[3] follows the second Bet click, which brings the Race view back.
        string[] content = Regex.Split(output, "> tree " + Race + "content\n");
        // The trailing > requires the dump to end right after the three race buttons.
        Assert.StartsWith("content\n  Race\n    Race_1 [Button]\n    Race_2 [Button]\n    Race_3 [Button]\n>", content[1]);
        Assert.Contains("biaoti [Text \"暂未开放！\"]", content[1]);
        Assert.StartsWith("content\n  Bet\n>", content[2]);
        Assert.StartsWith("content\n  Race\n", content[3]);
        Assert.Contains("HorseCityName [Text \"竞技场\"]", output);
        // The last dump, taken with the race course open, shows no market content.
        Assert.DoesNotContain("DealSystem", output.Substring(output.LastIndexOf("> tree")));
    }

    [Fact]
    public void DebugPanelSendsEachRequestOnce()
    {
        string clicks = "";
        // Clicks grid buttons 1 to 7 of the debug panel, once each.
        for (int i = 1; i <= 7; i++) clicks += "click " + Debug + "saiScroll/grid/" + i + "\n";
        // Clicking the toggle twice before the first dump leaves it off, and a third click opens
        // the grid for the second dump.
        string output = PlayerRun.Run(City("click " + Debug + "TestKBE\nclick " + Debug + "TestKBE\ntree " + Debug.TrimEnd('/') +
            "\nclick " + Debug + "TestKBE\ntree " + Debug.TrimEnd('/') + "\n" + clicks));
        Assert.Contains("> tree /UIWindows/Common/TestKBE\nTestKBE\n  TestKBE [Toggle off]\n>", output);
        Assert.Contains("saiScroll\n    clone\n    grid\n      1\n        Text [Text \"普通公馬5匹\"]", output);
        // Each of the seven requests must be logged exactly once, with no repeats from a single
        // click.
        foreach (string call in new[] { "reqBuildSpecialBusinessHorse(2, 1, 5)", "reqBuildSpecialBusinessHorse(2, 2, 5)",
            "reqBuildSpecialBusinessHorse(1, 1, 5)", "reqBuildSpecialBusinessHorse(1, 2, 5)",
            "reqBuildSpecialBusinessHorse(1, 3, 5)", "reqAddVirtualVbc(1000)", "reqAddPurifyProp(50)" })
            Assert.Single(Regex.Matches(output, Regex.Escape("[server] Account." + call)));
    }

    [Fact]
    public void ServerCodesShowTheirTipAndReachTheirListeners()
    {
        const string Main = "tree /UIWindows/UIHorseCityMain\n";
        // Code 3 shows a tip, and code 51 with "77" triggers a market page request. Code 75 with
        // "5" arrives after the race course opens and brings the market back.
        string output = PlayerRun.Run(City("server call onServerCode [3, \"\"]\n" + Tip +
            "server call onServerCode [51, \"77\"]\n" +
            "click /UIWindows/UIHorseCityMain/Bottom_Button/RaceCourse_Button\n" + Main +
            "server call onServerCode [75, \"5\"]\n" + Main));
        Assert.Contains("biaoti [Text \"非法登录\"]", output);
        // onServerCode12: the market page asks for its horses again.
        Assert.Contains("[server] Account.reqGetBusinessHorseInfo(0, 4)", output.Substring(output.IndexOf("onServerCode [51")));
        // onServerCode75: the market is shown again.
        string[] main = Regex.Split(output, "> " + Main);
        // main[1] is the dump taken with the race course open, bounded at the next prompt; main[2]
        // is the final dump and runs to the end of the output.
        Assert.DoesNotContain("DealSystem", main[1].Substring(0, main[1].IndexOf("\n> ")));
        string after = main[2];
        Assert.Contains("DealSystem", after);
    }
}
