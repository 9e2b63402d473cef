/*
 * Drives the stable screens through scripted runs: cards and rows, listing a horse for sale or for
 * breeding and withdrawing it, search filters, server events, the horse details and the attribute
 * reroll. OpenStable turns the shared login script into one that starts with chosen own horses and
 * opens the stable; Horse builds their JSON. Pattern, Row and Shortcut add clicks on the
 * cards/rows switch and on a row's buttons. Each test runs its script once and reads the results
 * with After, which returns the printed block of the nth run of a command with its indentation
 * kept, so asserts encode nesting as spaces.
 */
using System.Linq;
using Xunit;

public class StableTests
{
    const string Stable = "/UIWindows/UIStable/";
    const string Cards = Stable + "StableSystem/DealInterface";
    /// <summary>
    /// Rows are named by horse uuid, which Row and the "\n  102\n" checks rely on.
    /// </summary>
    const string Rows = Stable + "StableSystem/HorseList/Viewport/Horse_Content";
    const string Sell = "/UIWindows/HorseSell/";
    const string Attr = "/UIWindows/HorseAttribute";
    const string Find = "/UIWindows/UIOneselfSearchInterface/Root_Anchors/SearchPage/";
    /// <summary>
    /// After is given this trimmed, since After adds the newline itself.
    /// </summary>
    const string Tip = "tree /UIWindows/Common/FlyTips/Content\n";

    /// <summary>An own horse as the login chain's HORSE_HOME_INFO, a HORSE_INFOS or a search entry.</summary>
    static string Horse(int uuid, string race = "阿拉伯马", int generation = 1, int grade = 100, string more = "")
    {
        // Race 纯血马 gets confid 1002 and any other race gets 1001; qua 50 and sex 2 are fixed. more
        // is pasted raw before the closing brace, so it must start with a comma: ",\"rstate\":1"
        // ends the object with "\"sex\":2,\"rstate\":1}".
        return "{\"uuid\":" + uuid + ",\"hid\":\"H" + uuid + "\",\"confid\":" + (race == "纯血马" ? 1002 : 1001) +
            ",\"race\":\"" + race + "\",\"generation\":" + generation + ",\"qua\":50,\"grade\":" + grade + ",\"sex\":2" + more + "}";
    }

    /// <summary>Logs in with these own horses and opens the stable from the city's bottom button.</summary>
    static string OpenStable(params string[] horses)
    {
        // Relies on the login script holding the exact text of an empty business horse list reply.
        // The replacement fills in the horses and their count, so two horses give [[h1,h2], 2].
        return PlayerRun.LoginToCity("tester", "secret123").Replace("onReqBusinessHorseList [[], 0]",
                "onReqBusinessHorseList [[" + string.Join(",", horses) + "], " + horses.Length + "]") +
            "click /UIWindows/UIHorseCityMain/Bottom_Button/Notice_Button\nwait 1\n";
    }

    /// <summary>
    /// Path of a row, by uuid, with a trailing slash so a child name can be appended.
    /// </summary>
    static string Row(int uuid) { return Rows + "/" + uuid + "/"; }

    /// <summary>Switches the stable between cards and rows.</summary>
    const string Pattern = "click " + Stable + "Root_Anchors/Top_Anchors/CutInterface/Pattern_Button/P_Button\n";

    /// <summary>Expands a row and presses one of its shortcut buttons.</summary>
    static string Shortcut(int uuid, string button) { return "click " + Row(uuid) + "Open_Button\nclick " + Row(uuid) + "Shortcut/" + button + "\nwait 1\n"; }

    /// <summary>What the command printed, up to the next command.</summary>
    static string After(string output, string command, int nth = 1)
    {
        // Starting at -1 makes the first search begin at 0; each later round starts one past the
        // previous hit, so the loop stops on the nth run.
        int at = -1;
        for (int i = 0; i < nth; i++) at = output.IndexOf("> " + command + "\n", at + 1);
        // A command that never ran fails here, with its text as the message, rather than later
        // inside Substring.
        Assert.True(at >= 0, command);
        // Searching from at + 2 skips this block's own "> ", so the end found is the next
        // command's echo.
        int end = output.IndexOf("\n> ", at + 2);
        // The block starts with its own command line and keeps all indentation.
        return end < 0 ? output.Substring(at) : output.Substring(at, end - at);
    }

    [Fact]
    public void StableShowsOwnHorsesAsCardsAndRowsAndFollowsTheServer()
    {
        // Horse 101 carries a gene, and 102 is a second-generation 纯血马 at grade 90 that is resting
        // (rstate 1). The Replace puts a nickname prop ahead of the stable click. The script then
        // snapshots cards, switches to rows, opens 101's row, removes 102 through a server call,
        // switches back and opens the cub tab.
        string output = PlayerRun.Run(OpenStable(Horse(101, more: ",\"gene\":\"{'1'}\""), Horse(102, "纯血马", 2, 90, ",\"rstate\":1"))
                .Replace("click /UIWindows/UIHorseCityMain", "server prop nickname \"骑手\"\nclick /UIWindows/UIHorseCityMain") +
            "tree " + Stable + "Root_Anchors\ntree " + Cards + "\n" + Pattern + "click " + Row(101) + "Open_Button\ntree " + Rows + "\n" +
            "server call onRemoveBusinessHorse [102]\nwait 1\ntree " + Rows + "\n" + Pattern + "tree " + Cards + "\n" +
            "click " + Stable + "Root_Anchors/Top_Anchors/CutInterface/Cub_Button\ntree " + Stable + "\n");
        string top = After(output, "tree " + Stable + "Root_Anchors");
        // The name comes from the nickname prop and the id from the login account.
        Assert.Contains("UserName [Text \"骑手\"]\n    UserID [Text \"account-1\"]", top);
        // Two cards on page 1/1; the resting horse carries the tag.
        string cards = After(output, "tree " + Cards);
        // Horse 101 fills the first card slot, with race and generation joined into one label.
        Assert.Contains("OneLine\n    Horse_3D\n    Race_Image [Image ui_co_fu]\n      Race_num [Text \"阿拉伯马·1代\"]\n    HorseID [Text \"101\"]", cards);
        Assert.Contains("TowLine\n    Horse_3D\n    Race_Image [Image ui_co_fu]\n      Race_num [Text \"纯血马·2代\"]\n    BiaoQian [Image ui_st_mftishi]\n      TiShi_Text [Text \"休息\"]", cards);
        Assert.Contains("CurPage [Text \"1/1\"]", cards);
        // As rows: the opened row shows its shortcuts, the other stays closed.
        string rows = After(output, "tree " + Rows);
        // The lazy group crosses only lines indented four spaces or more, so it cannot run past
        // the two-space header of the next row; Shortcut must sit inside row 101.
        Assert.Matches(@"  101\n(    .*\n)*?    Shortcut\n", rows);
        Assert.Contains("ShangJia_Text [Text \"上架\"]", rows);
        // Row 102 shows grade 90, a breed time of 0m and the resting tag, which uses a different
        // image in rows than on cards.
        Assert.Contains("      Grade_Text [Text \"90\"]\n    BreedTime\n      BreedTime_Text [Text \"0m\"]\n    BiaoQian [Image ui_st1_lbtishi]\n      TiShi_Text [Text \"休息\"]", rows);
        Assert.DoesNotMatch(@"  102\n(    .*\n)*?    Shortcut\n", rows);
        // The server removed horse 102: its row and card are gone.
        Assert.DoesNotContain("\n  102\n", After(output, "tree " + Rows, 2));
        // Second cards snapshot, also taken after the removal.
        Assert.DoesNotContain("102", After(output, "tree " + Cards, 2));
        string cub = After(output, "tree " + Stable);
        // The cub tab replaces the stable system and hides the search button.
        Assert.Contains("CubSystem", cub);
        Assert.DoesNotContain("StableSystem", cub);
        Assert.DoesNotContain("Search_Button", cub);
    }

    [Fact]
    public void ListAHorseFromItsRow()
    {
        // Price 5 is refused by a tip. Price 50 with duration index 1 then goes through the
        // confirmation to a publish. The injected publish reply should tag the row and close the
        // sell window, and both views are checked.
        string output = PlayerRun.Run(OpenStable(Horse(101)) + Pattern + Shortcut(101, "Sell_Button") + "tree " + Sell + "bg\n" +
            "type " + Sell + "bg/jiage/InputField 5\nclick " + Sell + "bg/mashi\n" + Tip +
            "type " + Sell + "bg/jiage/InputField 50\npick " + Sell + "bg/shijian/Dropdown 1\nclick " + Sell + "bg/mashi\n" +
            "tree " + Sell + "jiying\nclick " + Sell + "jiying/shangjia\nwait 1\n" +
            "server call onReqPublishBusinessHorse [101]\nwait 1\ntree " + Rows + "\ntree /UIWindows\n" + Pattern + "tree " + Cards + "\n");
        // The market fee of the first duration shows first.
        string form = After(output, "tree " + Sell + "bg");
        Assert.Contains("Label [Text \"24\"]", form);
        Assert.Contains("Text [Text \"2\"]", form);
        // The tip names 10 as the lowest price, so the price of 5 goes no further.
        Assert.Contains("biaoti [Text \"价格不能少于10\"]", After(output, Tip.Trim()));
        // Dropdown index 1 is the 48-hour option, and the price is shown with two decimals.
        Assert.Contains("马匹ID:H101 品种:阿拉伯马，上架48小时，售价50.00，手续费4", After(output, "tree " + Sell + "jiying"));
        // btime is the duration in seconds, 48 × 3600 = 172800.
        Assert.Contains("[server] Account.reqPublishBusinessHorse({\"hid\":\"H101\",\"uuid\":101,\"pvbc\":4.0,\"vbc\":50.0,\"btime\":172800})", output);
        // Split length minus one counts occurrences: a single publish, so the refused attempt sent
        // nothing.
        Assert.Equal(1, output.Split("Account.reqPublishBusinessHorse(").Length - 1);
        string rows = After(output, "tree " + Rows);
        Assert.Contains("BiaoQian [Image ui_st1_lbtishi]\n      TiShi_Text [Text \"交易\"]", rows);
        Assert.Contains("ShangJia_Text [Text \"下架\"]", rows);
        Assert.Contains("PriceText [Text \"50\"]", rows);
        // The sell window is closed after the publish reply.
        Assert.DoesNotContain("HorseSell", After(output, "tree /UIWindows"));
        Assert.Contains("TiShi_Text [Text \"交易\"]", After(output, "tree " + Cards));
    }

    [Fact]
    public void BreedingListingChargesTheBreedingFee()
    {
        string output = PlayerRun.Run(OpenStable(Horse(101)) +
            Pattern + Shortcut(101, "Sell_Button") +
            "type " + Sell + "bg/jiage/InputField 30\nclick " + Sell + "bg/fanzhi\ntree " + Sell + "jiying\n" +
            "click " + Sell + "jiying/shangjia\nwait 1\nserver call onReqPublishProcreateHorse [101]\nwait 1\ntree " + Rows + "\n");
        // The breeding route (fanzhi) shows 24 hours and a fee of 5 for the same horse at price
        // 30.
        Assert.Contains("马匹ID:H101 品种:阿拉伯马，配种上架24小时，价格30.00，手续费5", After(output, "tree " + Sell + "jiying"));
        // 24 × 3600 = 86400 seconds.
        Assert.Contains("[server] Account.reqPublishProcreateHorse({\"hid\":\"H101\",\"uuid\":101,\"pvbc\":5.0,\"vbc\":30.0,\"btime\":86400})", output);
        Assert.Contains("TiShi_Text [Text \"繁殖\"]", After(output, "tree " + Rows));
    }

    [Fact]
    public void WithdrawListingsFromTheirRows()
    {
        // Horse 101 starts listed for trade (state 1, pub_vbc 50) and 102 listed for breeding
        // (cstate 1). Each row's Sell_Button withdraws instead of listing. Both remove replies are
        // injected together before the second snapshot.
        string output = PlayerRun.Run(OpenStable(Horse(101, more: ",\"state\":1,\"pub_vbc\":50"), Horse(102, more: ",\"cstate\":1")) +
            Pattern + Shortcut(101, "Sell_Button") + Shortcut(102, "Sell_Button") + "tree " + Rows + "\n" +
            "server call onReqRemoveBusinessHorse [101]\nserver call onReqRemoveProcreateHorse [102]\nwait 1\ntree " + Rows + "\n" +
            "click " + Row(101) + "Shortcut/Sell_Button\nwait 1\ntree /UIWindows\n");
        string listed = After(output, "tree " + Rows);
        Assert.Contains("TiShi_Text [Text \"交易\"]", listed);
        Assert.Contains("TiShi_Text [Text \"繁殖\"]", listed);
        // Both rows' buttons read 下架 while listed.
        Assert.Equal(2, listed.Split("ShangJia_Text [Text \"下架\"]").Length - 1);
        Assert.Contains("[server] Account.reqRemoveBusinessHorse(101)", output);
        Assert.Contains("[server] Account.reqRemoveProcreateHorse(102)", output);
        // Second rows snapshot, taken after both remove replies.
        string after = After(output, "tree " + Rows, 2);
        Assert.DoesNotContain("TiShi_Text", after);
        Assert.DoesNotContain("PriceGame", after);
        // Both buttons are back to 上架.
        Assert.Equal(2, after.Split("ShangJia_Text [Text \"上架\"]").Length - 1);
        // Unlisted, the row's button lists the horse again.
        Assert.Contains("HorseSell", After(output, "tree /UIWindows"));
    }

    [Fact]
    public void SearchFiltersTheStable()
    {
        // Top anchors of the search page, local to this test.
        const string Top = Find + "Top_Anchors/";
        // Grades are 120, 90 and 80 for 101, 102 and 103; 102 is a resting second-generation 纯血马
        // and 103 is listed. Four searches follow: grade ascending shown as cards, StateChoose 3
        // with three Plus presses shown as rows, Woman_Toggle, then PuTong_Toggle with breed entry
        // 1002. A purchased horse 104 arrives last.
        string output = PlayerRun.Run(OpenStable(Horse(101, grade: 120), Horse(102, "纯血马", 2, 90, ",\"rstate\":1"), Horse(103, grade: 80, more: ",\"state\":1")) +
            "click " + Stable + "Root_Anchors/Top_Anchors/CutInterface/Search_Button\nwait 1\n" +
            "click " + Top + "GradeCheck/GradeAscOrder_Toggle\nclick " + Find + "Bottom_Anchors/Affirm_Button\nwait 1\ntree " + Cards + "\n" + Pattern +
            "click " + Stable + "Root_Anchors/Top_Anchors/CutInterface/Search_Button\nwait 1\n" +
            "pick " + Top + "StateChoose 3\nclick " + Top + "Plus_Button\nclick " + Top + "Plus_Button\nclick " + Top + "Plus_Button\n" +
            "click " + Find + "Bottom_Anchors/Affirm_Button\nwait 1\ntree " + Rows + "\n" +
            "click " + Stable + "Root_Anchors/Top_Anchors/CutInterface/Search_Button\nwait 1\n" +
            "click " + Top + "Gender_Text/Woman_Toggle\nclick " + Find + "Bottom_Anchors/Affirm_Button\nwait 1\n" + Tip + "tree " + Rows + "\n" +
            "click " + Stable + "Root_Anchors/Top_Anchors/CutInterface/Search_Button\nwait 1\n" +
            "click " + Top + "QualityCheck/PuTong_Toggle\nclick " + Find + "Bottom_Anchors/ScrollView/Viewport/Content/1002\n" +
            "click " + Find + "Bottom_Anchors/Affirm_Button\nwait 1\ntree " + Rows + "\n" +
            "server call onReqBuyBusinessHorse [" + Horse(104) + ", 0]\nwait 1\ntree " + Rows + "\n");
        // Ascending grade: 103 (80), 102 (90), 101 (120).
        string cards = After(output, "tree " + Cards);
        // The IndexOf positions of the quoted ids give the display order.
        Assert.True(cards.IndexOf("\"103\"") < cards.IndexOf("\"102\"") && cards.IndexOf("\"102\"") < cards.IndexOf("\"101\""), cards);
        // Resting, second generation: only 102.
        string resting = After(output, "tree " + Rows);
        // "\n  id\n" includes the row depth's two spaces, so only row headers match, not an id
        // inside some text.
        Assert.Contains("\n  102\n", resting);
        Assert.DoesNotContain("\n  101\n", resting);
        Assert.DoesNotContain("\n  103\n", resting);
        // No mare: the screen says so and the stable shows every horse again.
        Assert.Contains("biaoti [Text \"没有找到对应的马匹\"]", After(output, Tip.Trim()));
        // Second rows snapshot, taken after the search that found nothing.
        string all = After(output, "tree " + Rows, 2);
        Assert.Contains("\n  101\n", all);
        Assert.Contains("\n  103\n", all);
        // Quality 普通 and breed 纯血马: only 102.
        string breed = After(output, "tree " + Rows, 3);
        // Third rows snapshot, taken after the quality and breed search.
        Assert.Contains("\n  102\n", breed);
        Assert.DoesNotContain("\n  101\n", breed);
        // A horse bought while the search shows: its own row.
        Assert.Contains("HorseID [Text \"104\"]", After(output, "tree " + Rows, 4));
    }

    [Fact]
    public void ServerEventsRetagTheStable()
    {
        // Horse 101 starts listed. The first batch injects a listing timeout for 101 and a parents
        // update that sets 102 resting; the second ends 102's rest and adds 103 as a breeding
        // horse.
        string output = PlayerRun.Run(OpenStable(Horse(101, more: ",\"state\":1"), Horse(102)) + Pattern +
            "server call noticeTimeOutDropState [101]\nserver call flushParentsInfo [" + Horse(102, more: ",\"rstate\":1") + "]\nwait 1\ntree " + Rows + "\n" +
            "server call flushHorseRestState [102]\nserver call addProcreateHorse [" + Horse(103, "纯血马", 2) + "]\nwait 1\ntree " + Rows + "\n" +
            Pattern + "tree " + Cards + "\n");
        string first = After(output, "tree " + Rows);
        // The listing timed out: no tag on 101; 102 joined breeding and rests.
        Assert.DoesNotContain("交易", first);
        // The substring starts at 102's row header, so the tag is looked for from that row onward.
        Assert.Contains("TiShi_Text [Text \"休息\"]", first.Substring(first.IndexOf("\n  102\n")));
        string second = After(output, "tree " + Rows, 2);
        // After the rest ends, no row has any tag.
        Assert.DoesNotContain("TiShi_Text", second);
        Assert.Contains("\n  103\n", second);
        // Horse 103 also appears among the cards.
        Assert.Contains("Race_num [Text \"纯血马·2代\"]\n    HorseID [Text \"103\"]", After(output, "tree " + Cards));
    }

    [Fact]
    public void DetailsWithdrawListSaleAndOpenTheReroll()
    {
        const string Info = "/UIWindows/HorseInfo/bg/xxGrid/";
        // The second card is 102; its details reply adds rtime 7200 with procreate_time one hour
        // before the run's clock. Then 101's details come with the Bars values. From the grid the
        // reroll screen is opened and left, and chushou is pressed.
        string output = PlayerRun.Run(OpenStable(Horse(101), Horse(102, more: ",\"state\":1")) +
            "click " + Cards + "/TowLine/Horse_3D\nserver call onReqGetSingleBusinessHorseInfo [" + Horse(102, more: ",\"state\":1,\"rstate\":1,\"rtime\":7200,\"procreate_time\":\"" +
                System.DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss") + "\"") + "]\nwait 1\n" +
            "tree " + Info.TrimEnd('/') + "\ntree /UIWindows/HorseInfo/bg/info/xinXi/xiuxi\nclick " + Info + "xiajia\nwait 1\n" +
            "click " + Cards + "/OneLine/Horse_3D\nserver call onReqGetSingleBusinessHorseInfo [" + Horse(101, more: Bars) + "]\nwait 1\n" +
            "click " + Info + "xilian\nwait 1\ntree " + Attr + "/bg/xinXi/tili\nclick " + Attr + "/Image/return\nwait 1\n" +
            "click " + Info + "chushou\nwait 1\ntree /UIWindows\n");
        // The second card slot is horse 102.
        Assert.Contains("[server] Account.reqGetSingleBusinessHorseInfo(102)", output);
        // A listed horse's details offer withdrawing instead of selling.
        string grid = After(output, "tree " + Info.TrimEnd('/'));
        Assert.Contains("xiajia", grid);
        Assert.DoesNotContain("chushou", grid);
        // Resting for 7200 s since an hour ago: an hour left.
        Assert.Contains("number [Text \"1.0h\"]", After(output, "tree /UIWindows/HorseInfo/bg/info/xinXi/xiuxi"));
        // In the details, xiajia sends the remove request for 102.
        Assert.Contains("[server] Account.reqRemoveBusinessHorse(102)", output);
        // The reroll opened from the details shows the horse at once, without asking the server.
        Assert.Contains("number [Text \"40/50\"]", After(output, "tree " + Attr + "/bg/xinXi/tili"));
        // Two detail requests, one per card opened; opening the reroll from the details adds none.
        Assert.Equal(2, output.Split("Account.reqGetSingleBusinessHorseInfo(").Length - 1);
        // chushou opens the sell window.
        Assert.Contains("HorseSell", After(output, "tree /UIWindows"));
    }

    /// <summary>
    /// All five bar limits are 50, the current values are 40, 30, 20, 10 and 48, and grade is 120.
    /// The text is passed to Horse as more, so it begins with a comma.
    /// </summary>
    const string Bars = ",\"upinistr\":50,\"upiniacc\":50,\"upinista\":50,\"upinipow\":50,\"upiniski\":50," +
        "\"purinistr\":40,\"puriniacc\":30,\"purinista\":20,\"purinipow\":10,\"puriniski\":48,\"grade\":120";
    /// <summary>
    /// Reroll reply for H101: changes of +15, -10, 0, +3 and +5 on the five bars, grade 125, type
    /// 1; tests alter the type through Replace.
    /// </summary>
    const string Reroll = "server call onReqPurifyAttribute [{\"hid\":\"H101\",\"grade\":125,\"type\":1,\"inistr\":15,\"iniacc\":-10,\"inista\":0,\"inipow\":3,\"iniski\":5,\"qua\":60}]\nwait 1\n";

    static string OpenAttributes()
    {
        // Opens the attribute screen from 101's row shortcut and answers its detail request with
        // Bars.
        return OpenStable(Horse(101)) + Pattern + Shortcut(101, "Sophistication_Button") +
            "server call onReqGetSingleBusinessHorseInfo [" + Horse(101, more: Bars) + "]\nwait 1\n";
    }

    [Fact]
    public void RerollAttributesAndKeepTheResult()
    {
        // A ticket prop of 3 is given before the switch to rows. The reroll reply is changed to
        // type 3 with newid 14, then goumai keeps the result and the save reply is injected.
        string output = PlayerRun.Run(OpenAttributes().Replace(Pattern, "server prop give_prop 3\n" + Pattern) + "tree " + Attr + "\n" +
            "click " + Attr + "/bg/button/xilian\n" + Reroll.Replace("\"type\":1", "\"type\":3,\"newid\":14") + "tree " + Attr + "/bg\n" +
            "click " + Attr + "/bg/button/add/goumai\nserver call onReqSaveorCanelAttribute [101]\nwait 1\ntree " + Attr + "/bg\n");
        Assert.Contains("[server] Account.reqGetSingleBusinessHorseInfo(101)", output);
        string bars = After(output, "tree " + Attr);
        // 40 of 50 gives a fill of 0.8.
        Assert.Contains("tili\n        number [Text \"40/50\"]\n        jindutiao [Image fill 0.8]", bars);
        // Paid with one of the three tickets held.
        Assert.Contains("xilian [Button]\n        number [Text \"3\"]", bars);
        Assert.Contains("number [Text \"抵扣券:1/3\"]", bars);
        Assert.Contains("[server] Account.reqPurifyAttribute(101, 1)", output);
        // Preview: a gain shows green up to the new value (clamped at the top), a loss red above it.
        string preview = After(output, "tree " + Attr + "/bg");
        // tili: 40 + 15 passes 50, the red bar is empty and the label reads +15.
        Assert.Contains("tili\n      number [Text \"40/50\"]\n      jindutiao [Image fill 0.8]\n      jindutiaogreen\n      jindutiaored [Image fill 0]\n      add [Text \"+15\"]", preview);
        // chongci: 30 - 10 = 20, so the main bar drops to 20/50 = 0.4, green is empty and red
        // fills up to the old 30/50 = 0.6.
        Assert.Contains("chongci\n      number [Text \"30/50\"]\n      jindutiao [Image fill 0.4]\n      jindutiaogreen [Image fill 0]\n      jindutiaored [Image fill 0.6]\n      add [Text \"-10\"]", preview);
        // Cutting from pingfeng keeps the +5 check on that bar and those after it.
        Assert.Contains("add [Text \"+5\"]", preview.Substring(preview.IndexOf("pingfeng")));
        // The reroll button is gone while a result waits to be kept or discarded.
        Assert.DoesNotContain("xilian", preview);
        // Type 3 also taught gene 14, a genre 1 (stamina) gene of level 4.
        Assert.Contains("Text [Text \"<color=#00c6f0>阿拉伯马</color>学会了<color=#00c6f0>体力4级</color>基因\"]", preview);
        // Keeping sends 1 after the uuid; discarding in the next test sends 0.
        Assert.Contains("[server] Account.reqSaveorCanelAttribute(101, 1)", output);
        string kept = After(output, "tree " + Attr + "/bg", 2);
        // Kept values: 40 + 15 capped at 50, 30 - 10 = 20, 20 + 0 = 20, 10 + 3 = 13, 48 + 5 capped
        // at 50.
        foreach (string bar in new[] { "50/50", "20/50", "20/50", "13/50", "50/50" }) Assert.Contains("number [Text \"" + bar + "\"]", kept);
        // Grade 125 comes from the reroll reply.
        Assert.Contains("number [Text \"125\"]", kept);
        // The preview labels are cleared once the result is kept.
        Assert.DoesNotContain("add [Text", kept);
    }

    [Fact]
    public void DiscardKeepsTheBarsAndWithoutTicketsTheRerollCostsGold()
    {
        // Zero tickets. The button and number are snapshotted, then a type 1 reroll arrives and
        // quxiao discards it.
        string output = PlayerRun.Run(OpenAttributes().Replace(Pattern, "server prop give_prop 0\n" + Pattern) +
            "tree " + Attr + "/bg/button\ntree " + Attr + "/bg/number\n" +
            "click " + Attr + "/bg/button/xilian\n" + Reroll +
            "click " + Attr + "/bg/button/add/quxiao\nserver call onReqSaveorCanelAttribute [101]\nwait 1\ntree " + Attr + "/bg\n");
        // No tickets: the price is D_globaldata's dlconsume in gold.
        Assert.Contains("xilian [Button]\n    number [Text \"20\"]", After(output, "tree " + Attr + "/bg/button"));
        Assert.Contains("[server] Account.reqSaveorCanelAttribute(101, 0)", output);
        string after = After(output, "tree " + Attr + "/bg");
        // Discarding leaves every bar at its Bars value.
        foreach (string bar in new[] { "40/50", "30/50", "20/50", "10/50", "48/50" }) Assert.Contains("number [Text \"" + bar + "\"]", after);
        // Grade also stays at 120.
        Assert.Contains("number [Text \"120\"]", after);
    }

    [Fact]
    public void AHorseBoughtOnThePartialLastPageFillsOnlyItsCards()
    {
        // Five horses, uuids 201 to 205.
        string[] five = Enumerable.Range(201, 5).Select(u => Horse(u)).ToArray();
        // Moves to page 2 before the purchase arrives.
        string output = PlayerRun.Run(OpenStable(five) + "click " + Cards + "/NextPage_Button\ntree " + Cards + "\n" +
            "server call onReqBuyBusinessHorse [" + Horse(206) + ", 0]\nwait 1\ntree " + Cards + "\n");
        string last = After(output, "tree " + Cards);
        // Five horses make two pages, and the second page holds only 205, in its first slot.
        Assert.Contains("CurPage [Text \"2/2\"]", last);
        Assert.Contains("HorseID [Text \"205\"]", last);
        Assert.DoesNotContain("TowLine", last);
        string bought = After(output, "tree " + Cards, 2);
        // Bought horse 206 takes the second slot of the page being shown.
        Assert.Contains("TowLine\n    Horse_3D\n    Race_Image [Image ui_co_fu]\n      Race_num [Text \"阿拉伯马·1代\"]\n    HorseID [Text \"206\"]", bought);
        // No third slot is filled.
        Assert.DoesNotContain("ThreeLine", bought);
        Assert.DoesNotContain("threw", output);
    }
}
