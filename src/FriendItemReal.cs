/*
 * Extends the shared friend row with a delete-mode toggle and a mail button. The toggle reports
 * the row's list index to FriendLogic, while UpdateItem sets the toggle from the player ids in
 * GameData's delete set.
 */
using UnityEngine;

/// <summary>
/// A row of the friend list; in delete mode its toggle marks the friend for removal.
/// </summary>
public class FriendItemReal : FriendItemBase
{
    public UIToggle removeFriendToggle;
    public UIButton mailButton;

    public override void OnAwake()
    {
        base.OnAwake();
        removeFriendToggle.gameObject.SetActive(false);
        EventDelegate.Add(removeFriendToggle.onChange, OnRemoveToggle);
        EventDelegate.Add(mailButton.onClick, OnMailClick);
    }

    private void OnRemoveToggle()
    {
        if (friendInfo == null)
            return;
        if (removeFriendToggle.value)
            FriendLogic.ReqAddDeleteFriend(dataIndex);
        else
            FriendLogic.ReqRemoveDeleteFriend(dataIndex);
    }

    private void OnMailClick()
    {
        string name = friendInfo.item.name;
        // The name is copied before the lambda, so the mail window gets the friend shown at the
        // time of the click.
        Singleton<UIManager>.Instance.openWindow<MailWindow>(c => c.ShowMailWindow(name, 1));
    }

    public override void UpdateItem(FriendInfo info, int _dataIndex)
    {
        base.UpdateItem(info, _dataIndex);
        // Rows are reused, so each update resets the toggle by player id rather than keeping an
        // old state.
        removeFriendToggle.value = Singleton<GameData>.Instance.friendLogicData.deleteFriendIds.Contains(info.item.pid);
    }
}
