using System;
using System.IO;
using System.Linq;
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
    /// <summary>Frames take at least 10 ms of real time, so that a loaded machine still gets the server's replies within a wait.</summary>
    public readonly Host host = new Host { FrameMs = 10 };
    private readonly GameServer.Server server;

    /// <summary>The server's world, for a test that must give a role what the game has no way to hand out yet.</summary>
    public GameServer.World World { get { return server.world; } }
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

    /// <summary>Logs in with a new account and creates its role, a warrior (the panel's first career is random) named as the account
    /// (a random name may be taken already); true when the main town shows.</summary>
    public bool EnterTown(string account)
    {
        return LogIn(account) && host.WaitFor("LoginWindow/CreatRolePanel/CreateBtn")
            && host.Tap("LoginWindow/CreatRolePanel/Roles/Warrior/Click") && host.Type("LoginWindow/CreatRolePanel/NameInput", account)
            && host.Tap("LoginWindow/CreatRolePanel/CreateBtn") && host.WaitFor("MainTownWindow/Head/Name");
    }

    /// <summary>Quits the client and starts it again against the same server, as a player reopening the game.</summary>
    public void Restart()
    {
        host.Quit();
        host.Start();
        Assert.True(host.WaitFor("LoginWindow"), host.Screen());
    }

    /// <summary>Logs account in from another device: a bare connection that sends the login request.</summary>
    public TcpClient LogInElsewhere(string account)
    {
        TcpClient other = new TcpClient("127.0.0.1", server.Port);
        Send(other, new LanveTo.C2G_PLAYER_LOGIN { account = account });
        return other;
    }

    /// <summary>Sends one request over a bare connection, framed as the client's Network does.</summary>
    public static void Send(TcpClient other, LanveTo.IMsgWriter msg)
    {
        var body = new LanveTo.ByteArray();
        msg.Write(body);
        var frame = new LanveTo.ByteArray();
        frame.WriteInt(body.Length + 2);
        frame.WriteShort(msg.GetProtoID());
        frame.WriteBytes(body.ToArray(), 0, body.Length);
        other.GetStream().Write(frame.ToArray(), 0, frame.Length);
    }

    /// <summary>Sends msg over a bare connection and reads until the answer with id comes.</summary>
    public static void Request(TcpClient other, LanveTo.IMsgWriter msg, short id)
    {
        NetworkStream stream = other.GetStream();
        stream.ReadTimeout = 10000;
        Send(other, msg);
        byte[] head = new byte[6];
        do
        {
            stream.ReadExactly(head, 0, 6);
            stream.ReadExactly(new byte[new LanveTo.ByteArray(head).ReadInt() - 2]);
        } while (new LanveTo.ByteArray(head[4..]).ReadShort() != id);
    }

    /// <summary>Runs frames until the label at path reads text (a reply may still be on its way); true if it does.</summary>
    public bool WaitForText(string path, string text, int maxFrames = 300)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (host.Find(path) != null && Label(path) == text)
                return true;
            host.Frames(1);
        }
        return false;
    }

    /// <summary>From the town, buys the world shop's good itemId times over, each once the one before is in the bag, and goes back.</summary>
    public void Buy(short itemId, int times)
    {
        const string wrap = "EXShopWindow/Animation/Offset/Panel/NormalScrollView/Wrap";
        string name = LanguageRead.TextById(R2ConfigBase<int, R2CfgItem>.dataMap[itemId].lanNameID);
        Func<EXShopItem> good = () => host.Find(wrap)?.GetComponentsInChildren<EXShopItem>()
            .SingleOrDefault(g => g.transform.Find("ItemTitle/Text").GetComponent<UILabel>().text == name);
        Assert.True(host.Tap("MainTownWindow/Buildings/Shop"));
        for (int f = 0; f < 300 && good() == null; f++)
            host.Frames(1);
        Assert.True(good() != null, host.Screen());
        UnityEngine.GameObject buy = good().transform.Find("BUY_Button").gameObject;
        int had = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(itemId);
        for (int i = 1; i <= times; i++)
        {
            Assert.True(UICamera.Tap(buy));
            for (int f = 0; f < 300 && Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(itemId) < had + i; f++)
                host.Frames(1);
            Assert.Equal(had + i, Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(itemId));
        }
        Assert.True(host.Tap("EXShopWindow/Animation/Offset/Panel/BACK_Button"));
        host.Frames(2);
    }

    public string Label(string path)
    {
        return host.Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>The server goes down: it stops listening and drops every connection.</summary>
    public void StopServer()
    {
        server.Stop();
    }

    public void Dispose()
    {
        host.Quit();
        server.Stop();
        http.Stop();
    }
}
