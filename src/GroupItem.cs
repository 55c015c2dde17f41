/*
 * A server group entry whose selection is tracked by a static SelectedItem. Its setter deselects
 * the previous item and selects the new one. Clicking the item toggles its selection and then
 * always reports it through CallBack.
 */
using System;
using OBRANOR;
using UnityEngine;

public class GroupItem : MonoBehaviour
{
    public SpriteSwitch spBg;
    public UILabel GroupName;

    public Action<GroupItem> CallBack;

    bool mSelected;
    public ServerGroup mgroup;

    static GroupItem mSelectedItem;
    public static GroupItem SelectedItem
    {
        get
        {
            return mSelectedItem;
        }
        set
        {
            if(mSelectedItem!=null)
            {
                mSelectedItem.OnSelect(false);
            }

            mSelectedItem = value;

            if (mSelectedItem != null)
            {
                mSelectedItem.OnSelect(true);
            }
        }
    }

    void Awake()
    {
        UIEventListener.Get(spBg.gameObject).onClick += OnItemClick;
        UIEventListener.Get(spBg.gameObject).onPress += OnItemPress;
    }

    void OnItemPress(GameObject go, bool state)
    {
        // An unselected item shows sprite 1 while pressed; otherwise it shows sprite 2, the same
        // sprite OnSelect(false) uses.
        spBg.ChangeSprite((!mSelected && state ? 1 : 2));
    }

    void OnItemClick(GameObject go)
    {
        if (mSelectedItem != this)
        {
            SelectedItem = this;
        }
        else
            SelectedItem = null;
            
        CallBack(this);
    }

    public void UpdateItem(ServerGroup group)
    {
        mgroup = group;
        GroupName.text = group.groupName;
    }

    public void OnSelect(bool selected)
    {
        mSelected = selected;
        spBg.ChangeSprite(selected ? 1 : 2);
    }
}
