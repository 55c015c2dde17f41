/*
 * Client-side logic for guild war battles, built around the guildWarData object inside GameData.
 * The static Send methods issue requests, and the six handlers registered in the constructor store
 * each reply and often chain follow-up requests. A battle-state reply triggers fresh tree and rank
 * requests. Live record pushes keep the current battle record and a per-battle record cache in
 * step, and they request the tree and state again when a new battle appears or one side reaches
 * zero. Callbacks for tree and current-record replies are kept in static fields, and only the most
 * recent one is kept.
 */
using System;
using System.Collections.Generic;
using LanveTo;
using UnityEngine;

public class GuildWarLogic : Singleton<GuildWarLogic>
{
    /// <summary>
    /// Each SendReqBattleTree call replaces this field, including internal refresh calls that pass
    /// no callback. A callback given by a caller is therefore dropped if a refresh request is sent
    /// before the reply arrives. The field is not cleared after it fires, so it runs again on every
    /// later tree reply until it is replaced.
    /// </summary>
    static Action RecvBattleTreeCallback;
    /// <summary>
    /// Follows the same replace-on-send, never-cleared rule as RecvBattleTreeCallback, and is
    /// managed by SendReqCurBattleRecord.
    /// </summary>
    static Action RecvCurBattleRecordCallback;

    public GuildWarLogic()
	{
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ValueType)W2C_Protocal.W2C_GUILD_RET_BATTLE_TREE, RecvBattleTree);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ValueType)W2C_Protocal.W2C_GUILD_BATTLE_RECORD_UPDATE, RecvBattleRecordUpdate);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ValueType)W2C_Protocal.W2C_GUILD_BATTLE_RET_CUR_BRECORD, RecvCurBattleRecord);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ValueType)W2C_Protocal.W2C_GUILD_BATTLE_RET_TARGET_BRECORD, RecvTargetBattleRecord);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ValueType)W2C_Protocal.W2C_GUILD_BATTLE_RANK, RecvBattleRank);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ValueType)W2C_Protocal.W2C_GUILD_RET_BATTLE_STATE, RecvBattleState);
    }

    void RecvBattleState(ByteArray bytes)
    {
        W2C_GUILD_RET_BATTLE_STATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_RET_BATTLE_STATE>(bytes);
        // The new state is stored before the follow-up requests go out, and the event is raised
        // last, after the requests have been sent.
        Singleton<GameData>.Instance.guildWarData.battleState = msg;
        SendReqBattleTree();
        SendReqBattleRank();
        // The current battle record is requested only when guildWarData sets this flag; otherwise
        // the existing curBattleRecord stays as it is.
        if(Singleton<GameData>.Instance.guildWarData.needReqCurBattleRecord)
        {
            SendReqCurBattleRecord();
        }
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GuildWarBattleStateUpdate);
    }

    void RecvBattleRank(ByteArray bytes)
    {
        W2C_GUILD_BATTLE_RANK msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_BATTLE_RANK>(bytes);
        Singleton<GameData>.Instance.guildWarData.battleRank = msg;

    }

    void RecvTargetBattleRecord(ByteArray bytes)
    {
        W2C_GUILD_BATTLE_RET_TARGET_BRECORD msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_BATTLE_RET_TARGET_BRECORD>(bytes);
        // 设置缓存
        if (Singleton<GameData>.Instance.guildWarData.battleRecordsDic.ContainsKey(msg.battleId))
        {
            // This replaces the whole cached list for the battle and does not merge it. Unlike the
            // other handlers, it raises no event.
            Singleton<GameData>.Instance.guildWarData.battleRecordsDic[msg.battleId] = msg.records;
        }
        else
        {
            Singleton<GameData>.Instance.guildWarData.battleRecordsDic.Add(msg.battleId, msg.records);
        }
    }

    void RecvCurBattleRecord(ByteArray bytes)
    {
        W2C_GUILD_BATTLE_RET_CUR_BRECORD msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_BATTLE_RET_CUR_BRECORD>(bytes);
        // The whole current record is replaced, including any records appended earlier by
        // RecvBattleRecordUpdate.
        Singleton<GameData>.Instance.guildWarData.curBattleRecord = msg;

        if(RecvCurBattleRecordCallback != null)
        {
            RecvCurBattleRecordCallback();
        }

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GuildWarDataUpdate);
    }

    void RecvBattleRecordUpdate(ByteArray bytes)
    {
        W2C_GUILD_BATTLE_RECORD_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_BATTLE_RECORD_UPDATE>(bytes);
        // This is the first push seen with no current record. A record is built from this single
        // push, and the full record, the tree and the state are then requested to fill in the
        // rest.
        if(Singleton<GameData>.Instance.guildWarData.curBattleRecord == null)
        {
            Singleton<GameData>.Instance.guildWarData.curBattleRecord = new W2C_GUILD_BATTLE_RET_CUR_BRECORD()
            {
                battleId = msg.battleId,
                records = new List<INFO_GUILD_BATTLE_FIGHT_RS>(){ msg.record },
                lleft = msg.lleft,
                rleft = msg.rleft,
            };
            SendReqBattleTree();
            SendReqCurBattleRecord();
            SendReqBattleState();
        }
        else
        {
            // For the same battle, the remaining counts are overwritten and the new fight result
            // is appended to the existing list.
            if(msg.battleId == Singleton<GameData>.Instance.guildWarData.curBattleRecord.battleId)
            {
                Singleton<GameData>.Instance.guildWarData.curBattleRecord.lleft = msg.lleft;
                Singleton<GameData>.Instance.guildWarData.curBattleRecord.rleft = msg.rleft;
                Singleton<GameData>.Instance.guildWarData.curBattleRecord.records.Add(msg.record);
            }
            else //new battle, then refresh Tree
            {
                Singleton<GameData>.Instance.guildWarData.curBattleRecord = new W2C_GUILD_BATTLE_RET_CUR_BRECORD()
                {
                    battleId = msg.battleId,
                    records = new List<INFO_GUILD_BATTLE_FIGHT_RS>(){ msg.record },
                    lleft = msg.lleft,
                    rleft = msg.rleft,
                };
                SendReqBattleTree();
                SendReqCurBattleRecord();
                SendReqBattleState();
            }
        }

        // 设置缓存
        if (Singleton<GameData>.Instance.guildWarData.battleRecordsDic.ContainsKey(msg.battleId))
        {
            // The record is appended to the cache as well, and a list is started for a battle that
            // is not cached yet. A reply from RecvTargetBattleRecord later replaces this list
            // wholesale.
            Singleton<GameData>.Instance.guildWarData.battleRecordsDic[msg.battleId].Add(msg.record);
        }
        else
        {
            Singleton<GameData>.Instance.guildWarData.battleRecordsDic.Add(msg.battleId, new List<INFO_GUILD_BATTLE_FIGHT_RS>(){ msg.record });
        }

        // Receiving a live record while the stored state is not inBattle means the stored state is
        // out of date, so it is requested again.
        if(Singleton<GameData>.Instance.guildWarData.battleState.state != (int)GuildWarMainWindow.State.inBattle)
        {
            SendReqBattleState();
        }

        // When either side's remaining count reaches 0, the battle is over. For example, with
        // lleft 3 and rleft 0, the tree is refreshed, and then either the rank (if
        // isCurBattleLast) or the next current record is requested, followed by the state. These
        // requests can repeat ones already sent above for a new battle.
        if(msg.lleft == 0 || msg.rleft == 0)
        {
            SendReqBattleTree();
            if(Singleton<GameData>.Instance.guildWarData.isCurBattleLast)
            {
                SendReqBattleRank();
            }
            else
            {
                SendReqCurBattleRecord();
            }
            SendReqBattleState();
        }

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GuildWarBattleRecordUpdate);
    }

    void RecvBattleTree(ByteArray bytes)
    {
        W2C_GUILD_RET_BATTLE_TREE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_RET_BATTLE_TREE>(bytes);
        // The tree is only stored here; no event is raised, and callers learn of it through the
        // stored callback.
        Singleton<GameData>.Instance.guildWarData.battleTree = msg;

        if(RecvBattleTreeCallback != null)
        {
            RecvBattleTreeCallback();
        }
    }

    #region RequestAPI
    public static void SendBattleSignup() 
    {
        C2W_GUILD_BATTLE_SIGNUP msg = new C2W_GUILD_BATTLE_SIGNUP();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_BATTLE_SIGNUP>(msg);

        // The state is requested right after the signup is sent, so the reply to that request
        // refreshes the stored state through RecvBattleState.
        SendReqBattleState();
    }

    /// <summary>
    /// The callback is stored after the request is sent. Passing null, which is the default, clears
    /// any callback still waiting for a reply.
    /// </summary>
    public static void SendReqBattleTree(Action callback = null) 
    {
        C2W_GUILD_REQ_BATTLE_TREE msg = new C2W_GUILD_REQ_BATTLE_TREE();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_REQ_BATTLE_TREE>(msg);

        RecvBattleTreeCallback = callback;
    }

    public static void SendReqCurBattleRecord(Action callback = null)
    {
        C2W_GUILD_BATTLE_REQ_CUR_BRECORD msg = new C2W_GUILD_BATTLE_REQ_CUR_BRECORD();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_BATTLE_REQ_CUR_BRECORD>(msg);

        RecvCurBattleRecordCallback = callback;
    }

    /// <summary>
    /// The reply arrives in RecvTargetBattleRecord and is cached under the battleId carried in the
    /// reply, not under targetId.
    /// </summary>
    public static void SendReqTargetBattleRecord(short targetId)
    {
        C2W_GUILD_BATTLE_REQ_TARGET_BRECORD msg = new C2W_GUILD_BATTLE_REQ_TARGET_BRECORD();
        msg.targetId = targetId;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_BATTLE_REQ_TARGET_BRECORD>(msg);
    }

    public static void SendReqCheer()
    {
        // The balance of 200 diamonds is checked before asking the player. The cheer request is
        // sent only if the player confirms the box, and a state request follows so the shown boost
        // updates.
        if(Singleton<GameData>.Instance.playerData.iDiamond >= 200)
        {
            Singleton<MsgBoxMgr>.Instance.ShowIconBox(
                LanguageRead.TextById("guildwar1003"),
                LanguageRead.TextById("guildwar1027", Singleton<GameData>.Instance.guildWarData.battleState.attrBoost.ToString()),
                (ok)=>{
                    if(ok)
                    {
                        C2W_GUILD_BATTLE_REQ_CHEER msg = new C2W_GUILD_BATTLE_REQ_CHEER();
                        Network.Instance.GetMsgSender().Send<C2W_GUILD_BATTLE_REQ_CHEER>(msg);
                        SendReqBattleState();
                    }
                }, "Diamond_s", "x200");
        }
        else
        {
            // If the player has fewer than 200 diamonds, no request is sent and only a tip is
            // shown.
            Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
        }
        

    }

    /// <summary>
    /// The reply is stored by RecvBattleRank, which raises no event.
    /// </summary>
    public static void SendReqBattleRank()
    {
        C2W_GUILD_BATTLE_RANK msg = new C2W_GUILD_BATTLE_RANK();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_BATTLE_RANK>(msg);
    }

    public static void SendReqBattleState()
    {
        C2W_GUILD_REQ_BATTLE_STATE msg = new C2W_GUILD_REQ_BATTLE_STATE();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_REQ_BATTLE_STATE>(msg);
    }

    #endregion

    public void Init()
    {

    }
}
