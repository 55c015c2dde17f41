using UnityEngine;

/// <summary>
/// A row of the request list: a player who asked to be friends (accept) or a recommended player
/// (send a request).
/// </summary>
public class FriendItemRequest : FriendItemBase
{
    public UIButton acceptButton;
    public UIButton addButton;

    public override void OnAwake()
    {
        base.OnAwake();
        EventDelegate.Add(acceptButton.onClick, () => FriendLogic.ReqFriendAccept(friendInfo.item.pid));
        EventDelegate.Add(addButton.onClick, () => FriendLogic.ReqFriendRequest(friendInfo.item.pid));
    }

    public override void UpdateItem(FriendInfo info, int _dataIndex)
    {
        base.UpdateItem(info, _dataIndex);
        acceptButton.gameObject.SetActive(info.type == FriendInfoType.FRIEND_REQ);
        addButton.gameObject.SetActive(info.type == FriendInfoType.FRIEND_RECOMMEND);
    }
}
