/*
 * Keeps the client's friend list, friend-request list and recommendation list in step with the
 * server. The constructor binds four incoming message ids to handlers, and the static Req methods
 * send the matching requests. Each handler decodes its message and rebuilds or patches the lists
 * in GameData's friendLogicData; most handlers then raise an EventManager event so views can
 * redraw. A friend-list request can carry a one-shot callback that stands in for the
 * UpdateFriendList event on that reply. Deletions are staged locally in deleteFriendIds and sent
 * as one batch by ReqDeleteFriends.
 */
using LanveTo;
using System;
using System.Collections.Generic;


public class FriendLogic : Singleton<FriendLogic>
{
    /// <summary>
    /// Set by ReqFriendList and cleared after the next friend-list reply runs it; while it is set,
    /// that reply skips the UpdateFriendList event.
    /// </summary>
    public Action ReqFriendListCallback = null;

    /// <summary>
    /// Registration happens only here, so the singleton must be created before these messages
    /// arrive or their replies go unhandled. Hooking UpdateRequestHint to UpdateFriendRequest means
    /// every rebuilt request list also refreshes the Friend tip.
    /// </summary>
    public FriendLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4071, OnRespFriendList);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4072, OnRespFriendReqList);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4074, OnRecvSingleFriendInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4155, OnRecvRecommandList);

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateFriendRequest, UpdateRequestHint);
    }

    private void OnRespFriendList(ByteArray bytes)
    {
        var msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_FRIEND_LIST>(bytes);
        FriendLogicData.UpdateRealFriendInfos(msg);

        // The callback replaces the event rather than adding to it, and is cleared after one use
        // so later friend-list replies raise UpdateFriendList again.
        if (ReqFriendListCallback != null)
        {
            ReqFriendListCallback();
            ReqFriendListCallback = null;
        }
        else
        {
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateFriendList);
        }
    }

    private void OnRespFriendReqList(ByteArray bytes)
    {        
        var msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_FRIEND_REQ_LIST>(bytes);

        // Both lists are cleared before refilling, so each reply replaces the request list rather
        // than merging into it; an empty msg.list leaves no requests, and the Friend tip then
        // turns off.
        Singleton<GameData>.Instance.friendLogicData.friendReqInfos.Clear();
        Singleton<GameData>.Instance.friendLogicData.viewFriendRequestList.Clear();

        foreach (INFO_FRIEND_ITEM item in msg.list)
        {
            FriendInfo info = new FriendInfo();
            info.type = FriendInfoType.FRIEND_REQ;
            info.item = item;
            Singleton<GameData>.Instance.friendLogicData.friendReqInfos.Add(info);
        }

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateFriendRequest);
    }

    private void OnRecvRecommandList(ByteArray bytes)
    {
        var msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_FRIEND_REQ_RECOMMAND_LIST>(bytes);
        // As with requests, the recommendation list is replaced wholesale, and the view list is
        // cleared as well.
        Singleton<GameData>.Instance.friendLogicData.friendRecommendInfos.Clear();
        Singleton<GameData>.Instance.friendLogicData.viewFriendRequestList.Clear();
        foreach (INFO_FRIEND_ITEM item in msg.list)
        {
            FriendInfo info = new FriendInfo();
            info.type = FriendInfoType.FRIEND_RECOMMEND;
            info.item = item;
            Singleton<GameData>.Instance.friendLogicData.friendRecommendInfos.Add(info);
        }
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateRecommendFriend);
    }

    private void OnRecvSingleFriendInfo(ByteArray bytes)
    {
        // The view list is cleared for any op value; msg.op 1 adds a request, 2 adds a friend, 3
        // removes one, and any other value changes nothing else.
        Singleton<GameData>.Instance.friendLogicData.viewFriendRequestList.Clear();

        var msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_FRIEND_SINGLE_INFO>(bytes);
        if (msg.op == 1)
        {            
            FriendLogicData.AddFriendRequest(msg.info);
        }
        else if (msg.op == 2)
        {
            FriendLogicData.AddFriend(msg.info);
        }
        else if (msg.op == 3)
        {
            FriendLogicData.RemoveFriend(msg.info);
        }
    }

    /// <summary>
    /// Runs on UpdateFriendRequest; the tip flag is true only while at least one request is held,
    /// so a count of 0 passes false and hides it.
    /// </summary>
    private void UpdateRequestHint(params object[] param)
    {
        FriendLogicData data = FriendLogicData.Data;
        Singleton<EventManager>.Instance.TriggerEvent(
            EventManager.EventType.ShowFuncTips, funcEnum.Friend, data.friendReqInfos.Count > 0);
    }

    public static void ReqFriendList(Action ReqCallback = null)
    {
		C2W_FRIEND_LIST msg = new C2W_FRIEND_LIST();
        Network.Instance.GetMsgSender().Send(msg);

        // The callback is stored after Send; passing null clears any pending callback, so the next
        // reply raises UpdateFriendList instead.
        Singleton<FriendLogic>.Instance.ReqFriendListCallback = ReqCallback;
    }

    public static void ReqFriendReqList()
    {
		C2W_FRIEND_REQ_LIST msg = new C2W_FRIEND_REQ_LIST();
        Network.Instance.GetMsgSender().Send(msg);
    }

    public static void ReqFriendRecommendList()
    {
        C2W_FRIEND_REQ_RECOMMEND_LIST msg = new C2W_FRIEND_REQ_RECOMMEND_LIST();
        Network.Instance.GetMsgSender().Send(msg);
    }


    public static void ReqFriendRequest(int playerId)
    {
        // When CheckFuncEnable rejects this function id, both the request and the follow-up
        // recommendation refresh are skipped.
        if (!GameLogic.CheckFuncEnable(1020, false))
            return;

        C2W_FRIEND_REQUEST msg = new C2W_FRIEND_REQUEST();
        msg.pid = playerId;
        Network.Instance.GetMsgSender().Send(msg);

        ReqFriendRecommendList();//发送请求后，请求刷新推荐好友
    }

    public static void ReqFriendAccept(int playerId)
    {
        C2W_FRIEND_ACCEPT msg = new C2W_FRIEND_ACCEPT();
        msg.pid = playerId;
        Network.Instance.GetMsgSender().Send(msg);
    }

    public static void ReqFriendDelete(List<int> playerList)
    {
        C2W_FRIEND_DELETE msg = new C2W_FRIEND_DELETE();
        msg.pid = playerList;
        Network.Instance.GetMsgSender().Send(msg);
    }

    public static void ReqFriendClearReqs()
    {
        C2W_FRIEND_CLEAR_REQS msg = new C2W_FRIEND_CLEAR_REQS();
        Network.Instance.GetMsgSender().Send(msg);

        ReqFriendRecommendList();//发送请求后，请求刷新推荐好友
    }
    //local
    public static void ReqAddDeleteFriend(int dataIndex)
    {        
        // dataIndex indexes friendRealInfos and must be in range. Only the pid is staged, and the
        // Contains check keeps each pid once, so repeated calls add no duplicates. Nothing is sent
        // here.
        FriendInfo friendInfo = Singleton<GameData>.Instance.friendLogicData.friendRealInfos[dataIndex];
        if (!Singleton<GameData>.Instance.friendLogicData.deleteFriendIds.Contains(friendInfo.item.pid))
        {
            Singleton<GameData>.Instance.friendLogicData.deleteFriendIds.Add(friendInfo.item.pid);
        }
    }
    //local
    public static void ReqRemoveDeleteFriend(int dataIndex)
    {        
        // Removing a pid that was never staged does nothing.
        FriendInfo friendInfo = Singleton<GameData>.Instance.friendLogicData.friendRealInfos[dataIndex];
        if (Singleton<GameData>.Instance.friendLogicData.deleteFriendIds.Contains(friendInfo.item.pid))
        {
            Singleton<GameData>.Instance.friendLogicData.deleteFriendIds.Remove(friendInfo.item.pid);
        }
    }
    public static void ReqDeleteFriends()
    {
        // With nothing staged, no message is sent.
        if (Singleton<GameData>.Instance.friendLogicData.deleteFriendIds.Count == 0)
        {
            return;
        }
        C2W_FRIEND_DELETE msg = new C2W_FRIEND_DELETE();
        msg.pid = Singleton<GameData>.Instance.friendLogicData.deleteFriendIds;
        Network.Instance.GetMsgSender().Send(msg);

        // Staging is emptied after the send, so the next batch starts from nothing.
        Singleton<GameData>.Instance.friendLogicData.deleteFriendIds.Clear();
    }

    #region Initialize
    public void Init()
    {

    }
    #endregion
}
