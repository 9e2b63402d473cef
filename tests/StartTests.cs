using System.Text.RegularExpressions;
using Xunit;

public class StartTests
{
    [Fact]
    public void LogoFadesItsImagesAndLoadsTheStartScene()
    {
        string output = PlayerRun.Run("tree\nwait 4\ntree\nwait 1\n");
        string[] steps = Regex.Split(output, "> wait");
        Assert.Contains("logo [alpha 1]", steps[0]);
        Assert.Contains("baohu [alpha 1]", steps[0]);
        // At 5.5 s baohu has faded out, yongqi (from 2 s on) and the logo (from 5 s on) are fading.
        Assert.Contains("baohu [alpha 0]", steps[1]);
        Assert.Matches(@"yongqi \[alpha 0\.\d+\]", steps[1]);
        Assert.Matches(@"logo \[alpha 0\.\d+\]", steps[1]);
        Assert.DoesNotContain("Loading scene Start", steps[1]);
        // Once the logo has faded out, UILoading loads the Start scene.
        Assert.Contains("Loading scene Start", steps[2]);
    }
}

public class GameStartTests
{
    [Fact]
    public void StartSceneOpensTheAccountScreen()
    {
        string output = PlayerRun.Run("wait 6\ntree /UIWindows/UIAccountEnter\n");
        Assert.Contains("Account_InputField [InputField \"\"]", output);
        Assert.Contains("Password_InputField [InputField \"\"]", output);
        Assert.Contains("Enter_Button [Button]", output);
        Assert.Contains("CreateAccount_Button [Button]", output);
        Assert.Contains("ForgetPassword_Button [Button]", output);
    }

    [Fact]
    public void TwoEscapePressesWithinTwoSecondsQuit()
    {
        // A press more than two seconds after the first counts as a first press again.
        string output = PlayerRun.Run("wait 6\nkey Escape\nwait 3\nkey Escape\nkey Escape\ntree\n");
        Assert.Equal(2, Regex.Matches(output, "再按一次退出游戏").Count);
        Assert.Contains("退出游戏", output.Substring(output.IndexOf("Application.Quit")));
        Assert.DoesNotContain("> tree", output);
    }
}
