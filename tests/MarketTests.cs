using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MarketTests
{
    const string Top = PlayerRun.City + "Top_Anchors/";
    const string Main = "/UIWindows/UIHorseCityMain/";
    const string Cards = Main + "DealSystem/DealInterface/";
    const string Search = "/UIWindows/UISearchInterface/Root_Anchors/SearchPage/";
    const string Info = "/UIWindows/HorseInfo/bg/info/";
    const string Tip = "tree /UIWindows/Common/FlyTips/Content\n";

    // Market horse i: uuid 100+i, hid AB0000i, price 100*i, quality 50*i (tiers of 100), genes 1 and 3.
    static string Horse(int i, string more = "", int price = 0)
    {
        return "{\"uuid\": " + (100 + i) + ", \"hid\": \"AB" + i.ToString("00000") + "\", \"confid\": 1001001, \"race\": \"阿拉伯马\", " +
            "\"generation\": 1, \"qua\": " + 50 * i + ", \"vbc\": " + (price > 0 ? price : 100 * i) + ", \"grade\": " + i + ", \"sex\": 1, " +
            "\"gene\": \"{'1','3'}\", \"costume\": \"" + i + ",1,1,1,1,1,1\"" + more + "}";
    }

    static string Horses(int from, int to)
    {
        return string.Join(", ", Enumerable.Range(from, to - from).Select(i => Horse(i)));
    }

    static string Page(int from, int to, int total)
    {
        return "server call onReqGetBusinessHorseInfo [{\"values\": [" + Horses(from, to) + "]}, " + total + "]\nwait 1\n";
    }

    // Login whose data chain lists horses 1..first of a market of total (and the player's own horses).
    static string Market(int first, int total, string own = "[], 0")
    {
        return PlayerRun.LoginToCity("tester", "secret123")
            .Replace("onReqBusinessHorseList [[], 0]", "onReqBusinessHorseList [" + own + "]")
            .Replace("server call onReqGetBusinessHorseInfo [{\"values\": []}, 0]\n", Page(1, first + 1, total));
    }

    // The full record of horse i, listed hoursAgo hours ago for backtime seconds.
    static string Details(int i, double hoursAgo = 1, int backtime = 86400, int price = 0)
    {
        string ptime = DateTime.Now.AddHours(-hoursAgo).ToString("yyyy-MM-dd HH:mm:ss");
        return "server call onReqGetSingleTradeHorseInfo [" + Horse(i, ", \"ptime\": \"" + ptime + "\", \"backtime\": " + backtime +
            ", \"inistr\": 90, \"iniacc\": 80, \"inista\": 70, \"inipow\": 60, \"iniski\": 50, \"rtime\": 7200", price) + "]\nwait 1\n";
    }

    static string After(string output, string command)
    {
        return output.Substring(output.LastIndexOf("> " + command));
    }

    [Fact]
    public void CityShowsGoldRedDotsAndSwitchesTabsAndPatterns()
    {
        string output = PlayerRun.Run(Market(4, 4) + "tree " + Top + "\nserver prop gold 12345\n" +
            "server call notifyReadMessage [5]\nserver call notifyTaskFinish [3]\nwait 1\ntree " + Top + "\n" +
            "click " + Top + "CutInterface/Pattern_Button/P_Button\ntree " + Main + "\n" +
            "click " + Top + "CutInterface/Breed_Button\ntree " + Main + "\n" +
            "click " + Top + "CutInterface/Deal_Button\ntree " + Main + "\n" +
            "click " + Top + "Task_Button\nwait 1\n");
        string[] trees = Regex.Split(output, @"> tree ").Skip(1).ToArray();
        Assert.DoesNotContain("IsDone\n", trees[0]);
        Assert.Contains("Text [Text \"12345\"]", trees[1]);
        Assert.Contains("HeadPortrait [Button]\n    IsDone\n", trees[1]);
        Assert.Contains("Task_Button [Button]\n    isDone\n", trees[1]);
        // Card view → list view, with the list pattern's sprites.
        Assert.Contains("Pattern_Button [Image ui_co_ic]", trees[2]);
        Assert.Contains("Background [Image ui_bg_background1]", trees[2]);
        Assert.Matches(@"DealSystem\n    HorseList\n(.*\n)*?          104\n", trees[2]);
        Assert.Contains("Breed_Button [Image ui_st_anniu, Button", trees[3]);
        Assert.Contains("  BreedSystem\n", trees[3]);
        Assert.DoesNotContain("DealSystem", trees[3]);
        Assert.Contains("Deal_Button [Image ui_st_anniu, Button", trees[4]);
        Assert.DoesNotContain("BreedSystem", trees[4]);
        Assert.Contains("[server] Account.reqGetTaskIdList()", After(output, "click " + Top + "Task_Button"));
    }

    [Fact]
    public void BrowseCardPagesAndTheListLoadsTheNextEight()
    {
        string output = PlayerRun.Run(Market(4, 6) + "tree " + Cards + "CurPage\n" +
            "click " + Cards + "NextPage_Button\n" + Page(5, 7, 6) + "tree " + Cards + "\n" +
            "click " + Cards + "PreviousPage_Button\n" + Page(1, 5, 6) + "tree " + Cards + "CurPage\n" +
            "click " + Top + "CutInterface/Pattern_Button/P_Button\n" +
            "drag " + Main + "DealSystem/HorseList -300\n" + Page(5, 7, 6) + "tree " + Main + "DealSystem/HorseList\n");
        Assert.Contains("CurPage [Text \"1/2\"]", After(output, "tree " + Cards + "CurPage"));
        Assert.Contains("[server] Account.reqGetBusinessHorseInfo(4, 8)", output);
        // Page 2 holds the two last horses (sorted by costume, the highest first) in the top rows.
        string page2 = After(output, "tree " + Cards + "\n");
        Assert.Matches(@"OneLine\n(.*\n)*? +hid \[Text ""AB00006""\]", page2);
        Assert.Matches(@"TowLine\n(.*\n)*? +hid \[Text ""AB00005""\]", page2);
        Assert.DoesNotContain("ThreeLine", page2.Substring(0, page2.IndexOf("\n> ")));
        Assert.Contains("CurPage [Text \"2/2\"]", page2);
        Assert.Contains("[server] Account.reqGetBusinessHorseInfo(0, 4)", After(output, "click " + Cards + "PreviousPage_Button"));
        Assert.Contains("CurPage [Text \"1/2\"]", After(output, "tree " + Cards + "CurPage"));
        // Dragging the list to its bottom asks for the next eight after the four it shows.
        Assert.Contains("[server] Account.reqGetBusinessHorseInfo(4, 12)", output);
        string list = After(output, "tree " + Main + "DealSystem/HorseList");
        Assert.Equal(new[] { "104", "103", "102", "101", "106", "105" },
            Regex.Matches(list, @"\n      (\d+)\n").Select(m => m.Groups[1].Value).ToArray());
        Assert.Contains("GeneImage2 [Image ui_co_gene_3]", list);
    }

    [Fact]
    public void SearchByFiltersPagesTheCardsAndAnIdFindsOneHorse()
    {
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
        string page2 = output.Substring(output.IndexOf("> tree " + Main + "SearchSystem\n"));
        page2 = page2.Substring(0, page2.IndexOf("\n> ", 3));
        Assert.Contains("CurPage [Text \"2/2\"]", page2);
        Assert.Matches(@"OneLine\n(.*\n)*? +hid \[Text ""AB00005""\]", page2);
        Assert.DoesNotContain("ThreeLine", page2);
        Assert.Contains("[server] Account.reqFindTradeHorseInfo(\"AB00003\")", output);
        string found = After(output, "tree " + Main + "SearchSystem");
        Assert.Matches(@"OneLine\n(.*\n)*? +hid \[Text ""AB00003""\]", found);
        Assert.DoesNotContain("TowLine", found);
        Assert.Contains("CurPage [Text \"1/1\"]", found);
    }

    [Fact]
    public void SearchRefusesMalformedIdsAndListsResultsAsRows()
    {
        string script = Market(4, 4) + "click " + Top + "CutInterface/Pattern_Button/P_Button\n";
        foreach (string id in new[] { "ab12", "a123456", "ab1234x" })
            script += "click " + Top + "CutInterface/Search_Button\nwait 1\n" +
                "type " + Search + "Top_Anchors/InputField " + id + "\nclick " + Search + "Top_Anchors/Search_Button\nwait 1\n" + Tip;
        script += "click " + Top + "CutInterface/Search_Button\nwait 1\nclick " + Search + "Bottom_Anchors/Affirm_Button\nwait 1\n" +
            "server call onReqHorseSort [[], 0, 1]\nwait 1\n" + Tip + "tree " + Main + "\n" +
            "click " + Top + "CutInterface/Search_Button\nwait 1\nclick " + Search + "Bottom_Anchors/Affirm_Button\nwait 1\n" +
            "server call onReqHorseSort [[" + Horses(1, 4) + "], 3, 1]\nwait 1\ntree " + Main + "SearchSystem\n";
        string output = PlayerRun.Run(script);
        Assert.Equal(4, Regex.Matches(output, "biaoti \\[Text \"没有找到对应的马匹\"\\]").Count);
        Assert.DoesNotContain("reqFindTradeHorseInfo", output);
        // An empty result returns to the market in the list pattern, which asks for its rows again.
        string back = After(output, "tree " + Main + "\n");
        Assert.DoesNotContain("SearchSystem", back.Substring(0, back.IndexOf("\n> ")));
        Assert.Contains("  DealSystem\n    HorseList\n", back);
        Assert.Contains("[server] Account.reqGetBusinessHorseInfo(0, 8)", output.Substring(output.IndexOf("onReqHorseSort [[], 0, 1]")));
        string rows = After(output, "tree " + Main + "SearchSystem");
        Assert.Equal(new[] { "101", "102", "103" },
            Regex.Matches(rows, @"\n        (\d+)\n").Select(m => m.Groups[1].Value).ToArray());
    }
}
