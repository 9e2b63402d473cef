using Xunit;

public class KbeLinkTests
{
    [Fact]
    public void LoginFromTheAccountScreenCreatesTheAccount()
    {
        string output = PlayerRun.Run(PlayerRun.Login("tester", "secret123"));
        Assert.Contains("[server] login tester ok", output);
        Assert.Contains("初始化马匹数据", output);   // Account.__init__
        Assert.Contains("[server] Account.reqGetBusinessHorseList()", output);
    }

    [Fact]
    public void PropertyUpdatesAndRemoteCallsReachTheAccountAfterAReconnect()
    {
        string output = PlayerRun.Run(PlayerRun.Login("tester", "secret123") +
            "server drop\nwait 3\nserver prop gold 123.5\nserver call onServerCode [3, \"\"]\n");
        Assert.Contains("[server] relogin tester ok", output);
        Assert.Contains("onGoldChanged 123.5", output);
        Assert.Contains("Account:onServerCode 3", output);
    }
}
