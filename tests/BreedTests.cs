/*
 * Checks the breeding market, the breeding flow and the foal list. Each test runs a script that
 * logs in, feeds the data chain with fixed horse JSON through server call lines, clicks through
 * the screens and prints window trees. City builds that login prefix with a market of two horses
 * out of a chosen total and an optional foal list. After and Section cut the output at a command
 * echo, so each assertion looks at one printed tree or at the text after one server call. The
 * tests then check the requests sent and the nodes printed.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The breeding market, breeding a horse, and foals, through the real screens.</summary>
public class BreedTests
{
    /// <summary>
    /// Path prefixes for the city's switch bar, the breeding cards and rows, the partner-selection
    /// and confirm windows, and the stable's switch bar.
    /// </summary>
    const string Cut = "/UIWindows/UIHorseCityMain/Root_Anchors/Top_Anchors/CutInterface/";
    const string Cards = "/UIWindows/UIHorseCityMain/BreedSystem/BreedInterface/";
    const string Rows = "/UIWindows/UIHorseCityMain/BreedSystem/BreedHorseList";
    const string Select = "/UIWindows/HorseBreedingSelection/";
    const string Determine = "/UIWindows/HorseBreedingDetermine/";
    const string StableCut = "/UIWindows/UIStable/Root_Anchors/Top_Anchors/CutInterface/";
    const string Tip = "tree /UIWindows/Common/FlyTips/Content\n";

    // Breeding market: a mare and a stallion. Own horses: a free stallion, a free mare, a listed stallion.
    const string Mare = "{\"uuid\":5001,\"hid\":\"AB12345\",\"confid\":101,\"race\":\"阿拉伯马\",\"generation\":2,\"qua\":50,\"vbc\":200,\"grade\":80,\"sex\":1,\"gene\":\"{'11','21'}\"}";
    /// <summary>
    /// Sex 1 is the mare and sex 2 the stallion throughout. vbc becomes the price shown on a card,
    /// and gene lists gene codes as a quoted set.
    /// </summary>
    const string Stallion = "{\"uuid\":5002,\"hid\":\"CD23456\",\"confid\":102,\"race\":\"汗血马\",\"generation\":3,\"qua\":150,\"vbc\":300,\"grade\":90,\"sex\":2,\"gene\":\"{'12'}\"}";
    /// <summary>
    /// Own horses, sent with count 3: 6003 carries state 1, the listed one, which never shows as a
    /// partner.
    /// </summary>
    const string Own = "[{\"uuid\":6001,\"hid\":\"EF34567\",\"confid\":102,\"race\":\"汗血马\",\"generation\":1,\"qua\":250,\"grade\":70,\"gene\":\"{'22'}\",\"sex\":2}," +
        "{\"uuid\":6002,\"hid\":\"GH45678\",\"confid\":101,\"race\":\"阿拉伯马\",\"generation\":1,\"qua\":50,\"grade\":60,\"gene\":\"{'11'}\",\"sex\":1}," +
        "{\"uuid\":6003,\"hid\":\"IJ56789\",\"confid\":102,\"race\":\"汗血马\",\"generation\":4,\"qua\":350,\"grade\":75,\"state\":1,\"gene\":\"\",\"sex\":2}]";
    /// <summary>
    /// Single-horse answers for the own stallion and the own mare, with the same fields as their
    /// entries in Own.
    /// </summary>
    const string OwnStallion = "{\"uuid\":6001,\"hid\":\"EF34567\",\"confid\":102,\"race\":\"汗血马\",\"generation\":1,\"qua\":250,\"grade\":70,\"gene\":\"{'22'}\",\"sex\":2}";
    const string OwnMare = "{\"uuid\":6002,\"hid\":\"GH45678\",\"confid\":101,\"race\":\"阿拉伯马\",\"generation\":1,\"qua\":50,\"grade\":60,\"gene\":\"{'11'}\",\"sex\":1}";

    /// <summary>
    /// procreate_time is the birth time as text and waittime is the number of hours to grow; the
    /// countdown shows what is left of that span.
    /// </summary>
    static string Foal(int uuid, string hid, string time, int hours)
    {
        return "{\"uuid\":" + uuid + ",\"hid\":\"" + hid + "\",\"confid\":101,\"race\":\"阿拉伯马\",\"procreate_time\":\"" + time + "\",\"generation\":2,\"waittime\":" + hours + "}";
    }

    /// <summary>Login, then the data chain with own horses, the breeding market (of total horses) and foals.</summary>
    static string City(int total = 2, string foals = "", int foalCount = 0)
    {
        // The server calls answer the data chain in the order given: own horses, messages, tasks,
        // trade market, breeding market, foals. total is the market size the server reports, while
        // only the mare and the stallion are delivered.
        return PlayerRun.Login("tester", "secret123") + "wait 2\n" +
            "server call onReqBusinessHorseList [" + Own + ", 3]\n" +
            "server call onReqMessageNotifyList [[], 0]\n" +
            "server call onReqGetTaskIdList [{\"values\": []}]\n" +
            "server call onReqGetBusinessHorseInfo [{\"values\": []}, 0]\n" +
            "server call onReqGetProcreateHorseInfo [{\"values\": [" + Mare + "," + Stallion + "]}, " + total + "]\n" +
            "server call onReqGetNewProcreateHorseList [[" + foals + "], " + foalCount + "]\nwait 1\n";
    }

    static string After(string output, string command)
    {
        // LastIndexOf picks the latest run of a command; a command missing from the output gives
        // -1, and Substring then throws.
        return output.Substring(output.LastIndexOf("> " + command));
    }

    /// <summary>What the player printed for the last run of this command, up to the next command.</summary>
    static string Section(string output, string command)
    {
        string after = After(output, command);
        int next = after.IndexOf("\n> ");
        // With no later command, the rest of the output is returned.
        return next < 0 ? after : after.Substring(0, next);
    }

    [Fact]
    public void BreedingMarketShowsCardsAndRowsWithGeneTooltipsAndLoadsMoreOnDrag()
    {
        // City(10) reports ten market horses but delivers two, so both paging and loading more
        // have something left to ask for.
        string output = PlayerRun.Run(City(10) +
            "click " + Cut + "Breed_Button\nwait 1\ntree " + Cards.TrimEnd('/') + "\n" +
            "click " + Cards + "NextPage_Button\n" +
            "click " + Cut + "Pattern_Button/P_Button\nwait 1\n" +
            "hover " + Rows + "/Viewport/Horse_Content/5001/GeneImage2\ntree /UIWindows/Common/ToolTip\n" +
            "drag " + Rows + " 1000\n" +
            "server call onReqGetProcreateHorseInfo [{\"values\": [{\"uuid\":5003,\"hid\":\"QR34567\",\"confid\":102,\"race\":\"汗血马\",\"generation\":1,\"qua\":20,\"vbc\":100,\"sex\":2}]}, 10]\nwait 1\n" +
            "tree " + Rows + "\n");
        string cards = Section(output, "tree " + Cards.TrimEnd('/'));
        // The first card is the mare: her vbc of 200 as the price, and race and generation joined
        // into Race_num.
        Assert.Matches("OneLine\n.*\n *Price \\[Text \"200\"\\]\n.*\n *Race_Image \\[Image ui_co_mu\\]\n *Race_num \\[Text \"阿拉伯马·2代\"\\]", cards);
        Assert.Matches("Type_Image \\[Image ui_co_xiyou\\]\n *HorseType \\[Text \"优秀\"\\]", cards);
        // Ten horses at four a page make three pages, matching the 4-to-8 request for page 2.
        Assert.Contains("CurPage [Text \"1/3\"]", cards);
        // Next page asks for the horses 4 to 8.
        Assert.Contains("[server] Account.reqGetProcreateHorseInfo(4, 8)", output);
        // Hovering over the mare's second gene image, code 21, prints this tooltip.
        Assert.Contains("BiaoTi [Text \"一级疾风\"]\n    NeiRong [Text \"冲刺提升5%\"]", output);
        // Dragging to the bottom loads the next eight after the two shown.
        Assert.Contains("[server] Account.reqGetProcreateHorseInfo(2, 10)", output);
        // The last rows tree runs after the drag answer, so it holds both the first two horses and
        // 5003.
        string rows = Section(output, "tree " + Rows);
        // Gene images follow the order of the codes in the gene string: 11, then 21.
        Assert.Matches("5001\n(.*\n)*? *GeneImage1 \\[Image ui_co_gene_11\\]\n *GeneImage2 \\[Image ui_co_gene_21\\]", rows);
        Assert.Contains("hid [Text \"CD23456\"]", rows);
        Assert.Contains("hid [Text \"QR34567\"]", rows);
    }

    [Fact]
    public void BreedingMarketFollowsPublishWithdrawAndStateNotices()
    {
        // Publish and remove arrive as server pushes while the cards are open;
        // noticeProcreateState for 5001 arrives while the rows view is showing.
        string output = PlayerRun.Run(City() +
            "click " + Cut + "Breed_Button\nwait 1\n" +
            "server call onReqPublishProcreateHorse [6001]\nwait 1\ntree " + Cards + "ThreeLine\n" +
            "server call onReqRemoveProcreateHorse [5002]\nwait 1\ntree " + Cards.TrimEnd('/') + "\n" + Tip +
            "click " + Cut + "Pattern_Button/P_Button\nwait 1\n" +
            "server call noticeProcreateState [5001]\nwait 1\ntree " + Rows + "\n");
        // The own stallion listed for breeding shows up as a third card.
        Assert.Contains("hid [Text \"EF34567\"]", Section(output, "tree " + Cards + "ThreeLine"));
        // Withdrawing the market stallion redraws two cards: the mare and the own stallion.
        string cards = Section(output, "tree " + Cards.TrimEnd('/'));
        // Cards are named OneLine, TowLine and ThreeLine in order; the regex wants the mare first
        // and the own stallion second.
        Assert.Matches("OneLine\n(.*\n)*? *hid \\[Text \"AB12345\"\\]\n(.*\n)*? *TowLine\n(.*\n)*? *hid \\[Text \"EF34567\"\\]", cards);
        Assert.DoesNotContain("ThreeLine", cards);
        Assert.Contains("biaoti [Text \"已下架！\"]", output);
        // A mare that leaves the market loses her row.
        string rows = Section(output, "tree " + Rows);
        Assert.Contains("hid [Text \"EF34567\"]", rows);
        Assert.DoesNotContain("AB12345", rows);
    }

    [Fact]
    public void AWithdrawalOnALaterCardPageCountsThePagesOfTheWholeMarket()
    {
        string page2 = "";
        // Page 2's four horses are copies of the stallion, given uuids 5005 to 5008 and hids
        // CD25005 to CD25008 by Replace on the JSON.
        for (int u = 5005; u <= 5008; u++) page2 += (u > 5005 ? "," : "") + Stallion.Replace("5002", u.ToString()).Replace("CD23456", "CD2" + u);
        // The page count comes from the market total, not from the four horses loaded: ten less
        // one is nine, and at four a page ceil(9/4) = 3, with the view staying on page 2.
        string output = PlayerRun.Run(City(10) +
            "click " + Cut + "Breed_Button\nwait 1\nclick " + Cards + "NextPage_Button\n" +
            "server call onReqGetProcreateHorseInfo [{\"values\": [" + page2 + "]}, 10]\nwait 1\n" +
            "server call onReqRemoveProcreateHorse [5006]\nwait 1\ntree " + Cards + "CurPage\n");
        // Nine horses are left: page 2 of 3.
        Assert.Contains("CurPage [Text \"2/3\"]", After(output, "tree " + Cards + "CurPage"));
    }

    [Fact]
    public void BreedSearchSendsTheFiltersAndFindsAWellFormedId()
    {
        const string S = "/UIWindows/UIBreedSearchInterface/Root_Anchors/SearchPage/";
        // The filter search ticks PuTong quality and ascending price, clicks Plus twice and picks
        // race 101; the answer lists the mare. Then come two id searches: a malformed id, and a
        // well-formed one in lower case.
        string output = PlayerRun.Run(City() +
            "click " + Cut + "Breed_Button\nclick " + Cut + "Search_Button\nwait 1\n" +
            "click " + S + "Centre_Anchors/QualityCheck/PuTong_Toggle\n" +
            "click " + S + "Centre_Anchors/PriceCheck/PriceAscOrder_Toggle\n" +
            "click " + S + "Centre_Anchors/Plus_Button\nclick " + S + "Centre_Anchors/Plus_Button\n" +
            "click " + S + "Bottom_Anchors/ScrollView/Viewport/Content/101\n" +
            "click " + S + "Bottom_Anchors/Affirm_Button\nwait 1\n" +
            "server call onReqHorseSort [[" + Mare + "], 1, 2]\nwait 1\ntree /UIWindows/UIHorseCityMain/SearchSystem\n" +
            "click " + Cut + "Search_Button\n" +
            "type " + S + "Top_Anchors/InputField A123456\nclick " + S + "Top_Anchors/Search_Button\nwait 1\n" + Tip +
            "click " + Cut + "Search_Button\n" +
            "type " + S + "Top_Anchors/InputField cd23456\nclick " + S + "Top_Anchors/Search_Button\nwait 1\n" +
            "server call onReqFindProcreateHorseInfo [" + Stallion + "]\nwait 1\ntree /UIWindows/UIHorseCityMain/SearchSystem\n" +
            "click /UIWindows/UIHorseCityMain/SearchSystem/SearchInterface/OneLine/BuyHorse_Button\nwait 1\n");
        // The race goes out as the name that confid 101 carries in the mare's JSON, and the
        // quality as its label.
        Assert.Contains("[server] Account.reqHorseSort(2, 1, 0, 0, 1, \"阿拉伯马\", \"普通\")", output);
        Assert.Contains("hid [Text \"AB12345\"]", After(output, "server call onReqHorseSort"));
        // Two letters and five digits, or the search is refused without asking the server.
        Assert.Contains("biaoti [Text \"没有找到对应的马匹\"]", output);
        // A123456 is one letter and six digits, so it is refused on the screen.
        Assert.DoesNotContain("reqFindProcreateHorseInfo(\"A123456\")", output);
        // The lower-case cd23456 is sent in upper case.
        Assert.Contains("[server] Account.reqFindProcreateHorseInfo(\"CD23456\")", output);
        string found = After(output, "server call onReqFindProcreateHorseInfo");
        Assert.Contains("hid [Text \"CD23456\"]", found);
        // A breed-mode result opens breeding, which asks for the breeding horse.
        Assert.Contains("[server] Account.reqGetSingleProcreateHorseInfo(5002)", found);
    }

    [Fact]
    public void BreedingWithAMarketHorseShowsTheOddsAndTheFoal()
    {
        // The mare's BuyHorse button asks for her single info, then the partner list opens.
        // Picking 6001 asks for both parents again before the confirm window draws.
        string output = PlayerRun.Run(City() +
            "click " + Cut + "Breed_Button\nclick " + Cards + "OneLine/BuyHorse_Button\nwait 1\n" +
            "server call onReqGetSingleProcreateHorseInfo [" + Mare + "]\nwait 1\ntree " + Select + "bg/HorseList/group\n" +
            "click " + Select + "bg/HorseList/group/6001/6001\nwait 1\n" +
            "server call onReqGetSingleProcreateHorseInfo [" + Mare + "]\n" +
            "server call onReqGetSingleBusinessHorseInfo [" + OwnStallion + "]\nwait 1\ntree " + Determine + "bg\n" +
            "click " + Determine + "bg/goumai\nwait 1\n" +
            "server call onReqProcreateHorse [{\"uuid\":7001,\"hid\":\"KL67890\",\"confid\":101,\"race\":\"阿拉伯马\",\"generation\":3,\"sex\":1}, 1]\nwait 1\n" +
            "tree " + Determine + "tanchuang\n");
        // Partners: own horses of the other sex that are not listed.
        string partners = Section(output, "tree " + Select);
        // 6002 is a mare like the market horse, and 6003 is listed, so neither is offered.
        Assert.Contains("HorseID [Text \"EF34567\"]", partners);
        Assert.DoesNotContain("6002", partners);
        Assert.DoesNotContain("6003", partners);
        string odds = Section(output, "tree " + Determine + "bg");
        // jiage shows the mare's vbc of 200.
        Assert.Contains("jiage\n    number [Text \"200\"]\n  shuishou\n    number [Text \"10\"]\n  daishu\n    number [Text \"3\"]", odds);
        Assert.Contains("tili\n      number [Text \"20~60\"]", odds);
        Assert.Contains("jiqiao\n      number [Text \"5~20\"]", odds);
        // Gene scores: genre 1 gets 1 (gene 11), genre 2 gets 1 + 2 (genes 21, 22): tiers 1 and 2, whose first
        // genes are 11 and 2. The genres neither parent has show no gene.
        Assert.Contains("jiyingGrid\n      11 [Image ui_co_gene_11]\n      2 [Image ui_co_gene_2]\n    jiyingClone", odds);
        // With a market horse the third argument is 1; the stable test with two own horses sends
        // 0.
        Assert.Contains("[server] Account.reqProcreateHorse(6001, 5001, 1)", output);
        Assert.Contains("Text [Text \"繁殖成功！小马KL67890，母亲EF34567(汗血马)\"]", After(output, "tree " + Determine + "tanchuang"));
    }

    [Fact]
    public void ParentsWhoseGeneScoreTheTierTableLacksStillShowTheirModels()
    {
        // The Replace calls give the mare genes 14 and 21 and the stallion genes 13 and 14,
        // pushing one genre's score past the tier table.
        string output = PlayerRun.Run(City() +
            "click " + Cut + "Breed_Button\nclick " + Cards + "OneLine/BuyHorse_Button\nwait 1\n" +
            "server call onReqGetSingleProcreateHorseInfo [" + Mare + "]\nwait 1\n" +
            "click " + Select + "bg/HorseList/group/6001/6001\nwait 1\n" +
            "server call onReqGetSingleProcreateHorseInfo [" + Mare.Replace("'11'", "'14'") + "]\n" +
            "server call onReqGetSingleBusinessHorseInfo [" + OwnStallion.Replace("{'22'}", "{'13','14'}") + "]\nwait 1\ntree " + Determine + "bg\n");
        // Stamina sums 4 + 3 + 4 = 11, past the table; sprint 1 shows its gene.
        string shown = Section(output, "tree " + Determine + "bg");
        Assert.Contains("21 [Image ui_co_gene_21]", shown);
        // The parent models still draw, with the own stallion's hid in HorseMeid.
        Assert.Contains("HorseMeid [Text \"EF34567\"]", shown);
    }

    [Fact]
    public void BreedingFromTheStableWithASearchAndTooLittleGoldOffersATopUp()
    {
        const string O = "/UIWindows/UIOneselfSearchInterface/Root_Anchors/SearchPage/";
        // Breeding starts from the stable: 6002's shortcut opens partner selection, and that
        // window's search is confirmed with Man_Toggle ticked before the list is printed.
        string output = PlayerRun.Run(City() +
            "click /UIWindows/UIHorseCityMain/Bottom_Button/Notice_Button\nwait 1\n" +
            "click " + StableCut + "Pattern_Button/P_Button\nwait 1\n" +
            "click /UIWindows/UIStable/StableSystem/HorseList/Viewport/Horse_Content/6002/Open_Button\n" +
            "click /UIWindows/UIStable/StableSystem/HorseList/Viewport/Horse_Content/6002/Shortcut/Breed_Button\nwait 1\n" +
            "click " + Select + "image/CutInterface/Search_Button\nwait 1\n" +
            "click " + O + "Top_Anchors/Gender_Text/Man_Toggle\nclick " + O + "Bottom_Anchors/Affirm_Button\nwait 1\n" +
            "tree " + Select + "bg/HorseList/group\n" +
            "click " + Select + "bg/HorseList/group/6001/6001\nwait 1\n" +
            "server call onReqGetSingleBusinessHorseInfo [" + OwnMare + "]\n" +
            "server call onReqGetSingleBusinessHorseInfo [" + OwnStallion + "]\nwait 1\ntree " + Determine + "bg\n" +
            "click " + Determine + "bg/goumai\nwait 1\nserver call onServerCode [50, \"\"]\nwait 1\n" +
            "click /UIWindows/HorseBuyNot/bg/chongzhi\nwait 1\ntree /UIWindows\n");
        // The search's list leaves out the chosen mare; the listed stallion is still no partner.
        string partners = Section(output, "tree " + Select);
        Assert.Contains("HorseID [Text \"EF34567\"]", partners);
        Assert.DoesNotContain("IJ56789", partners);
        // Two own horses: the fixed price 10, no tax.
        string odds = Section(output, "tree " + Determine + "bg");
        Assert.Contains("jiage\n    number [Text \"10\"]\n  daishu\n    number [Text \"2\"]", odds);
        Assert.Contains("[server] Account.reqProcreateHorse(6001, 6002, 0)", output);
        // After the server code 50, the HorseBuyNot window opens; its chongzhi button has to close
        // it and open UITopUp.
        string windows = After(output, "tree /UIWindows");
        Assert.Contains("\n  UITopUp\n", windows);
        Assert.DoesNotContain("HorseBuyNot", windows);
    }

    [Fact]
    public void FoalsCountDownAndAGrownFoalMovesToTheStable()
    {
        // 7101 was born an hour ago with 48 hours to wait, so 47:00:00 is left at the start. The
        // run's seconds bring that to 46:59:xx, and 46:5\d:\d\d allows about ten minutes. The test
        // expects 7102's fixed time to be far enough back that its wait is over.
        string foals = Foal(7101, "MN11111", System.DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"), 48) + "," +
            Foal(7102, "MN22222", "2026-01-01 09:00:00", 24);
        // addProcreateHorse for 7102 is the push that moves the grown foal out of the cub list.
        string output = PlayerRun.Run(City(2, foals, 2) +
            "click /UIWindows/UIHorseCityMain/Bottom_Button/Notice_Button\nwait 1\n" +
            "click " + StableCut + "Cub_Button\nwait 1\ntree /UIWindows/UIStable/CubSystem\n" +
            "click " + StableCut + "Pattern_Button/P_Button\nwait 1\ntree /UIWindows/UIStable/CubSystem\n" +
            "server call addProcreateHorse [{\"uuid\":7102,\"hid\":\"MN22222\",\"confid\":101,\"race\":\"阿拉伯马\",\"generation\":2,\"sex\":2}]\nwait 1\n" +
            "tree /UIWindows/UIStable/CubSystem\n" + Tip);
        // 48 hours from an hour ago: about 47 hours left; the grown foal shows no countdown.
        Assert.Matches("TiShi_Text \\[Text \"46:5\\d:\\d\\d\"\\]\n *HorseID \\[Text \"7101\"\\]", output);
        Assert.Matches("TiShi_Text \\[Text \"\"\\]\n *HorseID \\[Text \"7102\"\\]", output);
        // The cut starts at the first switch to rows, so the rows tree is matched and not the
        // earlier card tree.
        string rows = output.Substring(output.IndexOf("> click " + StableCut + "Pattern_Button"));
        Assert.Matches("7101\n *Race_num \\[Text \"阿拉伯马·2代\"\\]\n *BreedTime\n *BreedTime_Text \\[Text \"46:5\\d:\\d\\d\"\\]", rows);
        // The last cub tree comes after the push, so 7102 is gone from it.
        string after = Section(output, "tree /UIWindows/UIStable/CubSystem");
        Assert.Contains("7101", after);
        Assert.DoesNotContain("7102", after);
        Assert.Contains("biaoti [Text \"生育电子马 :MN22222 成功！\"]", output);
    }

    [Fact]
    public void AFoalBornOnAPartialLastPageFillsOnlyItsRowsWithTheQualityOfItsSprite()
    {
        string foals = "";
        // Five foals: 7101 with a fixed time the test treats as long past, and 7102 to 7105 with a
        // later fixed time the test treats as still waiting.
        for (int i = 1; i <= 5; i++) foals += (i > 1 ? "," : "") + Foal(7100 + i, "MN1111" + i, i == 1 ? "2026-01-01 09:00:00" : "2026-12-13 09:00:00", 48);
        // A foalCount of 5 gives two pages, and NextPage shows 7105 alone. The onReqProcreateHorse
        // answer then adds 7201 while page 2 is open.
        string output = PlayerRun.Run(City(2, foals, 5) +
            "click /UIWindows/UIHorseCityMain/Bottom_Button/Notice_Button\nwait 1\n" +
            "click " + StableCut + "Cub_Button\nwait 1\n" +
            "click /UIWindows/UIStable/CubSystem/CubInterface/NextPage_Button\n" +
            "server call onReqProcreateHorse [{\"uuid\":7201,\"hid\":\"OP67890\",\"confid\":101,\"race\":\"阿拉伯马\",\"generation\":3,\"qua\":4,\"sex\":1,\"waittime\":24,\"procreate_time\":\"2026-12-13 10:00:00\"}, 1]\nwait 1\n" +
            "tree /UIWindows/UIStable/CubSystem/CubInterface\n");
        string page = Section(output, "tree /UIWindows/UIStable/CubSystem/CubInterface");
        // No error is printed from the page turn onward, through the new foal's arrival.
        Assert.DoesNotContain("ERROR", output.Substring(output.IndexOf("NextPage_Button")));
        // The row showed the grown foal 7101 on page 1; 7105 still waits and shows its countdown.
        Assert.Matches("TiShi_Text \\[Text \"\\d+:\\d\\d:\\d\\d\"\\]\n *HorseID \\[Text \"7105\"\\]", page);
        // The new foal's qua of 4 picks this type image and label.
        Assert.Contains("Type_Image [Image ui_h01_hanjian]\n      HorseType [Text \"罕见\"]", page);
        // Page 2 holds only 7105 and 7201, so no third card is filled; six foals still make two
        // pages.
        Assert.DoesNotContain("ThreeLine", page);
        Assert.Contains("CurPage [Text \"2/2\"]", page);
    }
}
