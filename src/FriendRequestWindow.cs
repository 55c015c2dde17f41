/*
 * Drives the friend request tab: a search box that sends a friend request or accepts one by player
 * ID, a button that clears pending requests, and six recycled rows over ViewFriendRequestList.
 * Rows map from the wrap's negative real index to a list index as in the other friend lists, and
 * UpdateWindow sets the scroll range from the list count.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendRequestWindow : MonoBehaviour
{
    public UIInput searchIDInput;
    public UIButton searchButton;
    public UIButton sweepButton;

    public UIWrapContent wrapContent;
    public GameObject requestFriendItemSource;

    List<FriendItemRequest> requestFriendItemList = new List<FriendItemRequest>();
    
    void Awake()
    {
       
        EventDelegate.Add(searchButton.onClick, OnSearchButtonClick);
        EventDelegate.Add(sweepButton.onClick, OnSweepButtonClick);

        BuildList();
        wrapContent.onInitializeItem = OnUpdateRequestFriendItem;

        searchIDInput.defaultText = LanguageRead.TextById("friend003");
    }
    void BuildList()
    {
        for (int i = 0; i < 6; i++)
        {
            GameObject itemObj = GameObject.Instantiate(requestFriendItemSource, Vector3.zero, Quaternion.identity) as GameObject;
            itemObj.transform.SetParent(wrapContent.transform);
            itemObj.transform.localScale = Vector3.one;
            itemObj.name = "fitem" + i;
            FriendItemRequest itemS = itemObj.GetComponent<FriendItemRequest>();
            
            requestFriendItemList.Add(itemS);
        }
        wrapContent.SortAlphabetically();
    }
  
    /// <summary>
    /// dataIndex is -realIndex; positive real indices are skipped and indices at or past the count
    /// hide the row.
    /// </summary>
    void OnUpdateRequestFriendItem(GameObject go, int wrapIndex, int realIndex)
    {
        int count = Singleton<GameData>.Instance.friendLogicData.ViewFriendRequestList.Count;

        int dataIndex = realIndex * -1;
        if (dataIndex < 0)
        {
            return;
        }

        if (dataIndex >= count)
        {
            requestFriendItemList[wrapIndex].gameObject.SetActive(false);           
        }
        else
        {
            FriendInfo itemInfo = Singleton<GameData>.Instance.friendLogicData.ViewFriendRequestList[dataIndex];
            requestFriendItemList[wrapIndex].gameObject.SetActive(true);
            requestFriendItemList[wrapIndex].UpdateItem(itemInfo, dataIndex);
        }
    }

    void OnSearchButtonClick()
    {     
        ReqAddPlayer(searchIDInput.value);   	
    }
    /// <summary>
    /// Checks run in order: empty input, a failed number parse, the player's own ID, an existing
    /// friend, an incoming request from that player, and only then a new friend request.
    /// </summary>
    void ReqAddPlayer(string content)
    {
        int playerId = 0;
       
        if (string.IsNullOrEmpty(content))
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("friend011"),R2Color.R2_Red);
            return;
        }
        try
        {
            // Convert.ToInt32 throws on text that is not a number or does not fit in an int, e.g.
            // "12a" or "99999999999", and either case shows the same tip.
            playerId = System.Convert.ToInt32(content);
        }
        catch
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("friend010"),R2Color.R2_Red);
            return;
        }
        // Only the first matching branch runs, so entering one's own ID never sends a request.
        if (playerId == Singleton<GameData>.Instance.playerData.iAccId)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("friend015"), R2Color.R2_Red);
        }
        else if (Singleton<GameData>.Instance.friendLogicData.friendRealInfos.Exists(e => e.item.pid == playerId))
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("friend012"), R2Color.R2_Red);
        }
        else if (Singleton<GameData>.Instance.friendLogicData.friendReqInfos.Exists(e => e.item.pid == playerId))//如果在申请好友列表中，回复加好友
        {
            FriendLogic.ReqFriendAccept(playerId);
        }
        else
        {
            FriendLogic.ReqFriendRequest(playerId);
        }
    }

    void OnSweepButtonClick()
    {
        FriendLogic.ReqFriendClearReqs();
    }

    /// <summary>
    /// Sets minIndex to -count and re-sorts; this tab has no empty-list hint.
    /// </summary>
    public void UpdateWindow()
    {
        int count = Singleton<GameData>.Instance.friendLogicData.ViewFriendRequestList.Count;

        wrapContent.minIndex = count * -1;
        wrapContent.SortAlphabetically();
    }

    void OnDestroy()
    {
        EventDelegate.Remove(searchButton.onClick, OnSearchButtonClick);
        EventDelegate.Remove(sweepButton.onClick, OnSweepButtonClick);
    }

}
