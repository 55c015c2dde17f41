using LanveTo;
using UnityEngine;

/// <summary>
/// Login to the game server: connects to the server chosen in ServerListManager, sends
/// C2G_PLAYER_LOGIN with the account in GameData.loginData, and creates the role when the server
/// has none for it. Both replies (G2C_LOGIN_RESP, G2C_CREATE_RESP) carry a short result and an int
/// server time (UTC seconds): result 0 enters the game, 1 (login only) asks for a new role, any
/// other value is an error code shown as the text "err&lt;code&gt;".
/// </summary>
public class SysLogin : Singleton<SysLogin>
{
    private const short ResultOk = 0;
    private const short ResultNoRole = 1;

    public SysLogin()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(ProtoID.G2C_LOGIN_RESP, OnLoginResp);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(ProtoID.G2C_CREATE_RESP, OnCreateResp);
    }

    public void Login()
    {
        ServerGroup.Server server = ServerListManager.Instance.CurServer;
        if (server == null)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("error1002"), R2Color.Red);
            return;
        }
        Singleton<UIManager>.Instance.ShowConnectWindow();
        Network.Instance.Connect(server.ip, server.port, delegate(bool connected)
        {
            Singleton<UIManager>.Instance.HideConnectWindow();
            if (!connected)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("error1002"), R2Color.Red);
                return;
            }
            C2G_PLAYER_LOGIN msg = new C2G_PLAYER_LOGIN();
            msg.account = Singleton<GameData>.Instance.loginData.AccName;
            msg.tm = TimeManager.Instance.GetServerTime_UTC();
            msg.os = Application.platform.ToString();
            msg.cVersion = GameManager.Instance.localVersion;
            msg.serverId = (short)server.id;
            Network.Instance.GetMsgSender().Send(msg);
        });
    }

    public void reqCreatRole(byte career, string name, int sex)
    {
        C2G_CREATE_ROLE msg = new C2G_CREATE_ROLE();
        msg.account = Singleton<GameData>.Instance.loginData.AccName;
        msg.name = name;
        msg.career = career;
        msg.sex = (byte)sex;
        msg.tm = TimeManager.Instance.GetServerTime_UTC();
        msg.os = Application.platform.ToString();
        msg.cVersion = GameManager.Instance.localVersion;
        Network.Instance.GetMsgSender().Send(msg);
    }

    private void OnLoginResp(ByteArray bytes)
    {
        short result = bytes.ReadShort();
        TimeManager.Instance.SetServerTime(bytes.ReadInt());
        if (result == ResultNoRole)
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowRoleCreatPanel);
        else
            Enter(result);
    }

    private void OnCreateResp(ByteArray bytes)
    {
        short result = bytes.ReadShort();
        TimeManager.Instance.SetServerTime(bytes.ReadInt());
        Enter(result);
    }

    /// <summary>
    /// The server then sends the account data; the loading window waits for it and opens the town.
    /// </summary>
    private void Enter(short result)
    {
        if (result != ResultOk)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("err" + result), R2Color.Red);
            return;
        }
        Singleton<UIManager>.Instance.openWindow<LoadingWindow>(delegate(LoadingWindow win)
        {
            win.PreLoadRes();
        });
    }
}
