/*
 * Drives the feather-gift tab of the friend window, showing the shared feather friend list through
 * six recycled rows that are filled as they scroll into view. UpdateWindow sets how far the wrap
 * can scroll from the list count, and OnUpdateGiftFriendItem turns each wrap callback into a list
 * index and fills or hides a row. The give and collect buttons start coroutines that work through
 * the list one friend at a time, each guarded by its own busy flag so only one pass of each kind
 * runs at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendGiftWindow : MonoBehaviour
{
    public UILabel giveLabel;
    public UILabel receiveLabel;
    public UIButton collectButton;
    public UIButton giveButton;
    public UIWrapContent wrapContent;
    public GameObject giftFriendItemSource;
    public GameObject nogifthint;

    /// <summary>
    /// Row components in the order they were created, indexed by the wrapIndex the wrap content
    /// reports.
    /// </summary>
    List<FriendItemGift> giftFriendItemList = new List<FriendItemGift>();

    /// <summary>
    /// Set while ReplyAll runs, so repeated clicks on the give button start no second pass.
    /// </summary>
    bool isreplying;
    /// <summary>
    /// Set while CollectAll runs, so repeated clicks on the collect button start no second pass.
    /// </summary>
    bool iscollecting;
   
    void Awake()
    {
        EventDelegate.Add(collectButton.onClick, OnCollectButtonClick);
        EventDelegate.Add(giveButton.onClick, OnGiveButtonClick);

        // Rows must exist before the callback is assigned, because the callback indexes
        // giftFriendItemList by wrapIndex.
        BuildList();
        wrapContent.onInitializeItem = OnUpdateGiftFriendItem;
    }
    void BuildList()
    {
        for (int i = 0; i < 6; i++)
        {
            GameObject itemObj = GameObject.Instantiate(giftFriendItemSource, Vector3.zero, Quaternion.identity) as GameObject;
            itemObj.transform.SetParent(wrapContent.transform);
            itemObj.transform.localScale = Vector3.one;
            // Names sort alphabetically in creation order only while i stays single-digit, which
            // keeps the sorted children lined up with giftFriendItemList.
            itemObj.name = "fitem" + i;
            FriendItemGift itemS = itemObj.GetComponent<FriendItemGift>();
            giftFriendItemList.Add(itemS);
        }
        wrapContent.SortAlphabetically();
    }
    /// <summary>
    /// The two counter labels are refreshed on every row callback, so they follow the wing counters
    /// whenever the list repositions.
    /// </summary>
    void OnUpdateGiftFriendItem(GameObject go, int wrapIndex, int realIndex)
    {
        giveLabel.text = LanguageRead.TextById("friend016", WingData.ReplyFeatherTimes, WingData.ReplyFeatherMax);
        receiveLabel.text = LanguageRead.TextById("friend017", WingData.GetFeatherTimes, WingData.GetFeatherMax);
      
        int count = FriendLogicData.Data.FeatherFriendList.Count;

        // The wrap is scrolled with negative real indices, so negating gives the data index, e.g.
        // realIndex -3 reads list entry 3; positive real indices are ignored.
        int dataIndex = realIndex * -1;
        if (dataIndex < 0)
        {
            return;
        }

        // minIndex is -count, so realIndex can reach -count and give dataIndex == count; such
        // rows, and any past the end, are hidden instead of filled.
        if (dataIndex >= count)
        {
            giftFriendItemList[wrapIndex].gameObject.SetActive(false);
        }
        else
        {
            FriendInfo itemInfo = FriendLogicData.Data.FeatherFriendList[dataIndex];
            giftFriendItemList[wrapIndex].gameObject.SetActive(true);
            giftFriendItemList[wrapIndex].UpdateItem(itemInfo, dataIndex);
        }
    }

    void OnGiveButtonClick()
    {
        if (isreplying)
        {
            return;
        }
        StartCoroutine(ReplyAll());
    }
    /// <summary>
    /// Sends one reply per pending ask, half a second apart, and stops when no unanswered ask is
    /// left or the reply limit is reached.
    /// </summary>
    IEnumerator ReplyAll()
    {
        isreplying = true;
        // Friend IDs already replied to in this pass, so an entry still in the list before the
        // server update is not sent twice.
        List<FriendInfo> sent = new List<FriendInfo>();

        while(true)
        {
            // Only FRIEND_GIFT_ASK entries whose frdId is not in sent are eligible; the first of
            // them is taken each round.
            List<FriendInfo> finfos = FriendLogicData.Data.FeatherFriendList.FindAll(e => e.type == FriendInfoType.FRIEND_GIFT_ASK && !sent.Exists(s => s.gift.frdId == e.gift.frdId));
            if(finfos.Count == 0)
            {
                // This tip also appears when a pass ends because every ask has been answered.
                TipsManager.Instance.ShowTips(LanguageRead.TextById("friend029"), R2Color.R2_Red);
                break;
            }
            FriendInfo finfo = finfos[0];

            Singleton<WingLogic>.Instance.SendReplyFeather(finfo.gift.frdId);
            sent.Add(finfo);

            yield return new WaitForSeconds(0.5f);

            // Checked after the wait, so at least one reply is sent before the limit can stop the
            // loop.
            if (!WingData.CanReplyFeather)
            {
                break;
            }
        }

        isreplying = false;

    }
    void OnCollectButtonClick()
    {
        if (iscollecting)
        {
            return;
        }
        StartCoroutine(CollectAll());
    }
    /// <summary>
    /// Works like ReplyAll but over FRIEND_GIFT_GET entries, sending the friend ID and item ID, and
    /// stops when CanGetFeather turns false.
    /// </summary>
    IEnumerator CollectAll()
    {
        iscollecting = true;
        List<FriendInfo> sent = new List<FriendInfo>();

        while (true)
        {
            List<FriendInfo> finfos = FriendLogicData.Data.FeatherFriendList.FindAll(e => e.type == FriendInfoType.FRIEND_GIFT_GET && !sent.Exists(s => s.gift.frdId == e.gift.frdId));
            if(finfos.Count == 0)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("friend029"), R2Color.R2_Red);
                break;
            }
            FriendInfo finfo = finfos[0];

            Singleton<WingLogic>.Instance.SendReceiveFeather(finfo.gift.frdId, finfo.gift.itemId);
            sent.Add(finfo);

            yield return new  WaitForSeconds(0.5f);
            
            if (!WingData.CanGetFeather)
            {
                break;
            }
        }

        iscollecting = false;
    }
    
    /// <summary>
    /// Call after FeatherFriendList changes: it shows the empty hint on zero entries and sets
    /// minIndex to -count, e.g. 4 entries give minIndex -4, before re-sorting so rows refill.
    /// </summary>
    public void UpdateWindow()
    {
        int count = FriendLogicData.Data.FeatherFriendList.Count;
        nogifthint.SetActive(count == 0);
        wrapContent.minIndex = count * -1;
        wrapContent.SortAlphabetically();
    }
    /// <summary>
    /// Unhooks the same handlers added in Awake.
    /// </summary>
    void OnDestroy()
    {
        EventDelegate.Remove(collectButton.onClick, OnCollectButtonClick);
        EventDelegate.Remove(giveButton.onClick, OnGiveButtonClick);
    }
   
}
