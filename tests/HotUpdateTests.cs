/*
 * Runs the player in hot-update mode, with --files pointing it at a resource folder given as a
 * file URL. It checks the loading progress panel, the failure dialog, and how a missing bundle or
 * table shows up. ServerWithout copies the project's StreamingAssets into a fresh folder and
 * deletes one file, optionally also dropping its row from ResInfos.csv, so each failure test gets
 * its own damaged server.
 */
using System.IO;
using System.Linq;
using Xunit;

public class HotUpdateTests
{
    // The resource server: the project's StreamingAssets folder (resource table, bundles, Configure tables).
    static readonly string Files = "file://" + Path.Combine(PlayerRun.Root, "Alnotro", "StreamingAssets") + "/";
    const string Card = "/UIWindows/UIHorseCityMain/DealSystem/DealInterface/OneLine/";

    /// <summary>
    /// more is appended inside the braces, so it has to start with a comma.
    /// </summary>
    static string Horse(string more = "")
    {
        return "{\"uuid\": 101, \"hid\": \"AB00001\", \"confid\": 1001001, \"race\": \"阿拉伯马\", \"generation\": 1, \"qua\": 50, " +
            "\"vbc\": 100, \"grade\": 1, \"sex\": 1, \"gene\": \"{'1','3'}\", \"costume\": \"2,1,1,1,1,1,1\"" + more + "}";
    }

    [Fact]
    public void HotFixLoadsTheResourcesWithProgressThenLoginAndTheMarketWork()
    {
        string market = "server call onReqGetBusinessHorseInfo [{\"values\": [" + Horse() + "]}, 1]\n";
        // The first tree lands while the loaders run, and after wait 3 the full tree has to show
        // the account screen. LoginToCity's wait 6 is dropped because nine seconds have already
        // passed, and the empty trade-market answer is replaced by one horse. The null takes the
        // place of a data folder.
        string output = PlayerRun.Run("wait 6\ntree /res_init\nwait 3\ntree\n" +
            PlayerRun.LoginToCity("tester", "secret123").Replace("wait 6\n", "")
                .Replace("server call onReqGetBusinessHorseInfo [{\"values\": []}, 0]\n", market) +
            "tree " + Card + "\nclick " + Card + "BuyHorse_Button\nwait 1\n" +
            "server call onReqGetSingleTradeHorseInfo [" + Horse(", \"ptime\": \"2026-01-01 00:00:00\", \"backtime\": 86400") + "]\nwait 1\n" +
            "tree /UIWindows/HorseBuy\nclick /UIWindows/HorseBuy/bg/Button\nwait 1\n", null, "--hotfix", "--files", Files);
        // While the loaders run, the progress panel shows the step and its percentage.
        Assert.Matches(@"> tree /res_init\nres_init\n  panel\n    text_info \[Text ""加载\w+""\]\n    text_pct \[Text ""\d+%""\]", output);
        Assert.Contains("prefabs name =UIWindows", output);
        Assert.Contains("热更; 加载UIWindows", output);
        // Only the text up to the next command is checked for res_init.
        string start = output.Substring(output.IndexOf("> tree\n"));
        Assert.DoesNotContain("res_init", start.Substring(0, start.IndexOf("\n> ")));
        Assert.Contains("Enter_Button [Button]", start);
        // Login, then the market card with sprites from the atlas bundles, the buy window from its bundle.
        Assert.Contains("[server] Account.reqGetBusinessHorseInfo(0, 4)", output);
        string card = output.Substring(output.IndexOf("> tree " + Card));
        Assert.Contains("Race_Image [Image ui_co_mu]", card);
        Assert.Contains("hid [Text \"AB00001\"]", card);
        Assert.Contains("Type_Image [Image ui_co_putong]", card);
        Assert.Contains("[server] Account.reqGetSingleTradeHorseInfo(101)", output);
        Assert.Contains("vbc [Text \"100\"]", output.Substring(output.IndexOf("> tree /UIWindows/HorseBuy")));
        Assert.Contains("[server] Account.reqBuyBusinessHorse(101)", output);
    }

    // A copy of the resource server without one bundle; with row, without its line in the resource table too.
    static string ServerWithout(string bundle, bool row)
    {
        string src = Path.Combine(PlayerRun.Root, "Alnotro", "StreamingAssets"), dir = PlayerRun.NewDataDir();
        foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
        {
            // Each copy keeps its path relative to StreamingAssets.
            string to = Path.Combine(dir, Path.GetRelativePath(src, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        // bundle is a path relative to the folder, such as res/ui/UIWindows.unity3d.
        File.Delete(Path.Combine(dir, bundle));
        string table = Path.Combine(dir, "ResInfos.csv");
        // Rows match on ,bundle, so only lines naming that exact path between commas are dropped;
        // with row false, the table still lists the deleted file.
        if (row) File.WriteAllLines(table, File.ReadAllLines(table).Where(l => !l.Contains("," + bundle + ",")));
        return "file://" + dir + "/";
    }

    [Fact]
    public void WithoutTheResourceServerOrItsUiRootTheDialogSaysSoAndItsButtonQuits()
    {
        // Two failures share one check: a folder that does not exist, and a server whose table
        // still lists the deleted UI root bundle.
        foreach (string files in new[] { "file://" + Path.Combine(PlayerRun.Root, "no-such-server") + "/", ServerWithout("res/ui/UIWindows.unity3d", false) })
        {
            string output = PlayerRun.Run("wait 8\ntree\nclick /res_init_dialog/panel/btn_ok\ntree\n", null, "--hotfix", "--files", files);
            Assert.Contains("res_init_dialog\n  panel\n    text_info [Text \"资源下载失败，请检查网络\"]\n    btn_ok [Button, Text \"退出\"]", output);
            Assert.DoesNotContain("UIWindows", output.Substring(output.IndexOf("> tree")));
            Assert.Contains("Application.Quit", output);
            // Only one tree echo appears: the click on btn_ok quits, so the second tree never
            // runs.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "> tree"));
        }
    }

    [Fact]
    public void AWindowMissingFromTheResourceServerDoesNotOpen()
    {
        // Both the account window's bundle and its row are gone, so opening that window logs that
        // it is null.
        string output = PlayerRun.Run("wait 8\ntree /UIWindows\n", null, "--hotfix", "--files", ServerWithout("res/ui/UIAccountEnter.unity3d", true));
        Assert.Contains("UI/Enter/UIAccountEnter Windows is null", output);
        string tree = output.Substring(output.IndexOf("> tree /UIWindows"));
        // The UI root still loads with its Camera and Common children; the account window just
        // never opens.
        Assert.StartsWith("> tree /UIWindows\nUIWindows\n  Camera\n  Common\n", tree);
        Assert.DoesNotContain("UIAccountEnter", tree);
    }

    [Fact]
    public void ATableMissingFromTheResourceServerIsReported()
    {
        // wait 9 replaces the login script's wait 6, giving the hot-update loads more time; the
        // table's row stays, so its download is tried and fails.
        string output = PlayerRun.Run(PlayerRun.Login("tester", "secret123").Replace("wait 6", "wait 9"), null,
            "--hotfix", "--files", ServerWithout("Configure/D_random_horses.py.datas.json", false));
        // The error names the file URL of the missing table.
        Assert.Matches(@"ERROR: error : file://\S+/Configure/D_random_horses\.py\.datas\.json", output);
    }
}
