/*
 * A slot in a mercenary lineup. It shows the slot's career icon and, when occupied, the mercenary
 * item, and in editing mode it lets the player drag an occupant onto another occupied slot to swap
 * them. Each enabled slot is kept in the static SlotList, and the dragged slot info is one static
 * shared by all slots, so only one drag is tracked at a time. Show sets the editing flag and the
 * slot info and has to run before the drag, drop and button callbacks, which all read slotInfo.
 * The cursor image during a drag is driven through MercenaryArrayWindow.
 */
using Assets.Scripts.R2Core;
using OBRANOR;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MercSlot : MonoBehaviour
{
    /// <summary>
    /// Filled in OnEnable and emptied in OnDisable, so it holds only the active slots;
    /// ResetAllAddBtn walks it.
    /// </summary>
    public static List<MercSlot> SlotList = new List<MercSlot>();
    public UIButton AddBtn;//给空槽位使用的
    public CommEnum.ENUM_MERCENARY slotSeq;//位置编号 对应xls表里做
    public MercenaryItem mItem;
    public GameObject skillButton;
    public new Animation animation;
    public Action<MercSlot> startDrag;
    public Action<MercSlot> EndDrag;
    public Action<MercSlot> OnDropend;//自身拖拽结束后 响应下一个槽位 不为空则交换 空则槽位移动
    public SpriteSwitch career;
    public UIButton ChangeBtn;//给使用排列后的槽位使用的
    public SpriteSwitch bg;

    MercenarySlotInfo mslotInfo;
    bool misEditing;
    /// <summary>
    /// Static, so set by the first OnDrag of any occupied slot while it is null, and cleared by a
    /// swap in OnDrop or by DelayClear.
    /// </summary>
    static MercenarySlotInfo mDraggedInfo;

    public UIDragScrollView dragSc;

    public MercenarySlotInfo slotInfo
    {
        get
        {
            return mslotInfo;
        }
        // The value must not be null, because its career is read before anything else. For an
        // empty slot the mercenary item is hidden; for an occupied slot UpdateSlot refreshes it.
        private set
        {
            mslotInfo = value;

            career.ChangeSprite(value.career);
            if (value.Ownmercnary == null)
            {
                mItem.gameObject.SetActive(false);
            }
            else
            {
                mItem.gameObject.SetActive(true);
                UpdateSlot();
            }

        }
    }

    private void PlayAnimation(bool isdraging)
    {
        // The animation plays only while editing and not dragging; in every other case it is
        // stopped.
        if (animation != null && animation.gameObject.activeSelf)
        {
            if (!isdraging && misEditing)
            {
                animation.Play();
            }
            else
            {
                animation.Stop();
            }

        }
    }

    private void OnEnable()
    {
        SlotList.Add(this);
    }

    private void OnDisable()
    {
        SlotList.Remove(this);
    }

    /// <summary>
    /// AddBtn is shown only for empty slots and ChangeBtn only for occupied ones, and both only
    /// while editing and not dragging. The career icon is shown for an empty slot whenever no drag
    /// is running, whether or not editing is on.
    /// </summary>
    public void SetAddBtn(bool draging)
    {
        if (AddBtn != null)//添加界面的空槽位添加
        {
            AddBtn.gameObject.SetActive(!draging && misEditing && slotInfo.Ownmercnary == null);
        }
        if (ChangeBtn != null)
        {
            ChangeBtn.gameObject.SetActive(!draging && misEditing && slotInfo.Ownmercnary != null);
        }
        career.gameObject.SetActive(!draging && slotInfo.Ownmercnary == null);
    }

    private void UpdateSkillBut()
    {
        skillButton.SetActive(misEditing);
    }
    BoxCollider boxCollider;
    public void ActiveBoxCollider(bool active)
    {
        if (boxCollider == null)
        {
            boxCollider = GetComponent<BoxCollider>();
        }
        boxCollider.enabled = active;
    }
    /// <summary>
    /// misEditing and slotInfo are assigned first because SetAddBtn and PlayAnimation read both.
    /// The scroll drag is disabled while editing, so a drag moves the mercenary instead of
    /// scrolling the list.
    /// </summary>
    public void Show(MercenarySlotInfo slot, bool isediting, bool iscur)
    {
        misEditing = isediting;
        dragSc.enabled = !isediting;
        slotInfo = slot;//显示什么
        // Background sprite 1 marks the current slot and sprite 2 marks any other slot.
        bg.ChangeSprite(iscur ? 1 : 2);
        SetAddBtn(false);
        PlayAnimation(false);
        mItem.setCareerActive(!isediting);
        UpdateSkillBut();
    }
    void Start()
    {
        if (AddBtn != null)
        {
            EventDelegate.Add(AddBtn.onClick, OnAddBtnClick);
            EventDelegate.Add(ChangeBtn.onClick, OnAddBtnClick);
        }
        if (skillButton != null)
        {
            skillButton.AddComponent<UIEventListener>().onClick = OnClickSkillButton;
        }
    }

    void OnAddBtnClick()
    {
        bool isempty = true;
        // While the guide window's slider effect exists, the selection window is not opened.
        GuideWindow window = Singleton<UIManager>.Instance.getWindow<GuideWindow>();
        if (window != null && window.GuideSliderEffectIsExist())
        {
            isempty = false;
        }

        if (isempty)
        {
            Singleton<UIManager>.Instance.openDialogWindow<MercenarySelectWindow>(c =>
            {
                // The selection window is told this slot's queue index and its required career.
                c.InitWindow(slotInfo.queIdx, slotInfo.career);
            });
        }
    }

    private void OnClickSkillButton(GameObject go)
    {
        // A slot without an occupant shows a tip instead of opening the skill view.
        if (slotInfo != null && slotInfo.Ownmercnary != null)
        {
            MercenaryArrayWindow mercenaryArrayWindow = Singleton<UIManager>.Instance.getWindow<MercenaryArrayWindow>();
            mercenaryArrayWindow.ShowMercenarySkill(slotInfo.Ownmercnary.MercInfo);
        }
        else
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Merce_40021"));
        }
    }

    void UpdateSlot()
    {
        if (mslotInfo != null)
        {
            // Reads Ownmercnary without a null check; the slotInfo setter calls this only for
            // occupied slots.
            mItem.Show(mslotInfo.Ownmercnary.MercInfo, true);

        }

    }

    void OnDragStart()
    {
        if (misEditing && mslotInfo.Ownmercnary != null)
        {
            if (startDrag != null)
                startDrag(this);
            PlayAnimation(true);
        }
    }

    void OnDrag(Vector2 delta)
    {
        // Only the first drag event stores the info, because mDraggedInfo must still be null.
        // Click notification is switched to depend on movement, and the item is hidden so that the
        // cursor image stands in for it.
        if (mDraggedInfo == null && mslotInfo.Ownmercnary != null && misEditing)
        {
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
            mDraggedInfo = mslotInfo;
            mItem.gameObject.SetActive(false);
            UpdateCursor();
        }
    }

    void ResetAllAddBtn(bool draging)
    {
        for (int i = 0; i < SlotList.Count; i++)
        {
            SlotList[i].SetAddBtn(draging);
        }
    }

    void OnDragEnd()
    {
        // The clear is deferred to the end of the frame so that OnDrop on the target slot runs
        // first and can consume mDraggedInfo. If the info is still set afterwards, no swap
        // happened and it is put back into this slot.
        StartCoroutine(DelayClear());
    }

    IEnumerator DelayClear()
    {
        yield return new WaitForEndOfFrame();
        if (mDraggedInfo != null)
        {
            slotInfo = mDraggedInfo;
            mDraggedInfo = null;
            UpdateCursor();
        }
        PlayAnimation(false);
        if (EndDrag != null)
            EndDrag(this);
    }

    void OnDrop(GameObject go)
    {
        if (misEditing)
        {
            MercSlot other = go.GetComponent<MercSlot>();
            if (other != null && other.slotInfo.Ownmercnary != null)
            {
                if (slotInfo.Ownmercnary != null)
                {
                    // Here go is the dragged slot and mDraggedInfo holds its info. The dragged
                    // slot receives this slot's info and this slot takes the dragged info.
                    // Clearing mDraggedInfo stops DelayClear from restoring it.
                    var temp = mDraggedInfo;
                    other.slotInfo = slotInfo;
                    slotInfo = temp;
                    mDraggedInfo = null;
                    UpdateCursor();

                }
                else
                {
                    // On a drop onto an empty slot nothing moves; mDraggedInfo stays set, so
                    // DelayClear returns the info to the dragged slot.
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("Merce_40021"));
                }
                PlayAnimation(false);
            }

        }
    }

    void UpdateCursor()
    {
        MercenaryArrayWindow mercenaryArrayWindow = Singleton<UIManager>.Instance.getWindow<MercenaryArrayWindow>();
        // The cursor shows this slot's mercenary only while a drag is tracked; otherwise it is
        // hidden.
        if (mDraggedInfo != null && mItem != null)
        {
            mercenaryArrayWindow.ShowCursorItem(true, mItem.mercInfo);
        }
        else
        {
            mercenaryArrayWindow.ShowCursorItem(false, null);
        }
    }
}
