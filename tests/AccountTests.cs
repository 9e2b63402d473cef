/*
 * Drives the player through its account screens with text scripts and checks what it prints:
 * server log lines, tip texts and window trees. Register builds one pass through the register
 * screen that the tests reuse in both the create and the forgotten-password modes, sometimes
 * rewritten with Replace. PlayerRun runs each script; a data folder passed to two runs keeps the
 * device's saved values from the first run for the second. Assertions cut the output at the ">
 * command" echo lines so that each check looks at one step.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class AccountTests
{
    /// <summary>
    /// Common prefix of every register-screen control path; the same screen serves registration and
    /// password reset, chosen by the opener button.
    /// </summary>
    const string Reg = "/UIWindows/UIRegisterAcconut/Background/";
    /// <summary>
    /// Printing the fly-tip content after a step is how the tests read the tip that step showed.
    /// </summary>
    const string Tip = "tree /UIWindows/Common/FlyTips/Content\n";

    /// <summary>
    /// One pass through the register screen. The code button is clicked twice a second apart, so
    /// the second click meets the 60-second refusal. The code 1234 goes in, then the password
    /// twice. The terms toggle sits under tiaokuan/ when termsPanel is true. The final wait 2 lets
    /// the server answer before the tip is printed.
    /// </summary>
    static string Register(string opener, string account, bool termsPanel, string password = "secret123")
    {
        return "click " + PlayerRun.Enter + opener + "\n" +
            "type " + Reg + "Account_InputField " + account + "\n" +
            "click " + Reg + "GetAuth_Button\nwait 1\n" + Tip +
            "click " + Reg + "GetAuth_Button\nwait 1\n" + Tip +
            "type " + Reg + "AuthCode_InputField 1234\n" +
            "type " + Reg + "Password_InputField " + password + "\n" +
            "type " + Reg + "AgainPassword_InputField " + password + "\n" +
            "click " + Reg + (termsPanel ? "tiaokuan/" : "") + "TermsService_Toggle\n" +
            "click " + Reg + "Register_Button\nwait 2\n" + Tip;
    }

    [Fact]
    public void RegisterWithACodeThenATakenAccountShowsTheServerError()
    {
        string data = PlayerRun.NewDataDir();
        // The same account is registered twice in one run: the first pass creates newbie and the
        // second meets the existing account. The tree between them shows the account screen after
        // the first success.
        string output = PlayerRun.Run("wait 6\n" + Register("CreateAccount_Button", "newbie", false) +
            "tree /UIWindows/UIAccountEnter\n" + Register("CreateAccount_Button", "newbie", false), data);
        Assert.Contains("[server] createAccount newbie action 1: 201", output);
        Assert.Contains("biaoti [Text \"验证码已发送\"]", output);
        // A second request within 60 s is refused by the screen.
        Assert.Contains("biaoti [Text \"60秒内无法重复获取！\"]", output);
        // Four code clicks reach the server only twice, so each refused second click sends
        // nothing.
        Assert.Equal(2, Regex.Matches(output, "action 1: 201").Count);
        Assert.Contains("[server] createAccount newbie action 2: 0", output);
        Assert.Contains("biaoti [Text \"注册成功\"]", output);
        // The account screen is back with the new credentials.
        Assert.Contains("Account_InputField [InputField \"newbie\"]", output);
        // The second registration's action 2 answers 7 instead of 0, and the tip changes with it.
        Assert.Contains("[server] createAccount newbie action 2: 7", output);
        Assert.Contains("biaoti [Text \"账号已存在\"]", output);
        // The next start pre-fills the remembered account, not the password.
        string next = PlayerRun.Run("wait 6\ntree /UIWindows/UIAccountEnter\n", data);
        Assert.Contains("Account_InputField [InputField \"newbie\"]", next);
        Assert.Contains("Password_InputField [InputField \"\"]", next);
    }

    [Fact]
    public void ForgotPasswordResetsIt()
    {
        // The terms toggle is hidden in this mode; the one in the terms panel is ticked instead.
        // A first confirm without a code shows the tip and sends nothing.
        string output = PlayerRun.Run("wait 6\n" + Register("CreateAccount_Button", "tester", false, "oldpass1") +
            Register("ForgetPassword_Button", "tester", true).Replace("wait 1\n", "wait 1\ntree " + Reg + "Register_Button\n")
                .Replace("type " + Reg + "AuthCode_InputField 1234\n", "").Replace("click " + Reg + "Register_Button\n",
                "click " + Reg + "Register_Button\n" + Tip + "type " + Reg + "AuthCode_InputField 1234\nclick " + Reg + "Register_Button\n") +
            PlayerRun.Login("tester", "secret123").Substring(7));
        Assert.Contains("Register_Button [Button]\n  Text [Text \"确       定\"]", output);
        Assert.Contains("biaoti [Text \"请输入验证码\"]", output);
        Assert.DoesNotContain("Exception", output);
        // Action 3 is the reset request; the later login with the default secret123 shows that the
        // new password replaced oldpass1.
        Assert.Contains("[server] createAccount tester action 3: 303", output);
        Assert.Contains("[server] login tester ok", output);
    }

    [Fact]
    public void LoginRunsTheDataChainAndOpensTheCity()
    {
        string data = PlayerRun.NewDataDir();
        string output = PlayerRun.Run(PlayerRun.LoginToCity("tester", "secret123") + Tip +
            "tree /UIWindows\n", data);
        // The account is remembered on the device, the password is not.
        string prefs = System.IO.File.ReadAllText(System.IO.Path.Combine(data, "PlayerPrefs.txt"));
        Assert.Contains("tester", prefs);
        Assert.DoesNotContain("secret123", prefs);
        Assert.Contains("[server] Account.reqGetNewProcreateHorseList()", output);
        Assert.Contains("biaoti [Text \"登入成功\"]", output);
        // Only the last tree shows the city; earlier output still holds the account screen.
        string city = output.Substring(output.LastIndexOf("> tree /UIWindows\n"));
        Assert.Contains("UIHorseCityMain", city);
        Assert.Contains("UINoticeBoard", city);
        Assert.Contains("ActivityManage", city);
        Assert.DoesNotContain("UIAccountEnter", city);
        // The tree indents two spaces per level, so a depth-1 line straight after Loading means
        // nothing under it is listed.
        Assert.Matches(@"    Loading\n  UIHorseCityMain", city);   // the loading overlay is closed
    }

    [Fact]
    public void LoginRefusesShortPasswordsAndWrongPasswords()
    {
        // 12345 has five characters, one short of what the login screen accepts.
        string output = PlayerRun.Run(PlayerRun.Login("tester", "12345") + Tip +
            PlayerRun.Login("tester", "secret123"));
        Assert.Contains("biaoti [Text \"账号或者密码错误，密码长度必须大于5!\"]", output);
        // IndexOf starts at 10 to pass the first "> wait 6" near the head of the output, so the
        // cut ends where the second login begins and covers only the refused try.
        Assert.DoesNotContain("[server] login tester ok", output.Substring(0, output.IndexOf("> wait 6", 10)));
        // A fresh run logs in, logs out through the head portrait, the editor and the zhuxiao
        // button, then types a wrong password on the account screen.
        string wrong = PlayerRun.Run(PlayerRun.LoginToCity("tester", "secret123") +
            "click /UIWindows/UIHorseCityMain/Root_Anchors/Top_Anchors/HeadPortrait\n" +
            "click /UIWindows/UINoticeInterface/Root_Anchors/Editor_Button\n" +
            "click /UIWindows/UIHeadPortrait/Anchors_Button/Background/zhuxiao\nwait 1\n" +
            "type " + PlayerRun.Enter + "Password_InputField wrongpass\n" +
            "click " + PlayerRun.Enter + "Enter_Button\nwait 1\n" + Tip);
        Assert.Contains("biaoti [Text \"(登陆失败),用户名或者密码不正确\"]", wrong);
    }

    [Fact]
    public void DropAndKickReconnectAndTheCityKeepsWorking()
    {
        string output = PlayerRun.Run(PlayerRun.LoginToCity("tester", "secret123") +
            "server drop\nwait 4\ntree /UIWindows/Common\n" +
            "server kick\nwait 4\ntree /UIWindows/Common\n" +
            "click /UIWindows/UIHorseCityMain/Root_Anchors/Top_Anchors/Task_Button\n");
        Assert.Contains("[server] relogin tester ok", output);
        Assert.Contains("biaoti [Text \"重连成功!\"]", output);
        // The pattern does not match relogin lines, so a count of two means the first login plus
        // one full login during the reconnects.
        Assert.Equal(2, Regex.Matches(output, @"\[server\] login tester ok").Count);
        // After each reconnect the loading overlay has no open part.
        foreach (string common in Regex.Split(output, @"> tree /UIWindows/Common\n").Skip(1))
            Assert.DoesNotContain("  Loading\n    ", common.Substring(0, common.IndexOf("\n> ")));
        // Only output after the last Task_Button click is searched, so the request must come from
        // the city after both reconnects.
        Assert.Contains("[server] Account.reqGetTaskIdList()", output.Substring(output.LastIndexOf("Task_Button")));
    }

    [Fact]
    public void LogoutReturnsToTheAccountScreenAndLoginWorksAgain()
    {
        string output = PlayerRun.Run(PlayerRun.LoginToCity("tester", "secret123") +
            "click /UIWindows/UIHorseCityMain/Root_Anchors/Top_Anchors/HeadPortrait\n" +
            "click /UIWindows/UINoticeInterface/Root_Anchors/Editor_Button\n" +
            "click /UIWindows/UIHeadPortrait/Anchors_Button/Background/zhuxiao\nwait 1\ntree /UIWindows\n" +
            "click " + PlayerRun.Enter + "Enter_Button\nwait 1\n");
        // From the tree after logout onward; the Enter_Button click in this section logs in again.
        string after = output.Substring(output.LastIndexOf("> tree /UIWindows\n"));
        Assert.Contains("UIAccountEnter", after);
        Assert.DoesNotContain("UIHorseCityMain", after);
        Assert.Contains("biaoti [Text \"注销成功\"]", after);
        // Two logins: the first one, and the one made from the account screen after logout.
        Assert.Equal(2, Regex.Matches(output, @"\[server\] login tester ok").Count);
        Assert.Contains("[server] Account.reqGetBusinessHorseList()", after);
    }
}
