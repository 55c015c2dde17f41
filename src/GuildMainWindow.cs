/*
 * Shows the player's guild from GuildData and keeps it current through three events: info updates
 * redraw the labels, member list updates refill the member grid, and leaving closes the window.
 * OnAwake draws the cached data first and then asks the server for fresh info and members, so the
 * screen is filled before any reply arrives. Buttons either send a request (sign-in, leave) or
 * open a dialog over this window. doDestroy must unregister the same three handlers that OnAwake
 * registered.
 */
using Assets.Scripts.Common;
using Guilds;
using UnityEngine;

/// <summary>
/// The player's guild: what GuildData holds (name, level, members, funds, notice, flag), the
/// member list, sign-in and leaving, and the doors to donating, records, buildings and skills and
/// the guild shop.
/// </summary>
public class GuildMainWindow : WindowBase
{
    public UILabel nameLabel;
    public UILabel lvLabel;
    public UILabel memberLabel;
    public UILabel fundLabel;
    public UILabel noticeLabel;
    public UISprite flagSprite;
    public UIButton signInBtn;
    public Transform memberListRoot;

    private GuildMemberListGrid m_cMembers;

    public override void OnAwake()
    {
        base.OnAwake();
        m_cMembers = new GuildMemberListGrid();
        m_cMembers.OnInit(memberListRoot);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GuildInfoUpdate, OnGuildInfo);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GuildMemberListUpdate, OnMemberList);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GuildLeave, OnGuildLeave);
        // Drawn before the requests so cached values show at once. The replies redraw through
        // OnGuildInfo.
        ShowInfo();
        Singleton<GuildLogic>.Instance.SendGuildInfo();
        Singleton<GuildLogic>.Instance.SendMemberList();
    }

    private void ShowInfo()
    {
        GuildData data = GuildData.Data;
        nameLabel.text = data.gName;
        lvLabel.text = LanguageRead.TextById("Basic_302") + data.glv;
        memberLabel.text = data.memberCnt + "/" + data.memberLimit;
        fundLabel.text = data.fund.ToString();
        noticeLabel.text = data.bulletin;
        flagSprite.spriteName = GuildUtils.GetFlagSpriteName((GUILD_FLAG)data.flag);
        // The sign-in button is disabled while GuildData marks the player as signed in. It turns
        // back on only when a later info update clears isSignIn.
        signInBtn.isEnabled = !data.isSignIn;
    }

    private void OnGuildInfo(params object[] par)
    {
        ShowInfo();
    }

    private void OnMemberList(params object[] par)
    {
        m_cMembers.SetupData();
    }

    private void OnGuildLeave(params object[] par)
    {
        // Tapping LeaveBtn only sends the request. The window closes when the GuildLeave event
        // arrives, so it stays open if no such event comes.
        Singleton<UIManager>.Instance.removeWindow(this);
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "SignInBtn":
                Singleton<GuildLogic>.Instance.SendGuildSignIn();
                break;
            case "DonateBtn":
                Singleton<UIManager>.Instance.openDialogWindow<GuildDonateWindow>();
                break;
            case "RecordBtn":
                Singleton<UIManager>.Instance.openDialogWindow<GuildRecordWindow>();
                break;
            case "FuncBtn":
                Singleton<UIManager>.Instance.openDialogWindow<GuildFuncInfoWindow>();
                break;
            case "ShopBtn":
                // The shared shop dialog is put in its guild mode through the init callback.
                Singleton<UIManager>.Instance.openDialogWindow<ShopWindow>(s => s.Init(ShopType.Guild));
                break;
            case "LeaveBtn":
                Singleton<GuildLogic>.Instance.SendLeaveGuild();
                break;
            case "CloseBtn":
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
        }
    }

    public override void doDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GuildInfoUpdate, OnGuildInfo);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GuildMemberListUpdate, OnMemberList);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GuildLeave, OnGuildLeave);
        base.doDestroy();
    }
}
