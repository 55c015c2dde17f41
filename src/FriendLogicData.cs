/*
 * Holds the player's friend-related lists: real friends, incoming requests, recommendations, and
 * feather gift entries built from WingData. The instance is reached through the static Data
 * property, which reads GameData.Instance. Static methods apply server updates to these lists and
 * fire EventManager events so views can refresh. Two views are built lazily and then cached: the
 * request view, and the feather list. The feather list also depends on friendRealInfos, because
 * FriendInfo's gift constructor resolves senders there.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using OBRANOR;
using OBRANOR.Config;
using LanveTo;

public class FriendLogicData
{
    public const int MaxFriendNum = 50;

    public List<FriendInfo> friendRealInfos = new List<FriendInfo>();

    public List<FriendInfo> friendReqInfos = new List<FriendInfo>();

    public List<FriendInfo> friendRecommendInfos = new List<FriendInfo>();

    public List<Int32> deleteFriendIds = new List<Int32>();

	public List<FriendInfo> viewFriendRequestList = new List<FriendInfo >();

    private List<FriendInfo> featherFriendList = new List<FriendInfo>();

	/// <summary>
	/// 好友数据
	/// </summary>
	/// <value>The data.</value>
	public static FriendLogicData Data
	{
		get{
            return GameData.Instance.friendLogicData;
		}
	}

	/// <summary>
	/// 查看请示列表
	/// </summary>
	/// <value>The view need handle list.</value>
	public List<FriendInfo> ViewFriendRequestList
	{
		get
		{
            // Built only while empty, so after the first read, later changes to friendReqInfos or
            // friendRecommendInfos do not show here unless this list is emptied.
            if (viewFriendRequestList.Count == 0)
            {
                viewFriendRequestList.AddRange(friendReqInfos);
                viewFriendRequestList.AddRange(friendRecommendInfos);
            }

			return viewFriendRequestList;
		}
    }

    public List<FriendInfo> FeatherFriendList
    {
        get
        {
            // Rebuilt only when empty. If no entry qualifies, it is rebuilt again on every read.
            if (featherFriendList.Count == 0)
            {
                foreach (var item in WingData.Data.friendsRequestList)
                {
                    // Request entries with state 1 or 3 are skipped.
                    if (item.state == 3 || item.state == 1)
                        continue;
                    
                    FriendInfo friend = new FriendInfo(item, FriendInfoType.FRIEND_GIFT_GET);

                    // Drops gifts whose sender is not in friendRealInfos, since the constructor
                    // could not fill item.
                    if (friend.item == null)
                    {
                        continue;
                    }

                    featherFriendList.Add(friend);
                }

                foreach (var item in WingData.Data.friendsReplyList)
                {
                    // Reply entries with state 2 or 3 are skipped.
                    if (item.state == 2 || item.state == 3)
                        continue;

                    FriendInfo friend = new FriendInfo(item, FriendInfoType.FRIEND_GIFT_ASK);

                    if (friend.item == null)
                    {
                        continue;
                    }
                    featherFriendList.Add(friend);
                }
            }

            return featherFriendList;
        }
        set
        {
            featherFriendList = value;
        }
    }

    public int friendNum
    {
        get
        {
            return friendRealInfos.Count;
        }
    }

    /// <summary>
    /// 更新好友数据
    /// </summary>
    /// <param name="infos">Infos.</param>
    public static void UpdateRealFriendInfos(W2C_FRIEND_LIST infos)
    {
        // Replaces the whole list. Online friends come first, ordered by btScore from highest to
        // lowest. Offline friends follow, ordered by largest lastLogout first.
        FriendLogicData.Data.friendRealInfos.Clear();
        List<FriendInfo> temponLineFriends = new List<FriendInfo>();
        List<FriendInfo> temponNotLineFriends = new List<FriendInfo>();
        foreach (var item in infos.list)
        {
            FriendInfo friendInfo = new FriendInfo();
            friendInfo.type = FriendInfoType.FRIEND_REAL;
            friendInfo.item = item;
			
            if (friendInfo.IsOnline)
            {
                temponLineFriends.Add(friendInfo);
            }
            else
            {
                temponNotLineFriends.Add(friendInfo);
            }
        }
		
        temponLineFriends.Sort((FriendInfo x, FriendInfo y) =>
        {
            return y.item.btScore.CompareTo(x.item.btScore);
        });

        temponNotLineFriends.Sort((FriendInfo x, FriendInfo y) =>
        {
            return y.item.lastLogout.CompareTo(x.item.lastLogout);
        });
		
        FriendLogicData.Data.friendRealInfos.AddRange(temponLineFriends);

        FriendLogicData.Data.friendRealInfos.AddRange(temponNotLineFriends);

    }

    public static void AddFriendRequest(INFO_FRIEND_ITEM info)
    {
        FriendInfo friendInfo = new FriendInfo();
        friendInfo.type = FriendInfoType.FRIEND_REQ;
        friendInfo.item = info;
        FriendLogicData.Data.friendReqInfos.Add(friendInfo);

        // Only the first recommendation with the same pid is removed.
        int index = FriendLogicData.Data.friendRecommendInfos.FindIndex(e => e.item.pid == info.pid);
        if (index != -1)
        {
            GameData.Instance.friendLogicData.friendRecommendInfos.RemoveAt(index);
        }
        EventManager.Instance.TriggerEvent(EventManager.EventType.UpdateFriendRequest);
    }

    public static void AddFriend(INFO_FRIEND_ITEM info)
    {
        FriendInfo friendInfo = new FriendInfo();
        friendInfo.type = FriendInfoType.FRIEND_REAL;
        friendInfo.item = info;
        FriendLogicData.Data.friendRealInfos.Add(friendInfo);

        // Re-sorts the whole list ascending by lastLogout, so entries with 0, the online ones,
        // come before the rest. This does not restore the btScore order set by
        // UpdateRealFriendInfos.
        FriendLogicData.Data.friendRealInfos.Sort((FriendInfo x, FriendInfo y) =>
        {
            return x.item.lastLogout.CompareTo(y.item.lastLogout);
        });
        int index = 0;
        index = FriendLogicData.Data.friendReqInfos.FindIndex(e => e.item.pid == info.pid);
        // UpdateFriendRequest fires only if a matching request was removed. UpdateFriendList fires
        // every time.
        if (index != -1)
        {
            FriendLogicData.Data.friendReqInfos.RemoveAt(index);

            EventManager.Instance.TriggerEvent(EventManager.EventType.UpdateFriendRequest);
        }
        EventManager.Instance.TriggerEvent(EventManager.EventType.UpdateFriendList);
    }

    public static void RemoveFriend(INFO_FRIEND_ITEM info)
    {
        // The list is left unchanged and no event fires when the pid is not present.
        int index = FriendLogicData.Data.friendRealInfos.FindIndex(e => e.item.pid == info.pid);
        if (index != -1)
        {
            FriendLogicData.Data.friendRealInfos.RemoveAt(index);
            EventManager.Instance.TriggerEvent(EventManager.EventType.UpdateFriendList);
        }
    }

    public static FriendInfo GetFriendInfo(int frindid)
    {
        // Returns the first real friend with this pid, or null if none matches.
        FriendInfo info = Data.friendRealInfos.Find((e) => { return e.item.pid == frindid; });
        return info;
    }

    /// <summary>
    /// 可以送翅膀的人
    /// </summary>
    /// <value>The request feather list.</value>
    public static List<FriendInfo> RequestFeatherList
    {
        get
        {
            // Builds a new list on each read, holding real friends whose pid appears as frdId in
            // no entry of WingData's friendsRequestList.
            return Data.friendRealInfos.FindAll((e) => { return !WingData.Data.friendsRequestList.Exists((l) => { return l.frdId == e.item.pid; }); });
        }
    }

}
