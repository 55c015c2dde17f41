/*
 * Sends wing, heaven-run and feather requests to the server and stores each reply in
 * WingData.Data. Init registers the five receive handlers with MessageDispatcher. Each handler
 * decodes its message, writes WingData, then fires UpdateWing so open windows such as the heaven
 * dungeon redraw from the stored data. The senders change no local state, so shown counts move
 * only when a reply arrives.
 */
using System.Collections.Generic;
using LanveTo;

/// <summary>
/// Wings and feathers: sends the wing, heaven and feather requests, and keeps the wing, the heaven
/// runs and drops, the feather counts and the friends' feather request and reply lists in GameData's wingData.
/// </summary>
public class WingLogic : Singleton<WingLogic>
{
    /// <summary>
    /// Set by the first Init, so later calls return before registering the handlers again.
    /// </summary>
    bool registered;

    public void Init()
    {
        if (registered)
            return;
        registered = true;
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(ProtoID.W2C_REQUEST_LIST, RecvRequestList);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(ProtoID.W2C_REPLY_LIST, RecvReplyList);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(ProtoID.W2C_WING_INFO, RecvWingInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(ProtoID.W2C_HEAVEN_INFO, RecvHeavenInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(ProtoID.W2C_FEATHER_INFO, RecvFeatherInfo);
    }

    public void SendWingInfo()
    {
        Network.Instance.GetMsgSender().Send(new C2W_WING_INFO());
    }

    public void SendUpgradeWing()
    {
        Network.Instance.GetMsgSender().Send(new C2W_UPGRADE_WING());
    }

    public void SendRepairFeather(int position)
    {
        // The slot index is narrowed to a byte, so only 0 to 255 go out unchanged; 260 would be
        // sent as 4.
        Network.Instance.GetMsgSender().Send(new C2W_REPAIR_FEATHER { position = (byte)position });
    }

    public void SendHeavenInfo()
    {
        Network.Instance.GetMsgSender().Send(new C2W_HEAVEN_INFO());
    }

    public void SendHeavenFeather()
    {
        Network.Instance.GetMsgSender().Send(new C2W_HEAVEN_FEATHER());
    }

    public void SendRequestList()
    {
        Network.Instance.GetMsgSender().Send(new C2W_REQUEST_LIST());
    }

    public void SendReplyList()
    {
        Network.Instance.GetMsgSender().Send(new C2W_REPLY_LIST());
    }

    public void SendReplyFeather(int frdId)
    {
        Network.Instance.GetMsgSender().Send(new C2W_REPLY_FEATHER { frdId = frdId });
    }

    public void SendRequestFeather(int frdId, int featherId)
    {
        Network.Instance.GetMsgSender().Send(new C2W_REQUEST_FEATHER { frdId = frdId, featherId = featherId });
    }

    public void SendReceiveFeather(int frdId, int featherId)
    {
        Network.Instance.GetMsgSender().Send(new C2W_RECEIVE_FEATHER { frdId = frdId, featherId = featherId });
    }

    void RecvRequestList(ByteArray bytes)
    {
        // The decoded message object itself becomes the request source, replacing the previous one
        // whole rather than merging into it.
        WingData.Data.featherRequestSource = Network.Instance.GetMsgReciever().RecvMsg<W2C_REQUEST_LIST>(bytes);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateWing);
    }

    void RecvReplyList(ByteArray bytes)
    {
        WingData.Data.featherReplySource = Network.Instance.GetMsgReciever().RecvMsg<W2C_REPLY_LIST>(bytes);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateWing);
    }

    void RecvWingInfo(ByteArray bytes)
    {
        W2C_WING_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_WING_INFO>(bytes);
        WingData.Data.lv = msg.lv;
        // ToArray makes a separate array, so WingData keeps these signs apart from the message's
        // list.
        WingData.Data.refineSigns = msg.refineSigns.ToArray();
        // The attribute list is stored as the message's own list.
        WingData.Data.attrList = msg.attrs;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateWing);
    }

    void RecvHeavenInfo(ByteArray bytes)
    {
        W2C_HEAVEN_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_HEAVEN_INFO>(bytes);
        // All counts are written before the event fires, so ShowUI reads one consistent set: with
        // heavenFree 3 of totalFree 3 and heavenDiamond 2 of totalDiamond 2, the Go button turns
        // disabled.
        WingData wd = WingData.Data;
        wd.heavenFree = msg.heavenFree;
        wd.totalFree = msg.totalFree;
        wd.heavenDiamond = msg.heavenDiamond;
        wd.totalDiamond = msg.totalDiamond;
        wd.diamond = msg.diamond;
        wd.UpdateFeatherInfoDropList(msg.drops);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateWing);
    }

    /// <summary>The gift list of the friends screen is built again from the new lists when next read.</summary>
    void RecvFeatherInfo(ByteArray bytes)
    {
        W2C_FEATHER_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_FEATHER_INFO>(bytes);
        WingData.Data.UpdateFriendsRequestList(msg.requests);
        WingData.Data.UpdateFriendsReplyList(msg.replies);
        // The list is replaced before UpdateWing fires, so listeners never read the list built
        // from the old requests.
        FriendLogicData.Data.FeatherFriendList = new List<FriendInfo>();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateWing);
    }
}
