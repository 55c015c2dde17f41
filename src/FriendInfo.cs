/*
 * Wraps one friend record, a pending gift request, or both, and derives display values from them.
 * The gift constructor looks the sender up by gift.frdId in FriendLogicData's real-friend list and
 * copies that friend's record. If the sender is not found, item stays null, so only gift-based
 * members are usable on such an instance. The other getters read item for online state, last-login
 * text, avatar and friendship progress, and build localized strings through LanguageRead.TextById
 * with a key and one number.
 */
using System;
using OBRANOR;
using LanveTo;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// INFO_FRIEND_ITEM数据类
/// </summary>
public class FriendInfo {
    public FriendInfoType type;
    public INFO_FRIEND_ITEM item;
    public INFO_REQ_FEATHER gift;

    public FriendInfo() {
    }

    /// <summary>
    /// Leaves item null when gift.frdId matches no entry in friendRealInfos.
    /// </summary>
    public FriendInfo(INFO_REQ_FEATHER _gift, FriendInfoType ftype) {
        type = ftype;
        gift = _gift;
        var friend = FriendLogicData.GetFriendInfo(gift.frdId);
        if (friend != null) {
            item = friend.item;
        }
    }

    public string giftSpriteName
    {
        get{
            // Looks up the gift's configured item and picks a sprite from its icon key, using the
            // default sprite for any unlisted icon.
            R2CfgItem itemInfo = R2CfgItem.dataMap[gift.itemId];
            if (itemInfo == null) return string.Empty;
            switch (itemInfo.icon)
            {
                case "ItemName_10097":
                    return "FriendWinBtnIc124";
                case "ItemName_10098":
                    return "FriendWinBtnIc123";
                case "ItemName_10099":
                    return "FriendWinBtnIc122";
                default:
                    return "FriendWinBtnIc121";
            }

        }
    }

    /// <summary>
    /// 是否在线
    /// </summary>
    public bool IsOnline {
        get {
            // A lastLogout of zero is read as currently online.
            return item.lastLogout == 0;
        }
    }

    /// <summary>
    /// 最后登录时间
    /// </summary>
    public string LastLoginDay {
        get {
            // Whole days since lastOut, bucketed: at least 365 gives years (400 days gives 1 with
            // friend009), at least 30 gives months (65 days gives 2 with friend008), at least 1
            // gives days, and anything under a day is shown as 1 day.
            double temp = Math.Floor(TimeKit.Equation(item.lastLogout).TotalDays);
            int result = 0;
            string score = string.Empty;
            if (temp >= 365) {
                result = (int)temp / 365;
                score = "friend009";
            }else if (temp >= 30) {
                result = (int)temp / 30;
                score = "friend008";
            } else if (temp >= 1) {
                result = (int)temp;
                score = "friend007";
            } else  {
				result = 1;
				score = "friend007";
				}

            return LanguageRead.TextById(score, result);
        }
    }

    public string LastLoginTime
    {
        get {

            TimeSpan timeInfo = TimeKit.Equation(item.lastLogout);
            // Uses absolute days, so the sign of the span does not matter. Above 7 days the value
            // is fixed at 7 with friend031. From 1 to 7 it gives floored days. Under 1 day it
            // gives floored absolute hours, so 0.5 days gives 12. Exactly zero gives an empty
            // string.
            float temp = Mathf.Abs((float)timeInfo.TotalDays);

            if (temp > 7f)
            {
                return LanguageRead.TextById("friend031", 7);
            }
            else if (temp <= 7f && temp >= 1f)
            {
                return LanguageRead.TextById("friend007", Mathf.FloorToInt(temp));
            }
            else if (temp > 0f&&temp<1f)
            {
                return LanguageRead.TextById("friend030", Mathf.Abs(Mathf.FloorToInt((float)timeInfo.TotalHours)));
            }
            return string.Empty;
        }
    }

	public string FriendIconName{
		get{
			R2CfgHero heroInfo=R2CfgHero.dataMap.Get( item.career );

			// modelID is indexed by the friend's sex value cast to int.
			return R2CfgModel.dataMap.Get( heroInfo.modelID[(int)item.sex] ).avatar;
		}
	}

    /// <summary>
    /// 好友亲密度差分比例
    /// </summary>
    public float FriendPtProgress {
        get {
            // Scales friendPt against 200, so 50 points gives 0.25.
            float ptRate = (float)(item.friendPt / 200f);
            
            return ptRate;
        }
    }
}
