using System;
using System.Diagnostics;
using System.IO;

/// <summary>Starts the real player as a child process with a command script and returns what it printed.</summary>
public static class PlayerRun
{
    public const string Enter = "/UIWindows/UIAccountEnter/Background/";
    public const string City = "/UIWindows/UIHorseCityMain/Root_Anchors/";

    public static string Root
    {
        get
        {
            for (string d = AppContext.BaseDirectory; d != null; d = Path.GetDirectoryName(d))
                if (Directory.Exists(Path.Combine(d, "Alnotro"))) return d;
            throw new DirectoryNotFoundException("project root");
        }
    }

    /// <summary>Waits through the logo, then logs in from the account screen.</summary>
    public static string Login(string account, string password)
    {
        return "wait 6\n" +
            "type " + Enter + "Account_InputField " + account + "\n" +
            "type " + Enter + "Password_InputField " + password + "\n" +
            "click " + Enter + "Enter_Button\nwait 1\n";
    }

    /// <summary>Login, then the server answers the client's data chain with empty lists.</summary>
    public static string LoginToCity(string account, string password)
    {
        return Login(account, password) +
            "server call onReqBusinessHorseList [[], 0]\n" +
            "server call onReqMessageNotifyList [[], 0]\n" +
            "server call onReqGetTaskIdList [{\"values\": []}]\n" +
            "server call onReqGetBusinessHorseInfo [{\"values\": []}, 0]\n" +
            "server call onReqGetProcreateHorseInfo [{\"values\": []}, 0]\n" +
            "server call onReqGetNewProcreateHorseList [[], 0]\nwait 1\n";
    }

    public static string NewDataDir()
    {
        return Path.Combine(Path.GetTempPath(), "horsegame-test-" + Guid.NewGuid().ToString("N"));
    }

    /// <summary>Runs the player on the script; options are more command-line settings, e.g. --hotfix.</summary>
    static readonly System.Collections.Generic.HashSet<int> given = new System.Collections.Generic.HashSet<int>();

    // A free port no other run of these tests has been given: tests run in parallel, and the
    // system may hand a just-released port out again.
    static int FreePort()
    {
        lock (given)
            while (true)
            {
                var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                probe.Start();
                int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                if (given.Add(port)) return port;
            }
    }

    public static string Run(string script, string data = null, params string[] options)
    {
        data = data ?? NewDataDir();
        Directory.CreateDirectory(data);
        string file = Path.Combine(data, "script.txt");
        File.WriteAllText(file, script);
        var psi = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = Root,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        int port = FreePort();
        foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), "--server", "127.0.0.1:" + port, "--data", data })
            psi.ArgumentList.Add(a);
        foreach (string a in options) psi.ArgumentList.Add(a);
        psi.ArgumentList.Add(file);
        using (Process p = Process.Start(psi))
        {
            var err = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            if (!p.WaitForExit(120000)) p.Kill();
            if (Environment.GetEnvironmentVariable("PLAYER_DUMP") != null) File.WriteAllText(Environment.GetEnvironmentVariable("PLAYER_DUMP"), output);
            return output + err.Result;
        }
    }
}
