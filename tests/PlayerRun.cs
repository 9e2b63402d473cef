using System;
using System.Diagnostics;
using System.IO;

/// <summary>Starts the real player as a child process with a command script and returns what it printed.</summary>
public static class PlayerRun
{
    public static string Root
    {
        get
        {
            for (string d = AppContext.BaseDirectory; d != null; d = Path.GetDirectoryName(d))
                if (Directory.Exists(Path.Combine(d, "001_Alnotro"))) return d;
            throw new DirectoryNotFoundException("project root");
        }
    }

    /// <summary>Waits through the logo, then logs in from the account screen.</summary>
    public static string Login(string account, string password)
    {
        return "wait 6\n" +
            "type /UIWindows/UIAccountEnter/Background/Account_InputField " + account + "\n" +
            "type /UIWindows/UIAccountEnter/Background/Password_InputField " + password + "\n" +
            "click /UIWindows/UIAccountEnter/Background/Enter_Button\nwait 1\n";
    }

    public static string Run(string script, string args = "")
    {
        string dir = Path.Combine(Path.GetTempPath(), "horsegame-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, "script.txt");
        File.WriteAllText(file, script);
        var psi = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = Root,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        psi.ArgumentList.Add("--server");
        psi.ArgumentList.Add("127.0.0.1:" + port);
        psi.ArgumentList.Add("--data");
        psi.ArgumentList.Add(Path.Combine(dir, "data"));
        foreach (string a in args.Split(' ', StringSplitOptions.RemoveEmptyEntries)) psi.ArgumentList.Add(a);
        psi.ArgumentList.Add(file);
        using (Process p = Process.Start(psi))
        {
            var err = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            if (!p.WaitForExit(120000)) p.Kill();
            return output + err.Result;
        }
    }
}
