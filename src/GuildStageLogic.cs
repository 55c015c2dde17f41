/*
 * Client-side request and reply handling for the guild copy feature. The constructor registers
 * four server-message handlers with the dispatcher, and the Send methods each build one request
 * and hand it to the network sender. The info, rank and map-list replies are decoded, written into
 * GameData.guildStageData, and then announced through an EventManager event so that listening
 * views redraw. The challenge reply changes no stored data; it opens a result dialog instead.
 */
using System;
using LanveTo;
using UnityEngine;

public class GuildStageLogic : Singleton<GuildStageLogic>
{
    /// <summary>
    /// Handlers are registered once, when the singleton is created, so replies that arrive before
    /// this point reach no handler here.
    /// </summary>
    public GuildStageLogic()
	{
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ValueType)W2C_Protocal.W2C_GUILD_COPY_INFO, new MessageDispatcher.GameMsgFunc(this.RecvGuildCopyInfoCallback));
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ValueType)W2C_Protocal.W2C_GUILD_COPY_RANK, new MessageDispatcher.GameMsgFunc(this.RecvGuildCopyRankCallback));
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ValueType)W2C_Protocal.W2C_GUILD_COPY_CHALLENGE, new MessageDispatcher.GameMsgFunc(this.RecvGuildCopyChallengeCallback));
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ValueType)W2C_Protocal.W2C_GUILD_COPY_MAP_LIST, new MessageDispatcher.GameMsgFunc(this.RecvGuildCopyMapListCallback));
    }

    public void Init()
    {

    }

    public void SendGuildCopyInfo(int mapID)
    {
        C2W_GUILD_COPY_INFO msg = new C2W_GUILD_COPY_INFO();
        // The map id is narrowed to short without a range check, so a value above 32767 wraps
        // around; for example, 40000 is sent as -25536.
        msg.mapId = (short)mapID;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_COPY_INFO>(msg);
        Debug.Log("zz send guild copy info");
    }

    /// <summary>
    /// The iKill byte is copied into the request unchanged, and the map id is narrowed to short as
    /// in SendGuildCopyInfo.
    /// </summary>
    public void SendGuildCopyChallenge(byte iKill, int mapId)
    {
        C2W_GUILD_COPY_CHALLENGE msg = new C2W_GUILD_COPY_CHALLENGE();
        msg.ikill = iKill;
        msg.mapId = (short)mapId;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_COPY_CHALLENGE>(msg);
        Debug.Log("zz send guild copy challenge");
    }

    public void RecvGuildCopyInfoCallback(ByteArray bytes)
    {
        W2C_GUILD_COPY_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_COPY_INFO>(bytes);
        Debug.Log("zz recv guild copy info");
        // The stored data is updated before the event is raised, so listeners that read
        // guildStageData in their handler already see the new values.
        Singleton<GameData>.Instance.guildStageData.UpdateBasic(msg);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GuildStageUpdate);
    }

    /// <summary>
    /// The request carries no fields, and its reply is handled in RecvGuildCopyRankCallback.
    /// </summary>
    public void SendGuildCopyRank()
    {
        C2W_GUILD_COPY_RANK msg = new C2W_GUILD_COPY_RANK();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_COPY_RANK>(msg);
        Debug.Log("zz send guild copy rank");
    }

    public void RecvGuildCopyRankCallback(ByteArray bytes)
    {
        W2C_GUILD_COPY_RANK msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_COPY_RANK>(bytes);
        Debug.Log("zz recv guild copy rank");
        // Only the guilds list is taken from the reply; any other fields in the message are not
        // stored.
        Singleton<GameData>.Instance.guildStageData.UpdateGuilds(msg.guilds);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GuildStageRankUpdate);
    }

    /// <summary>
    /// No reply handler for this request is registered in the constructor, so nothing in this class
    /// reacts to the result of a purchase.
    /// </summary>
    public void SendGuildCopyBuy(int mapID)
    {
        C2W_GUILD_COPY_BUY msg = new C2W_GUILD_COPY_BUY();
        msg.mapId = (short)mapID;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_COPY_BUY>(msg);
        Debug.Log("zz send guild copy buy");
    }

    public void RecvGuildCopyChallengeCallback(ByteArray bytes)
    {
        W2C_GUILD_COPY_CHALLENGE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_COPY_CHALLENGE>(bytes);
        Debug.Log("zz recv guild copy challenge");
        // The decoded message is captured by the closure and handed to the dialog, which shows the
        // result. When the player closes the dialog, GuildStageMainWindow is opened through
        // ShowUI(2).
        Singleton<UIManager>.Instance.openDialogWindow<EliteSuccess>(delegate(EliteSuccess c)
        {
            c.ShowGuildStage(msg);
            c.CloseAction = delegate()
            {
                Singleton<UIManager>.Instance.openWindow<GuildStageMainWindow>(delegate(GuildStageMainWindow d)
                {
                    d.ShowUI(2);
                });
            };
        });
    }

    public void SendGuildCopyMapList()
    {
        C2W_GUILD_COPY_MAP_LIST msg = new C2W_GUILD_COPY_MAP_LIST();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_COPY_MAP_LIST>(msg);
        Debug.Log("zz send guild copy map list");
    }

    /// <summary>
    /// The map list is stored from msg.map before GuildStageListUpdate is raised, so list views can
    /// rebuild from guildStageData.
    /// </summary>
    public void RecvGuildCopyMapListCallback(ByteArray bytes)
    {
        W2C_GUILD_COPY_MAP_LIST msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_COPY_MAP_LIST>(bytes);
        Debug.Log("zz recv guild copy mapList");
        Singleton<GameData>.Instance.guildStageData.UpdateMapList(msg.map);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GuildStageListUpdate);
    }
}
