/*
 * Drives the horse market screens of the real player through generated command scripts and checks
 * the text it prints. Helpers build JSON for market horses, result pages and detail records, and
 * splice them into the login script from PlayerRun so that the first data page already holds
 * horses. Each test runs one script, then slices the output at the echoed "> command" lines with
 * After or Regex.Split, and matches widget tree dumps and logged "[server]" requests. Paging
 * arguments, row order and model counts all follow from the numbers that Horse derives from its
 * index.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MarketTests
{
    /// <summary>
    /// The top bar anchors inside the city window; combined with PlayerRun.City, this gives full
    /// paths to the gold, task, head portrait and tab buttons.
    /// </summary>
    const string Top = PlayerRun.City + "Top_Anchors/";
    const string Main = "/UIWindows/UIHorseCityMain/";
    /// <summary>
    /// The card view sits under DealSystem, and the paths below it name the rows OneLine to
    /// FourLine, CurPage and the page buttons.
    /// </summary>
    const string Cards = Main + "DealSystem/DealInterface/";
    const string Search = "/UIWindows/UISearchInterface/Root_Anchors/SearchPage/";
    const string Info = "/UIWindows/HorseInfo/bg/info/";
    /// <summary>
    /// This is a script line, not a path: it dumps the flying tip container so that an assertion
    /// can read the latest tip text.
    /// </summary>
    const string Tip = "tree /UIWindows/Common/FlyTips/Content\n";

    // Market horse i: uuid 100+i, hid AB0000i, price 100*i, quality 50*i (tiers of 100), genes 1 and 3.
    static string Horse(int i, string more = "", int price = 0)
    {
        // For i = 4 this yields uuid 104, hid "AB00004", qua 200, vbc 400 and costume
        // "4,1,1,1,1,1,1". A nonzero price replaces only vbc. The more text is appended raw before
        // the closing brace, so it must begin with a comma.
        return "{\"uuid\": " + (100 + i) + ", \"hid\": \"AB" + i.ToString("00000") + "\", \"confid\": 1001001, \"race\": \"阿拉伯马\", " +
            "\"generation\": 1, \"qua\": " + 50 * i + ", \"vbc\": " + (price > 0 ? price : 100 * i) + ", \"grade\": " + i + ", \"sex\": 1, " +
            "\"gene\": \"{'1','3'}\", \"costume\": \"" + i + ",1,1,1,1,1,1\"" + more + "}";
    }

    static string Horses(int from, int to)
    {
        // Enumerable.Range takes a count, so the range is half-open: Horses(1, 7) gives horses 1
        // to 6, and from == to gives an empty string.
        return string.Join(", ", Enumerable.Range(from, to - from).Select(i => Horse(i)));
    }

    static string Page(int from, int to, int total)
    {
        // Scripts the server's reply to a page request: a values array of horses from to to-1,
        // plus the total count. The one-second wait that follows lets the player redraw before the
        // next command.
        return "server call onReqGetBusinessHorseInfo [{\"values\": [" + Horses(from, to) + "]}, " + total + "]\nwait 1\n";
    }

    // Login whose data chain lists horses 1..first of a market of total (and the player's own horses).
    static string Market(int first, int total, string own = "[], 0")
    {
        // Both Replace calls must match the exact text that LoginToCity emits, because a
        // placeholder that no longer matches leaves the script unchanged. With first 4 and total
        // 6, the first page carries horses 1 to 4 and reports six in all, which makes two card
        // pages.
        return PlayerRun.LoginToCity("tester", "secret123")
            .Replace("onReqBusinessHorseList [[], 0]", "onReqBusinessHorseList [" + own + "]")
            .Replace("server call onReqGetBusinessHorseInfo [{\"values\": []}, 0]\n", Page(1, first + 1, total));
    }

    // The full record of horse i, listed hoursAgo hours ago for backtime seconds.
    static string Details(int i, double hoursAgo = 1, int backtime = 86400, int price = 0)
    {
        // This is local time minus hoursAgo. With backtime 86400 and one hour ago, about 23 hours
        // remain, which is why the countdown assertions accept either 22 or 23.
        string ptime = DateTime.Now.AddHours(-hoursAgo).ToString("yyyy-MM-dd HH:mm:ss");
        // The detail record reuses Horse and appends the listing time, backtime and initial stats
        // through more. A price argument overrides only vbc.
        return "server call onReqGetSingleTradeHorseInfo [" + Horse(i, ", \"ptime\": \"" + ptime + "\", \"backtime\": " + backtime +
            ", \"inistr\": 90, \"iniacc\": 80, \"inista\": 70, \"inipow\": 60, \"iniski\": 50, \"rtime\": 7200", price) + "]\nwait 1\n";
    }

    static string After(string output, string command)
    {
        // Cuts the output from the last echo of the command, so when a command runs more than once
        // only its final run counts. A command that never appears makes Substring throw, which
        // fails the test.
        return output.Substring(output.LastIndexOf("> " + command));
    }

    [Fact]
    public void CityShowsGoldRedDotsAndSwitchesTabsAndPatterns()
    {
        // The first tree dump is taken before the gold and the red-dot notices arrive, and the
        // second after them. The later dumps follow the pattern, breed and deal clicks in that
        // order, so the trees[n] indices depend on this exact sequence.
        string output = PlayerRun.Run(Market(4, 4) + "tree " + Top + "\nserver prop gold 12345\n" +
            "server call notifyReadMessage [5]\nserver call notifyTaskFinish [3]\nwait 1\ntree " + Top + "\n" +
            "click " + Top + "CutInterface/Pattern_Button/P_Button\ntree " + Main + "\n" +
            "click " + Top + "CutInterface/Breed_Button\ntree " + Main + "\n" +
            "click " + Top + "CutInterface/Deal_Button\ntree " + Main + "\n" +
            "click " + Top + "Task_Button\nwait 1\n" +
            "click " + Main + "Bottom_Button/Notice_Button\nwait 1\ntree /UIWindows\n" +
            "click " + Main + "Bottom_Button/HorseCity_Button\nwait 1\ntree /UIWindows\n");
        // Skipping the text before the first echo leaves one chunk per tree command, in script
        // order. Each chunk runs up to the next echoed tree command.
        string[] trees = Regex.Split(output, @"> tree ").Skip(1).ToArray();
        Assert.DoesNotContain("IsDone\n", trees[0]);
        Assert.Contains("Text [Text \"12345\"]", trees[1]);
        Assert.Matches(@"HeadPortrait \[Button.*\]\n    IsDone\n", trees[1]);
        Assert.Contains("Task_Button [Button]\n    isDone\n", trees[1]);
        // Card view → list view, with the list pattern's sprites.
        Assert.Contains("Pattern_Button [Image ui_co_ic]", trees[2]);
        Assert.Contains("Background [Image ui_bg_background1]", trees[2]);
        // The lazy match spans lines and only requires that row 104, the horse with the highest
        // costume, appears somewhere below HorseList.
        Assert.Matches(@"DealSystem\n    HorseList\n(.*\n)*?          104\n", trees[2]);
        Assert.Contains("Breed_Button [Image ui_st_anniu, Button", trees[3]);
        Assert.Contains("  BreedSystem\n", trees[3]);
        Assert.DoesNotContain("DealSystem", trees[3]);
        Assert.Contains("Deal_Button [Image ui_st_anniu, Button", trees[4]);
        Assert.DoesNotContain("BreedSystem", trees[4]);
        Assert.Contains("[server] Account.reqGetTaskIdList()", After(output, "click " + Top + "Task_Button"));
        // The bottom bar: the stable window opens over the city, and the market button closes it.
        string[] bars = Regex.Split(output + "\n> ", @"> tree /UIWindows\n").Skip(1).Select(t => t.Substring(0, t.IndexOf("\n> "))).ToArray();
        Assert.Contains("\n  UIStable", bars[0]);
        Assert.Contains("HorseCityName [Text \"马房\"]", bars[0]);
        Assert.DoesNotContain("UIStable", bars[1]);
        Assert.Contains("HorseCityName [Text \"马市\"]", bars[1]);
    }

    [Fact]
    public void BrowseCardPagesAndTheListLoadsTheNextEight()
    {
        // Six horses at four per card page make two pages. The next-page click is answered with
        // horses 5 and 6 and the previous-page click with 1 to 4. After switching to the list, the
        // drag is answered with 5 and 6 again.
        string output = PlayerRun.Run(Market(4, 6) + "tree " + Cards + "CurPage\n" +
            "click " + Cards + "NextPage_Button\n" + Page(5, 7, 6) + "tree " + Cards + "\n" +
            "click " + Cards + "PreviousPage_Button\n" + Page(1, 5, 6) + "tree " + Cards + "CurPage\n" +
            "click " + Top + "CutInterface/Pattern_Button/P_Button\n" +
            "drag " + Main + "DealSystem/HorseList -300\n" + Page(5, 7, 6) + "tree " + Main + "DealSystem/HorseList\n" +
            "click " + Top + "HeadPortrait\nwait 1\nclick " + Top + "CutInterface/Pattern_Button/P_Button\nwait 1\ntree " + Cards + "FourLine\n");
        Assert.Contains("CurPage [Text \"1/2\"]", After(output, "tree " + Cards + "CurPage"));
        // The next-page request asks for offsets 4 to 8, which is one page of four after the
        // first.
        Assert.Contains("[server] Account.reqGetBusinessHorseInfo(4, 8)", output);
        // Page 2 holds the two last horses (sorted by costume, the highest first) in the top rows.
        string page2 = After(output, "tree " + Cards + "\n");
        Assert.Matches(@"OneLine\n(.*\n)*? +hid \[Text ""AB00006""\]", page2);
        Assert.Matches(@"TowLine\n(.*\n)*? +hid \[Text ""AB00005""\]", page2);
        // Only the chunk up to the next prompt is checked, because later dumps do show a third
        // row.
        Assert.DoesNotContain("ThreeLine", page2.Substring(0, page2.IndexOf("\n> ")));
        Assert.Contains("CurPage [Text \"2/2\"]", page2);
        Assert.Contains("[server] Account.reqGetBusinessHorseInfo(0, 4)", After(output, "click " + Cards + "PreviousPage_Button"));
        Assert.Contains("CurPage [Text \"1/2\"]", After(output, "tree " + Cards + "CurPage"));
        // Dragging the list to its bottom asks for the next eight after the four it shows.
        Assert.Contains("[server] Account.reqGetBusinessHorseInfo(4, 12)", output);
        string list = After(output, "tree " + Main + "DealSystem/HorseList");
        // Rows are found by the six-space indent of their uuid nodes. The first four appear high
        // to low, then the two appended by the drag, also high to low.
        Assert.Equal(new[] { "104", "103", "102", "101", "106", "105" },
            Regex.Matches(list, @"\n      (\d+)\n").Select(m => m.Groups[1].Value).ToArray());
        Assert.Contains("GeneImage2 [Image ui_co_gene_3]", list);
        // The head portrait redraws the hidden cards from the six loaded horses: page 1 fills all four rows.
        Assert.Contains("hid [Text \"AB00001\"]", After(output, "tree " + Cards + "FourLine"));
    }

    [Fact]
    public void APublishOnALaterCardPageKeepsItsRowsAndTheServerPageCount()
    {
        // The player owns horse 9, given in the login's own-horse data, and its publish arrives
        // while page 2 is shown. Eight listed horses plus one make nine, which at four per page
        // rounds up to three pages.
        string output = PlayerRun.Run(Market(4, 8, "[" + Horse(9) + "], 1") + "click " + Cards + "NextPage_Button\n" + Page(5, 9, 8) +
            "server call onReqPublishBusinessHorse [109]\nwait 1\ntree " + Cards + "\n");
        // Page 2 keeps its four horses; the ninth horse makes a third page.
        string page = After(output, "tree " + Cards + "\n");
        // With rows ordered by costume from the highest, horse 5 is the fourth horse of page 2.
        Assert.Matches(@"FourLine\n(.*\n)*? +hid \[Text ""AB00005""\]", page);
        Assert.Contains("CurPage [Text \"2/3\"]", page);
    }

    [Fact]
    public void SearchByFiltersPagesTheCardsAndAnIdFindsOneHorse()
    {
        // The filter clicks pick ascending price, the Woman toggle, the YouXiu quality tier and
        // two generation steps, then a race tile by its config id, before confirming. The server
        // answers with six horses. The second search types a lowercase id.
        string output = PlayerRun.Run(Market(4, 4) + "click " + Top + "CutInterface/Search_Button\nwait 1\n" +
            "click " + Search + "Centre_Anchors/PriceCheck/PriceAscOrder_Toggle\n" +
            "click " + Search + "Centre_Anchors/Gender_Text/Woman_Toggle\n" +
            "click " + Search + "Centre_Anchors/QualityCheck/YouXiu_Toggle\n" +
            "click " + Search + "Centre_Anchors/Plus_Button\nclick " + Search + "Centre_Anchors/Plus_Button\n" +
            "click " + Search + "Bottom_Anchors/ScrollView/Viewport/Content/1001002\n" +
            "click " + Search + "Bottom_Anchors/Affirm_Button\nwait 1\n" +
            "server call onReqHorseSort [[" + Horses(1, 7) + "], 6, 1]\nwait 1\n" +
            "click " + Main + "SearchSystem/SearchInterface/NextPage_Button\ntree " + Main + "SearchSystem\n" +
            "click " + Top + "CutInterface/Search_Button\nwait 1\n" +
            "type " + Search + "Top_Anchors/InputField ab00003\nclick " + Search + "Top_Anchors/Search_Button\nwait 1\n" +
            "server call onReqFindTradeHorseInfo [" + Horse(3) + "]\nwait 1\ntree " + Main + "SearchSystem\n");
        // Price ascending, mares, second quality, generation 1 (two steps up from "all"), one race.
        Assert.Contains("[server] Account.reqHorseSort(1, 1, 0, 1, 1, \"纯血马\", \"优秀\")", output);
        // The slice starts at the first SearchSystem dump, which is taken after the next-page
        // click.
        string page2 = output.Substring(output.IndexOf("> tree " + Main + "SearchSystem\n"));
        // Bounds the slice at the next echoed command so that the later dump of the found horse
        // cannot satisfy these assertions.
        page2 = page2.Substring(0, page2.IndexOf("\n> ", 3));
        Assert.Contains("CurPage [Text \"2/2\"]", page2);
        // Six results at four per page leave two horses on page 2, so there is no third row, and
        // AB00005 leads the page.
        Assert.Matches(@"OneLine\n(.*\n)*? +hid \[Text ""AB00005""\]", page2);
        Assert.DoesNotContain("ThreeLine", page2);
        // The id typed as ab00003 goes out uppercased.
        Assert.Contains("[server] Account.reqFindTradeHorseInfo(\"AB00003\")", output);
        string found = After(output, "tree " + Main + "SearchSystem");
        Assert.Matches(@"OneLine\n(.*\n)*? +hid \[Text ""AB00003""\]", found);
        Assert.DoesNotContain("TowLine", found);
        Assert.Contains("CurPage [Text \"1/1\"]", found);
    }

    [Fact]
    public void SearchRefusesMalformedIdsAndListsResultsAsRows()
    {
        // The script switches to the list pattern first, so that the return after an empty result
        // can be checked against it.
        string script = Market(4, 4) + "click " + Top + "CutInterface/Pattern_Button/P_Button\n";
        // None of these ids has the shape of a valid hid such as ab00003 (two letters followed by
        // five digits), so each attempt should only raise a tip.
        foreach (string id in new[] { "ab12", "a123456", "ab1234x" })
            script += "click " + Top + "CutInterface/Search_Button\nwait 1\n" +
                "type " + Search + "Top_Anchors/InputField " + id + "\nclick " + Search + "Top_Anchors/Search_Button\nwait 1\n" + Tip;
        script += "click " + Top + "CutInterface/Search_Button\nwait 1\nclick " + Search + "Bottom_Anchors/Affirm_Button\nwait 1\n" +
            "server call onReqHorseSort [[], 0, 1]\nwait 1\n" + Tip + "tree " + Main + "\n" +
            "click " + Top + "CutInterface/Search_Button\nwait 1\nclick " + Search + "Bottom_Anchors/Affirm_Button\nwait 1\n" +
            "server call onReqHorseSort [[" + Horses(1, 4) + "], 3, 1]\nwait 1\ntree " + Main + "SearchSystem\n";
        string output = PlayerRun.Run(script);
        // The three refused ids and the one empty result give four copies of the same not-found
        // tip.
        Assert.Equal(4, Regex.Matches(output, "biaoti \\[Text \"没有找到对应的马匹\"\\]").Count);
        Assert.DoesNotContain("reqFindTradeHorseInfo", output);
        // An empty result returns to the market in the list pattern, which asks for its rows again.
        string back = After(output, "tree " + Main + "\n");
        Assert.DoesNotContain("SearchSystem", back.Substring(0, back.IndexOf("\n> ")));
        Assert.Contains("  DealSystem\n    HorseList\n", back);
        // The search covers only the output after the empty reply, so the request made at login
        // does not count; the list pattern asks for eight rows from offset 0.
        Assert.Contains("[server] Account.reqGetBusinessHorseInfo(0, 8)", output.Substring(output.IndexOf("onReqHorseSort [[], 0, 1]")));
        string rows = After(output, "tree " + Main + "SearchSystem");
        // Search rows sit one level deeper than market list rows, hence the eight-space indent,
        // and they keep the server's order, 101 to 103.
        Assert.Equal(new[] { "101", "102", "103" },
            Regex.Matches(rows, @"\n        (\d+)\n").Select(m => m.Groups[1].Value).ToArray());
    }

    [Fact]
    public void DetailsShowInfoGenesTooltipsAndTabsFromACardOrARow()
    {
        // Opens details from the first card, then checks the gene tooltips, the countdown and the
        // race tab. After returning, it switches to the list view and opens row 102, whose reply
        // is patched to generation 3.
        string output = PlayerRun.Run(Market(4, 4) + "click " + Cards + "OneLine/Horse_3D\n" + Details(4) + "tree " + Info + "xinXi\n" +
            "hover " + Info + "xinXi/jiyingGrid/3\ntree /UIWindows/Common/ToolTip\n" +
            "hover " + Info + "xinXi/xuetong/Image\ntree /UIWindows/Common/ToolTip\n" +
            "tree /UIWindows/HorseInfo/Image\nclick " + Info + "toggleAll/Sai_Toggle\ntree " + Info + "\n" +
            "click /UIWindows/HorseInfo/Image/return\nwait 1\n" +
            "click " + Top + "CutInterface/Pattern_Button/P_Button\n" +
            "click " + Main + "DealSystem/HorseList/Viewport/Horse_Content/102/Horse_HeadPortrait\n" +
            Details(2).Replace("\"generation\": 1,", "\"generation\": 3,") + "tree " + Info + "xinXi\n");
        // OneLine holds the horse with the highest costume, horse 4, so uuid 104 is requested.
        Assert.Contains("[server] Account.reqGetSingleTradeHorseInfo(104)", output);
        string info = output.Substring(output.IndexOf("> tree " + Info + "xinXi"));
        // Gene 3 (burst +20 %) and the race's talent gene 6 (stamina +5 %) with gene 1 (stamina +10 %).
        Assert.Contains("tili\n    number [Text \"90\"]\n    add [Text \"+14\"]", info);
        Assert.Contains("baofa\n    number [Text \"60\"]\n    add [Text \"+12\"]", info);
        Assert.Contains("chongci\n    number [Text \"80\"]\n    add [Text \"\"]", info);
        // The first-generation horse shows a limit of 8, against 0/5 for the third-generation one
        // below.
        Assert.Contains("fynum\n    number [Text \"0/8\"]", info);
        Assert.Contains("jiyingGrid\n    1 [Image ui_co_gene_1]\n    3 [Image ui_co_gene_3]", info);
        Assert.Contains("xuetong\n    Image [Image ui_co_gene_6]", info);
        // Each chunk after a ToolTip dump holds the tip for the hover that came just before it.
        string[] tips = Regex.Split(output, @"> tree /UIWindows/Common/ToolTip\n").Skip(1).ToArray();
        Assert.Contains("BiaoTi [Text \"爆发\"]\n    NeiRong [Text \"爆发提高20%\"]", tips[0]);
        Assert.Contains("BiaoTi [Text \"长跑天赋\"]", tips[1]);
        // Listed an hour ago for a day: about 23 hours are left.
        Assert.Matches(@"countdown \[Text ""2[23]时\d+分""\]", After(output, "tree /UIWindows/HorseInfo/Image"));
        string tabs = After(output, "tree " + Info + "\n");
        // Switching to the race tab turns Sai_Toggle on and shows saiScroll in place of xinXi
        // inside info.
        Assert.Contains("Sai_Toggle [Toggle on]", tabs);
        Assert.Contains("  saiScroll\n", tabs);
        Assert.DoesNotContain("xinXi", tabs.Substring(0, tabs.IndexOf("\n> ")));
        Assert.Contains("[server] Account.reqGetSingleTradeHorseInfo(102)", output);
        // The row's details come back as a third-generation mare, with her own breeding count.
        Assert.Contains("fynum\n    number [Text \"0/5\"]\n", After(output, "tree " + Info + "xinXi"));
        Assert.Contains("tili\n    number [Text \"90\"]", After(output, "tree " + Info + "xinXi"));
    }

    [Fact]
    public void BuyAHorseAddsItToTheStableAndItsOwnerCannotBuyItAgain()
    {
        // Buys horse 4 from the first card and confirms. The server answers with the bought horse
        // and result 0. The same card's buy button is then clicked again.
        string output = PlayerRun.Run(Market(4, 4) + "click " + Cards + "OneLine/BuyHorse_Button\n" + Details(4) + "tree /UIWindows/HorseBuy\n" +
            "click /UIWindows/HorseBuy/bg/Button\nwait 1\n" +
            "server call onReqBuyBusinessHorse [" + Horse(4) + ", 0]\nwait 1\n" + Tip + "tree /UIWindows\n" +
            "click " + Cards + "OneLine/BuyHorse_Button\nwait 1\n" + Tip + "tree /UIWindows\n");
        string buy = After(output, "tree /UIWindows/HorseBuy");
        Assert.Contains("name [Text \"阿拉伯马 1代\"]", buy);
        // Horse 4 costs 100 * 4 = 400, so the tax shown below is 20.
        Assert.Contains("vbc [Text \"400\"]", buy);
        Assert.Contains("shui [Text \"20\"]", buy);   // 5 % tax
        // About 23 hours remain of the day-long listing, shown as hours:minutes:seconds.
        Assert.Matches(@"time \[Text ""2[23]:\d\d:\d\d""\]", buy);
        Assert.Contains("[server] Account.reqBuyBusinessHorse(104)", output);
        string bought = output.Substring(output.IndexOf("onReqBuyBusinessHorse ["));
        Assert.Contains("biaoti [Text \"购买电子马 :AB00004 成功！\"]", bought);
        // The buy window closes and the card view asks for its page again.
        Assert.Contains("[server] Account.reqGetBusinessHorseInfo(0, 4)", bought);
        // Starts at the first full window dump after the purchase reply and stops at the next
        // echoed command.
        string city = bought.Substring(bought.IndexOf("> tree /UIWindows\n"));
        Assert.DoesNotContain("HorseBuy", city.Substring(0, city.IndexOf("\n> ", 3)));
        // The row still shows the horse, which is now the player's own.
        string again = After(output, "click " + Cards + "OneLine/BuyHorse_Button");
        Assert.Contains("biaoti [Text \"无法购买自己马匹！\"]", again);
        Assert.DoesNotContain("HorseBuy", again);
        Assert.DoesNotContain("reqGetSingleTradeHorseInfo", again);
    }

    [Fact]
    public void HorseViewTakesAModelSlotPerShownHorseAndFreesItWhenHidden()
    {
        // A script line that dumps the model camera, where the loaded horse models sit.
        const string Models = "tree /GameRunningManager/ModelCamera\n";
        // Takes seven dumps: after login, after paging forward and back, with the buy window open,
        // after closing it, in list view, back in card view, and after a sideways drag.
        string output = PlayerRun.Run(Market(4, 6) + Models +
            "click " + Cards + "NextPage_Button\n" + Page(5, 7, 6) + "click " + Cards + "PreviousPage_Button\n" + Page(1, 5, 6) + Models +
            "click " + Cards + "OneLine/BuyHorse_Button\n" + Details(4) + Models +
            "click /UIWindows/HorseBuy/return\nwait 1\n" + Models +
            "click " + Top + "CutInterface/Pattern_Button/P_Button\nwait 1\n" + Models +
            "click " + Top + "CutInterface/Pattern_Button/P_Button\n" + Page(1, 5, 6) + Models +
            "drag " + Cards + "TowLine/Horse_3D 40 0\n" + Models + "click " + Cards + "TowLine/Horse_3D\nwait 1\n");
        // Each chunk is cut at the next prompt and counts the nodes named after the horses' confid
        // 1001001.
        int[] counts = Regex.Split(output, @"> tree /GameRunningManager/ModelCamera\n").Skip(1)
            .Select(t => Regex.Matches(t.Substring(0, t.IndexOf("\n> ")), @"heji_1001001").Count).ToArray();
        // Four cards; paging swaps their models; the buy window adds one; the list view shows none.
        Assert.Equal(new[] { 4, 4, 5, 4, 0, 4, 4 }, counts);
        Assert.DoesNotContain("chao guo", output);
        // A sideways drag of 40 px turns the card's model by 40 degrees and opens nothing; a tap then opens the details.
        string dragged = After(output, "drag " + Cards + "TowLine/Horse_3D");
        // Exactly one model shows the turned value, and the count stops before the tap that
        // follows.
        Assert.Single(Regex.Matches(dragged.Substring(0, dragged.IndexOf("> click")), @"heji_1001001\(Clone\)\(Clone\) \[turned 87\]"));
        Assert.DoesNotContain("reqGetSingleTradeHorseInfo", dragged.Substring(0, dragged.IndexOf("> click")));
        Assert.Contains("[server] Account.reqGetSingleTradeHorseInfo(103)", After(output, "click " + Cards + "TowLine/Horse_3D"));
    }

    [Fact]
    public void WithdrawalsTimeoutsSalesAndPublishesUpdateTheListRows()
    {
        // The player owns horse 7. The list view loads horses 1 to 4, then 5 and 6 from the drag,
        // before the server withdraws 103, times out 104, sells 105 and publishes 107.
        string output = PlayerRun.Run(Market(4, 6, "[" + Horse(7) + "], 1") + "click " + Top + "CutInterface/Pattern_Button/P_Button\n" +
            "drag " + Main + "DealSystem/HorseList -300\n" + Page(5, 7, 6) +
            "server call onReqRemoveBusinessHorse [103]\nserver call noticeTimeOutDropState [104]\n" +
            "server call onRemoveBusinessHorse [105]\nserver call onReqPublishBusinessHorse [107]\nwait 1\n" +
            Tip + "tree " + Main + "DealSystem/HorseList\n");
        string list = After(output, "tree " + Main + "DealSystem/HorseList");
        // Rows 103, 104 and 105 are gone, and the published 107 is appended after the rows already
        // loaded.
        Assert.Equal(new[] { "102", "101", "106", "107" },
            Regex.Matches(list, @"\n      (\d+)\n").Select(m => m.Groups[1].Value).ToArray());
        Assert.Contains("biaoti [Text \"已上架！\"]", output);
        // The hidden card view asks for its page again after each withdrawal, timeout or sale.
        Assert.Equal(3, Regex.Matches(output.Substring(output.IndexOf("onReqRemoveBusinessHorse [103]")),
            @"reqGetBusinessHorseInfo\(0, 4\)").Count);
    }

    [Fact]
    public void WindowsCloseWithoutAReplyOrOnARefusalAndTheTaxIsAtLeastOne()
    {
        // The buy button of the first card, reused for both refused purchases.
        string open = "click " + Cards + "OneLine/BuyHorse_Button\n";
        // Details open with no reply and are dumped after one second, then checked again after two
        // more. Next comes a buy at price 10 for a one-hour listing made two hours ago, refused
        // with code 50. A second buy is refused with code 51 and uuid 104.
        string output = PlayerRun.Run(Market(4, 4) + "click " + Cards + "OneLine/Horse_3D\nwait 1\ntree /UIWindows/HorseInfo\nwait 2\ntree /UIWindows\n" +
            open + Details(4, 2, 3600, 10) + "tree /UIWindows/HorseBuy\n" +
            "click /UIWindows/HorseBuy/bg/Button\nserver call onServerCode [50, \"\"]\nwait 1\ntree /UIWindows\n" +
            "click /UIWindows/HorseBuyNot/bg/quxiao\n" + open + Details(4) +
            "click /UIWindows/HorseBuy/bg/Button\nserver call onServerCode [51, \"104\"]\nwait 1\ntree /UIWindows\n");
        // The same split as in the city test: one bounded chunk per /UIWindows dump, in script
        // order.
        string[] trees = Regex.Split(output + "\n> ", @"> tree /UIWindows\n").Skip(1).Select(t => t.Substring(0, t.IndexOf("\n> "))).ToArray();
        // Details with no reply within two seconds close themselves.
        Assert.Contains("HorseInfo", After(output, "tree /UIWindows/HorseInfo"));
        Assert.DoesNotContain("HorseInfo", trees[0]);
        // 5 % of 10 is raised to 1; a listing past its time shows no countdown.
        string buy = After(output, "tree /UIWindows/HorseBuy");
        Assert.Contains("shui [Text \"1\"]", buy);
        Assert.DoesNotContain("time [Text", buy.Substring(0, buy.IndexOf("\n> ")));
        // Code 50 (stable full) swaps the buy window for the stable-full one.
        Assert.Contains("HorseBuyNot", trees[1]);
        // The newline matches only a node named exactly HorseBuy, since HorseBuyNot shares that
        // prefix.
        Assert.DoesNotContain("HorseBuy\n", trees[1]);
        // Code 51 (the horse is gone) closes the buy window and the card view asks again.
        Assert.DoesNotContain("HorseBuy", trees[2]);
        // Counting only starts after the code 51 reply, so the login's own page request does not
        // count.
        Assert.Contains("reqGetBusinessHorseInfo(0, 4)", output.Substring(output.IndexOf("onServerCode [51")));
    }
}
