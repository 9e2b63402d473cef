/*
 * Logs in through the scripted player, pushes a gold property and a remote call from the server
 * side, and checks that the printed output reflects both.
 */
using Xunit;

public class KbeLinkTests
{
    [Fact]
    public void PropertyUpdatesAndRemoteCallsReachTheAccount()
    {
        string output = PlayerRun.Run(PlayerRun.Login("tester", "secret123") +
            "server prop gold 123.5\nserver call onServerCode [3, \"\"]\n");
        Assert.Contains("初始化马匹数据", output);   // Account.__init__
        Assert.Contains("onGoldChanged 123.5", output);
        Assert.Contains("Account:onServerCode 3", output);
    }
}
