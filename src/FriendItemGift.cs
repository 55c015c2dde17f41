/*
 * One row of the gift list, showing either a reply or a collect button depending on the entry
 * type, a friend-point meter and the gift's feather sprite. The button handlers read the shared
 * feather friend list again at dataIndex at click time, so they act on whatever entry now sits at
 * that index.
 */
using UnityEngine;

public class FriendItemGift : FriendItemBase
{
    public UIButton replyButton;
    public UIButton getButton;
    public FriendPtView friendptView;
    public UISprite featherSprite;

    public override void OnAwake()
    {
        base.OnAwake();
        EventDelegate.Add(replyButton.onClick, OnReplyButtonClick);
        EventDelegate.Add(getButton.onClick, OnGetButtonClick);
    }
    void OnReplyButtonClick()
    {
        Singleton<WingLogic>.Instance.SendReplyFeather(FriendLogicData.Data.FeatherFriendList[dataIndex].gift.frdId);
    }
    void OnGetButtonClick()
    {
        Singleton<WingLogic>.Instance.SendReceiveFeather(FriendLogicData.Data.FeatherFriendList[dataIndex].gift.frdId, FriendLogicData.Data.FeatherFriendList[dataIndex].gift.itemId);
    }
    /// <summary>
    /// Both buttons are hidden first, so a recycled row never keeps the button of the entry it
    /// showed before; types other than ask and get show neither.
    /// </summary>
    public override void UpdateItem(FriendInfo info, int _dataIndex)
    {
        base.UpdateItem(info, _dataIndex);

        replyButton.gameObject.SetActive(false);
        getButton.gameObject.SetActive(false);
        switch (info.type)
        {
            case FriendInfoType.FRIEND_GIFT_ASK:
                replyButton.gameObject.SetActive(true);
                break;
            case FriendInfoType.FRIEND_GIFT_GET:
                getButton.gameObject.SetActive(true);
                break;
        }

        friendptView.SetView(info.FriendPtProgress);
        featherSprite.spriteName = info.giftSpriteName;
    }
}
