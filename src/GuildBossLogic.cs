/*
 * Caches the guild boss fight state and its damage ranking for the UI. Two message ids are bound
 * to handlers that copy reply fields into the public m_ fields and raise UpdateGuildBossUI. The
 * Send methods fire requests with no payload. The state reply also decides whether the
 * GuildActivityOpen tip shows. Until the first reply, the boss level reads 1, the other values
 * read 0, and the top list is empty.
 */
using LanveTo;
using System.Collections.Generic;
using UnityEngine;

public class GuildBossLogic : Singleton<GuildBossLogic>
{
    public byte m_iBossState = 0;
    public int m_iStartFightTime = 0;
    public short m_iCurBossLv = 1;
    public byte m_iFreeLeft = 0;
    public short m_iLivenessCost = 0;
    public short m_iDiamondCost = 0;
    public short m_iCheer = 0;

    public int m_iRemainHp = 0;
    public short m_iMyRank = 0;
    public int m_iMyDmg = 0;
    /// <summary>
    /// Replaced by each rank reply; starts empty so readers never see null before one arrives.
    /// </summary>
    public List<INFO_GUILD_BOSSFIGHT_RANK_INFO> m_LTopList = new List<INFO_GUILD_BOSSFIGHT_RANK_INFO>();

    public GuildBossLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4152, RecvBossStateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4130, RecvBossFightRankCallback);
    }

    public void Init()
    {

    }

    public void SendReqBossState()
    {
        C2W_GUILD_REQ_BOSS_STATE msg = new C2W_GUILD_REQ_BOSS_STATE();
        Network.Instance.GetMsgSender().Send(msg);

        Debug.Log("zz send do GUILD_REQ_BOSS_STATE");
    }

    public void RecvBossStateCallback(ByteArray bytes)
    {
        var msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_RET_BOSS_STATE>(bytes);

        Debug.Log("zz recv GUILD_RET_BOSS_STATE data");
        m_iBossState = msg.state;
        m_iStartFightTime = msg.startFightTime;
        m_iCurBossLv = msg.curBossLv;
        m_iFreeLeft = msg.freeLeft;
        m_iLivenessCost = msg.livenessCost;
        m_iDiamondCost = msg.diamondCost;
        m_iCheer = msg.cheer;

        // The UI event fires before the tip is decided, so listeners read the fields just copied.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateGuildBossUI);

        // The tip shows only when all of these hold: state is 0, guild liveness covers the
        // liveness cost, guild level is above 1, and duty is 0 or 1. For example, liveness 50
        // against a cost of 60 hides it. Otherwise false is sent explicitly, so an earlier tip is
        // cleared.
        if(m_iBossState == 0 && Singleton<GameData>.Instance.guildData.liveness >= m_iLivenessCost && Singleton<GameData>.Instance.guildData.glv > 1 && (Singleton<GameData>.Instance.guildData.duty == 0 || Singleton<GameData>.Instance.guildData.duty == 1))
        {
            Singleton<EventManager>.Instance.TriggerEvent(
                EventManager.EventType.ShowFuncTips, funcEnum.GuildActivityOpen, true);
        }
        else
        {
            Singleton<EventManager>.Instance.TriggerEvent(
                EventManager.EventType.ShowFuncTips, funcEnum.GuildActivityOpen, false);
        }
    }

    public void RecvBossFightRankCallback(ByteArray bytes)
    {
        var msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_RET_BOSS_FIGHT_RANK>(bytes);

        Debug.Log("zz recv GUILD_RET_BOSS_FIGHT_RANK data");
        m_iRemainHp = msg.remainHp;
        m_iMyRank = msg.myRank;
        m_iMyDmg = msg.myDmg;
        // The top list is taken from the message as it arrives.
        m_LTopList = msg.top;

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateGuildBossUI);
    }

    public void SendGuildStartAct()
    {
        C2W_GUILD_START_ACT msg = new C2W_GUILD_START_ACT();
        Network.Instance.GetMsgSender().Send(msg);

        Debug.Log("zz send do GUILD_START_ACT");
    }

    public void SendGuildBossFightCheer()
    {
        C2W_GUILD_BOSSFIGHT_CHEER msg = new C2W_GUILD_BOSSFIGHT_CHEER();
        Network.Instance.GetMsgSender().Send(msg);

        Debug.Log("zz send do C2W_GUILD_BOSSFIGHT_CHEER");
    }

    public void SendGuildReqBossFightRank()
    {
        C2W_GUILD_REQ_BOSS_FIGHT_RANK msg = new C2W_GUILD_REQ_BOSS_FIGHT_RANK();
        Network.Instance.GetMsgSender().Send(msg);

        Debug.Log("zz send do C2W_GUILD_REQ_BOSS_FIGHT_RANK");
    }

    public void SendGuildJoinBossFight()
    {
        C2W_GUILD_JOIN_BOSS_FIGHT msg = new C2W_GUILD_JOIN_BOSS_FIGHT();
        Network.Instance.GetMsgSender().Send(msg);

        Debug.Log("zz send do C2W_GUILD_JOIN_BOSS_FIGHT");
    }
}
