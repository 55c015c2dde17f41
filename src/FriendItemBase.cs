using UnityEngine;

/// <summary>
/// What every friend row shows: name, head, fight score and when the friend was last online. A
/// tap on the head opens the friend's equipment.
/// </summary>
public class FriendItemBase : MonoBehaviour
{
    public UILabel nameLabel;
    public UISprite iconSprite;
    public UILabel scoreLabel;
    public UILabel lastLoginLabel;
    public GameObject onlineMark;

    protected FriendInfo friendInfo;
    /// <summary>Position of the shown entry in its list, set by UpdateItem.</summary>
    protected int dataIndex;

    void Awake()
    {
        OnAwake();
    }

    public virtual void OnAwake()
    {
        UIEventListener.Get(iconSprite.gameObject).onClick = OnIconClick;
    }

    private void OnIconClick(GameObject go)
    {
        if (friendInfo == null || friendInfo.item == null)
            return;
        int pid = friendInfo.item.pid;
        Singleton<UIManager>.Instance.openDialogWindow<FriendEquipWindow>(w => w.SetPlayerUID(pid));
    }

    public virtual void UpdateItem(FriendInfo info, int _dataIndex)
    {
        friendInfo = info;
        dataIndex = _dataIndex;
        if (info.item == null)
            return;
        nameLabel.text = info.item.name;
        iconSprite.spriteName = info.FriendIconName;
        scoreLabel.text = info.item.btScore.ToString();
        onlineMark.SetActive(info.IsOnline);
        lastLoginLabel.text = info.IsOnline ? string.Empty : info.LastLoginTime;
    }
}
