/*
 * Client side of the mine feature. The constructor binds six server message ids to handlers, and
 * each Req method sends one request. Handlers store replies in GameData.mineWarfareData or pass
 * them straight to EventManager listeners. robResultCallback links ReqRob or ReqRobTarget to
 * ReciveRobResult: the callback from the latest rob request runs when the loot result arrives.
 */
using OBRANOR;
using LanveTo;
using System;
using System.Runtime.CompilerServices;

public class MineWarfareLogic : Singleton<MineWarfareLogic>
{
    //仇人寻仇结算，是否更新仇人列表
    private Action robResultCallback = null;

    public MineWarfareLogic()
    {
        // Bound in the constructor, so replies are handled from the first access to Instance; Init
        // adds nothing.
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4112, ReciveMineInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4111, ReciveRobberyInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4113, ReciveVictim);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4120, ReciveRobResult);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4176, ReciveTargetPlayerMineResult);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4177, ReciveRobbedRecordMineResult);
    }

    public void Init()
    {

    }
    private void ReciveRobbedRecordMineResult(ByteArray bytes)
    {
        var msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MINE_RET_ROB_REC>(bytes);

        // The raw record message goes to listeners first; the red-dot decision follows.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.OnGetMineRecordInfo, msg);

        // 更新被劫掠页签左边红点
        bool isShowSign = false;
        // The saved time under this settings key is the reference point; only the first record's
        // robTime is compared with it.
        int refreshTime = Singleton<SettingManager>.Instance.GetInt("INFO_MINE_ROB_REC_Time");

        if (msg.recList.Count > 0)
        {
            var tInfo = msg.recList[0];
            int rob_Time = tInfo.robTime;
            // For example, a saved time of 1000 and robTime 1005 turn the dot on; an empty list
            // leaves it off.
            if (rob_Time > refreshTime)
            {
                isShowSign = true;
            }
            else
            {
                isShowSign = false;
            }
        }
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, new object[] { funcEnum.Mine_Record, isShowSign });
    }
    private void ReciveTargetPlayerMineResult(ByteArray bytes)
    {
        var msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MINE_RET_PLAYER_MINE_INFO>(bytes);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.OnGetPlayerMineInfo, msg);
    }
    private void ReciveRobResult(ByteArray bytes)
    {
        W2C_MINE_RET_ROB_LOOT msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MINE_RET_ROB_LOOT>(bytes);

        // The callback runs before the result window opens and is not cleared, so it stays set
        // until the next ReqRob or ReqRobTarget replaces it.
        if (robResultCallback != null)
            robResultCallback();

        string iconName = PlayerData.GetPlayerIconByCareer(msg.career, msg.sex);

        // isWin 1 opens the success window and 0 the failure window with an empty continuation;
        // any other value opens neither, but the victim is still cleared below.
        if (msg.isWin == 1)
        {
            Singleton<UIManager>.Instance.openDialogWindow<EliteSuccess>((c) =>
            {
                c.ShowMineResult(iconName, msg.mineType, msg.lootNum, msg.reward);
            });
        }
        else if (msg.isWin == 0)
        {
            Singleton<UIManager>.Instance.openDialogWindow<EliteFail>((c) =>
            {
                c.Show(iconName, () => 
                {

                }, BattleTypeEnum.MineWarefare);
            });
        }

        // The current victim is cleared once a result arrives, and listeners are told to refresh.
        Singleton<GameData>.Instance.mineWarfareData.VictimInfo = null;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateRobberyResult);

    }
    private void ReciveVictim(ByteArray bytes)
    {
        W2C_MINE_VICTIM_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MINE_VICTIM_INFO>(bytes);
        // Stored before the tip and event so UpdateRobbery listeners see the new victim.
        Singleton<GameData>.Instance.mineWarfareData.VictimInfo = msg;

		if (msg.vType == 1)//如果是被劫掠，需要弹出提示
		{
			TipsManager.Instance.ShowTips(LanguageRead.TextById("PVP_1_13"), R2Color.kR);
		}
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateRobbery);

        //劫掠结算或者第一次请求
        Singleton<GameData>.Instance.mineWarfareData.VictimInfo = msg;
    }
    private void ReciveRobberyInfo(ByteArray bytes)
    {
        W2C_MINE_RET_ROBBERY_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MINE_RET_ROBBERY_INFO>(bytes);
        // Fires the same UpdateRobbery event as ReciveVictim, after storing the robber data.
        Singleton<GameData>.Instance.mineWarfareData.RobberInfo = msg;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateRobbery);
    }
    private void ReciveMineInfo(ByteArray bytes)
    {
        W2C_MINE_RET_MINE_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MINE_RET_MINE_INFO>(bytes);

        // Stored before UpdateMine fires, so listeners read the new mine data.
        Singleton<GameData>.Instance.mineWarfareData.SetMineInfo(msg);

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMine);
    }
    /// <summary>
    /// 通知服务器，进入巨人镐界面
    /// </summary>
    public void ReqMineInfo()
    {
        C2W_MINE_REQ_MINE_INFO msg = new C2W_MINE_REQ_MINE_INFO();
        Network.Instance.GetMsgSender().Send<C2W_MINE_REQ_MINE_INFO>(msg);
    }

    public void ReqRobberyInfo()
    {
        C2W_MINE_REQ_ROBBERY_INFO msg = new C2W_MINE_REQ_ROBBERY_INFO();
        Network.Instance.GetMsgSender().Send<C2W_MINE_REQ_ROBBERY_INFO>(msg);
    }

    /// <summary>
    /// 更换守卫队列
    /// </summary>
    /// <param name="quID">队列索引</param>
    public void ReqChangeMerQu(byte quID)
    {
        C2W_MINE_SWAP_DEFENDER msg = new C2W_MINE_SWAP_DEFENDER();
        // quID is the index of the mercenary queue to use as defenders.
        msg.queId = quID;
        Network.Instance.GetMsgSender().Send<C2W_MINE_SWAP_DEFENDER>(msg);
    }

    public void ReqStartMine()
    {
        C2W_MINE_START_MINING msg = new C2W_MINE_START_MINING();
        Network.Instance.GetMsgSender().Send<C2W_MINE_START_MINING>(msg);
    }

    /// <summary>
    /// 寻找劫掠对象
    /// </summary>
    public void ReqFindVictim()
    {
        C2W_MINE_FIND_VICTIM msg = new C2W_MINE_FIND_VICTIM();
        Network.Instance.GetMsgSender().Send<C2W_MINE_FIND_VICTIM>(msg);
    }

    /// <summary>
    /// 收货
    /// </summary>
    public void ReqHarvest()
    {
        C2W_MINE_COLLECT_REWARD msg = new C2W_MINE_COLLECT_REWARD();
        Network.Instance.GetMsgSender().Send<C2W_MINE_COLLECT_REWARD>(msg);
    }
    /// <summary>
    /// 查看玩家巨人镐信息
    /// </summary>
    /// <param name="pid">玩家pid</param>
    public void ReqPlayerMine(int pid)
    {
        C2W_MINE_REQ_PLAYER_MINE_INFO msg = new C2W_MINE_REQ_PLAYER_MINE_INFO();
        // pid selects whose mine info to fetch; the reply arrives through
        // ReciveTargetPlayerMineResult.
        msg.pid = pid;
        Network.Instance.GetMsgSender().Send<C2W_MINE_REQ_PLAYER_MINE_INFO>(msg);
    }
    
    public void ReqRobbedRecordMine()
    {
        C2W_MINE_REQ_ROB_REC msg = new C2W_MINE_REQ_ROB_REC();
        Network.Instance.GetMsgSender().Send<C2W_MINE_REQ_ROB_REC>(msg);
    }

    /// <summary>
    /// 开始劫掠
    /// </summary>
    public void ReqRob(Action resultCallback = null)
    {
        // Replaces any earlier callback; calling with no argument sets it to null, so no callback
        // runs for this result.
        robResultCallback = resultCallback;

        C2W_MINE_ROB msg = new C2W_MINE_ROB();
        Network.Instance.GetMsgSender().Send<C2W_MINE_ROB>(msg);
    }

    public void ReqRobTarget(int pid, Action resultCallback = null)
    {
        // Shares the callback field with ReqRob, so whichever request was sent last decides what
        // runs on the result.
        robResultCallback = resultCallback;

        C2W_MINE_ROB_TARGET_PLAYER msg = new C2W_MINE_ROB_TARGET_PLAYER();
        msg.pid = pid;
        Network.Instance.GetMsgSender().Send<C2W_MINE_ROB_TARGET_PLAYER>(msg);
    }
}
