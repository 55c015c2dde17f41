using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using OBRANOR.Config;
using Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the README starts it: the server stand-in on free loopback ports, the Player's host
/// loading the first scene. The server list address is the R2CfgPredefine row's setting, pointed here
/// at the free port.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly Host host = new Host();
    private readonly GameServer.Server server;
    private readonly GameServer.Http http;

    public Game()
    {
        int httpPort = FreePort();
        (server, http) = GameServer.Program.Start(0, httpPort, Path.Combine(AppContext.BaseDirectory, "www"));
        R2CfgPredefine row = R2ConfigBase<string, R2CfgPredefine>.dataMap["RAC"];
        row.serverListPath = "http://127.0.0.1:" + httpPort + "/ServerList.json";
        row.ResourceServerPath = "http://127.0.0.1:" + httpPort + "/";
        UnityEngine.PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        host.Start();
        Assert.True(host.WaitFor("LoginWindow"), host.Screen());
    }

    private static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>Closes the announcement, then taps through the login panels with account; true when the tap on Start went through.</summary>
    public bool LogIn(string account)
    {
        return host.WaitFor("LoginWindow/Announcement", 120) && host.Tap("LoginWindow/Announcement/Announcement_Confirm")
            && host.Tap("LoginWindow/SdkLoginPanel/LoginBtn")
            && host.Type("LoginWindow/AccountPanel/Input", account)
            && host.Tap("LoginWindow/AccountPanel/StartBtn");
    }

    public void Dispose()
    {
        host.Quit();
        server.Stop();
        http.Stop();
    }
}
