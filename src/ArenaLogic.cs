/*
 * Drives the client side of the arena. Each Send method builds a request message and hands it to
 * the network sender, and the constructor binds server reply opcodes to the Recv methods. Replies
 * are decoded and written into the shared arena data on GameData, and the arena window is
 * refreshed when it is already open. A challenge must start with SendChanlleng, because it stores
 * the chosen enemy that the result handler later reads to build its dialogs.
 */
using UnityEngine;
using LanveTo;

public class ArenaLogic : Singleton<ArenaLogic>  {
    /// <summary>
    /// Binds five server reply opcodes to this class's handler methods, so decoding and UI updates
    /// for those replies happen here.
    /// </summary>
    public ArenaLogic() {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)MessageOpcode.W2C_ARENA, RecvArenaInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)MessageOpcode.W2C_CHALLENGE, RecvChanllengResult);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)MessageOpcode.W2C_CHALLENGE_TIMES, RecvTimesInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)MessageOpcode.W2C_CHALLENGE_CD, RecvCDTimesInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)MessageOpcode.W2C_SHARE_NOTICE, RecvShareNotice); 
    }

    public void SendArenaInfo() {
        C2W_ARENA msg = new C2W_ARENA();
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("----------------   send C2W_ARENA  ---------------");
    }

    /// <summary>
    /// Replaces the stored arena data with the server's snapshot, then refreshes the arena window
    /// only if it is already open; a closed window is not opened.
    /// </summary>
    public void RecvArenaInfo(ByteArray bytes) {
        W2C_ARENA recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_ARENA>(bytes);
        Debug.Log("--------------------  W2C_ARENA  recv rena info data  ------------------");
        Singleton<GameData>.Instance.arenaInfoData.InitData(recv.arena);
        ArenaWindow window = Singleton<UIManager>.Instance.getWindow<ArenaWindow>();
        if (window != null){
            window.UpdateArenaInfo();
        }

    }

    /// <summary>
    /// The enemy is stored before sending because RecvChanllengResult reads curArenaEnemy for the
    /// icon and the retry; only the account id and rank go over the wire.
    /// </summary>
    public void SendChanlleng(INFO_ENEMY info) {
        C2W_CHALLENGE msg = new C2W_CHALLENGE();
        msg.accId = info.accId;
        msg.rank = info.rank;
        Singleton<GameData>.Instance.arenaInfoData.curArenaEnemy = info;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("----------------   send C2W_CHALLENGE  ---------------");
    }

    public void RecvChanllengResult(ByteArray bytes) {
        W2C_CHALLENGE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_CHALLENGE>(bytes);
        // Precondition: SendChanlleng stored curArenaEnemy, since the icon is built from its
        // career and sex.
        INFO_ENEMY enemy = Singleton<GameData>.Instance.arenaInfoData.curArenaEnemy;
        string iconname = PlayerData.GetPlayerIconByCareer(enemy.career, enemy.sex);

        //根据条件开启不同的界面
        int rankBefore = Singleton<GameData>.Instance.arenaInfoData.rank;
        // rankBefore must be read before InitData below overwrites the stored rank; for example, a
        // stored rank of 50 and a reply rank of 30 pass 50 and 30 to the victory dialog.
        int rankAfter = msg.arena.rank;
        // When show is 0 the method returns at once, so neither the stored arena data nor the
        // arena window is updated from this reply.
        if (msg.show == 0)//表示不显示对战界面
        {            
            return;
        }
        else {
            if (msg.result == 0)//战斗失败
            {
                // The loss dialog's retry action calls SendChanlleng again with the enemy captured
                // in data, which also stores it again as curArenaEnemy.
                Singleton<UIManager>.Instance.openDialogWindow<EliteFail>(delegate(EliteFail c) {
                    LanveTo.INFO_ENEMY data = enemy;
                    c.Show(iconname, () => {
                        SendChanlleng(data);
                    }, BattleTypeEnum.Arena);
                });
               
            }
            else if (msg.result == 1) {//战斗胜利
                Singleton<UIManager>.Instance.openDialogWindow<EliteSuccess>(delegate(EliteSuccess c) {
                    c.ShowArenaResult(iconname, rankBefore, rankAfter, msg.reward);
                });
            }
        }

        // Reached for any result when show is nonzero, including result values other than 0 and 1,
        // which open no dialog.
        Singleton<GameData>.Instance.arenaInfoData.InitData(msg.arena);
        
        ArenaWindow window = Singleton<UIManager>.Instance.getWindow<ArenaWindow>();
        if (window != null) {
            window.UpdateArenaInfo();
        }
        // The window is refreshed if open and then opened, so after a shown battle the arena
        // window is displayed with the new data.
        Singleton<UIManager>.Instance.openWindow<ArenaWindow>();
    }

    public void SendBuyChanllengTimes() {
        C2W_CHALLENGE_TIMES msg = new C2W_CHALLENGE_TIMES();
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("----------------   send C2W_CHALLENGE_TIMES  ---------------");
    }

    public void RecvTimesInfo(ByteArray bytes) {
        W2C_CHALLENGE_TIMES recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_CHALLENGE_TIMES>(bytes);
        Debug.Log("--------------------  W2C_CHALLENGE_TIMES  recv rena info data  ------------------");
        Debug.Log("--------------------  TIMES:" + recv.times + "  ------------------");
        // Both the remaining count and the bought count come from the reply; the window is
        // refreshed only if it is open.
        Singleton<GameData>.Instance.arenaInfoData.UpdatTimes(recv.times,recv.buyTimes);
        ArenaWindow window = Singleton<UIManager>.Instance.getWindow<ArenaWindow>();
        if (window != null) {
            window.UpdateArenaInfo();
        }
    }

    public void SendBuyCDTimes() {
        C2W_CHALLENGE_CD msg = new C2W_CHALLENGE_CD();
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("----------------   send C2W_CHALLENGE_CD  ---------------");
    }

    public void SenChangeQue() {
        C2W_ARENA_SWAP_QUEUE msg = new C2W_ARENA_SWAP_QUEUE();
        // The queue id held in GameData at call time is narrowed to a byte for the message field.
        msg.queId = (byte)Singleton<GameData>.Instance.arenaInfoData.queId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("----------------   send C2W_ARENA_SWAP_QUEUE  ---------------");
    }

    public void RecvCDTimesInfo(ByteArray bytes) {
        W2C_CHALLENGE_CD recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_CHALLENGE_CD>(bytes);
        Debug.Log("----------------   rev W2C_CHALLENGE_CD  ---------------");
        Debug.Log("----------------  CD" + recv.cd + "  ---------------");
        // Only the stored cooldown changes; unlike the other handlers, this one does not refresh
        // the arena window.
        Singleton<GameData>.Instance.arenaInfoData.UpdatCD(recv.cd);

    }

    public void RecvShareNotice(ByteArray bytes){
        W2C_SHARE_NOTICE recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_SHARE_NOTICE>(bytes);
        // Only notice type 1 is handled, opening the arena success window with param1; any other
        // ntype is decoded and ignored.
        if (recv.ntype == 1)
        {
            Singleton<UIManager>.Instance.openWindow<ArenaSuccess>(delegate(ArenaSuccess c){
                c.Show(recv.param1);
            });
            
        }
    }
}
