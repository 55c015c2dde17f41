/*
 * Mine tab of the other-player window: it reads the player id from the open FriendEquipWindow,
 * requests that player's mine, shows its type and yield, and offers a rob button. Events are
 * registered in Awake and removed in OnDestroy, so replies reach it for its whole lifetime, not
 * only while it is enabled. The name and level start as copies of FriendEquipWindow's labels and
 * are overwritten when a role info reply arrives.
 */
using UnityEngine;
using LanveTo;
using OBRANOR;

public class FriendMine : MonoBehaviour
{
    public UILabel coinCountLabel;
    public UILabel DiamondCountLabel;
    public SpriteSwitch mineTypess;
    public UILabel NameLabel;
    public UILabel LvLabel;
    public UIButton RobBtn;

    public GameObject None;
    public GameObject Mine;

    private int pid;

    private void Awake()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateFriendInfo, UpdateInfoUIHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.OnGetPlayerMineInfo, OnGetPlayerMineInfo);
    }

    void Start () {
        // This assumes FriendEquipWindow is open and SetPlayerUID has already set its id.
        pid = Singleton<UIManager>.Instance.getWindow<FriendEquipWindow>().m_iFriendID;
        Singleton<MineWarfareLogic>.Instance.ReqPlayerMine(pid);
        EventDelegate.Add(RobBtn.onClick, OnRobBtnClick);

        NameLabel.text = Singleton<UIManager>.Instance.getWindow<FriendEquipWindow>().m_OPlayerName.text;
        LvLabel.text = Singleton<UIManager>.Instance.getWindow<FriendEquipWindow>().m_OPlayerLV.text;
    }

    /// <summary>
    /// 收到英雄信息回调函数，刷新UI
    /// </summary>
    /// <param name="par"></param>
    private void UpdateInfoUIHandel(params object[] par)
    {
        var m = (W2C_ROLE_INFO_RET)par[0];
        SetPlayerInfo(m);
    }

    /// <summary>
    /// 玩家信息面板更新
    /// </summary>
    private void SetPlayerInfo(W2C_ROLE_INFO_RET msg)
    {
        NameLabel.text = msg.name;
        // Unlike the copied label, this shows the bare level number without the Basic_302 prefix.
        LvLabel.text = msg.lv.ToString();
    }

    void OnRobBtnClick()
    {
        // Robbing is refused with the Basic_1016 tip while a fight is in progress.
        if (BattleLogic.Instance.CurrentStatus != BattleStateStatus.Fight)
        {
            Singleton<MineWarfareLogic>.Instance.ReqRobTarget(pid, () =>
            {
                // Once the rob request completes, the mine warfare window opens on tab 2, and this
                // player's FriendEquipWindow is reopened on tab 2.
                Singleton<UIManager>.Instance.openWindow<MineWarfareWindow>((MineWarfareWindow c) => { c.ShowTab(2); });
                Singleton<UIManager>.Instance.openWindow<FriendEquipWindow>((c) => { c.SetPlayerUID(pid, 2); });
            });
            // These windows are removed right after the request is sent, not inside its callback.
            // The chat player panel is also hidden when the chat manager exists.
            Singleton<UIManager>.Instance.removeWindow<FriendEquipWindow>();
            Singleton<UIManager>.Instance.removeWindow<RankingListPanel>();
            if (ChatMsgMgr.Instance != null)
            {
                ChatMsgMgr.Instance.HideChatPlayerAndEquipPanel();
            }
        }
        else
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Basic_1016"));
        }
    }

    /// <summary>
    /// 得到玩家矿点信息，
    /// </summary>
    /// <param name="par"></param>
    private void OnGetPlayerMineInfo(params object[] par)
    {
        if (par.Length > 0)
        {
            var msg = par[0] as W2C_MINE_RET_PLAYER_MINE_INFO;
            // Nothing changes unless isMining is 1, so None and Mine keep whatever state they
            // already had.
            if (msg.isMining == 1)
            {
                None.SetActive(false);
                Mine.SetActive(true);
                //矿点类型
                this.mineTypess.ChangeSprite(msg.mineType);
                if (msg.mineType == 1)
                {
                    // The shown amount is a tenth of mineNum, truncated toward zero; for example,
                    // 57 becomes 5. Type 1 is shown as coins and any other type as diamonds, with
                    // the other label set to 0.
                    coinCountLabel.text = ((int)(msg.mineNum * 0.1)).ToString();
                    DiamondCountLabel.text = "0";
                }
                else
                {
                    DiamondCountLabel.text = ((int)(msg.mineNum * 0.1)).ToString();
                    coinCountLabel.text = "0";
                }
            }
        }
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateFriendInfo, UpdateInfoUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.OnGetPlayerMineInfo, OnGetPlayerMineInfo);
    }

}
