/*
 * Displays one mercenary queue as a card with three slots that can be focused, expanded for
 * editing and saved. Every enabled node is held in the static ItemList. Clicking a card makes it
 * current, stored in the static CurMercArray, and unfocuses all others. The parent UITable is then
 * laid out again, because focus and edit mode change the card height. The isCur setter switches
 * between the focused and collapsed layouts, and the IsEditing setter sends the slot order when
 * editing ends. InitNode sets the queue data, and UpdateNode redraws after that data changes.
 */
using System;
using System.Collections.Generic;
using OBRANOR.Config;
using LanveTo;
using UnityEngine;

public class MercenaryArrayNode : MonoBehaviour
{
    public static List<MercenaryArrayNode> ItemList = new List<MercenaryArrayNode>();
    public byte index;
    public MercenaryQueueMember queueMember;
    public UIButton EditorBtn;
    public CustomLabel teamIndexLabel;
    public CustomLabel activePowLabel;
    public UISprite BGsprite;
    public Action callback;
    public GameObject ActiveStyle;
    public GameObject UnActiveStyle;
    public GameObject editorTips;
    public GameObject DragTips;
    public bool isCur
    {
        get { return miscur; }
        set
        {
            // isFirst forces the first assignment to run even when it equals the default false, so
            // InitNode always draws a layout.
            if (isCur != value || isFirst)
            {
                isFirst = false;
                miscur = value;
                if (isCur)
                {
                    CurMercArray = this;
                    UpdateUI_Focus();
                    ActiveSlotBoxCollider(true);
                }
                else
                {
                    UpdateUI_LoseFocus();
                    ActiveSlotBoxCollider(false);
                }
            }
        }
    }

    private void ActiveSlotBoxCollider(bool p)
    {
        // Touches the first three slots, so activeSlotList needs at least three entries.
        for (int i = 0; i < 3; i++)
        {
            activeSlotList[i].ActiveBoxCollider(p);
        }
    }

    public static MercenaryArrayNode CurMercArray;
    public bool IsEditing
    {
        get { return mIsEditing; }
        set
        {
            // Only the change from true to false saves. Both focus layouts set IsEditing to false,
            // so leaving edit mode through the mask or by losing focus sends the new order.
            if (mIsEditing && !value)
            {
                //自动保存当前阵列
                SaveCurQue();
            }
            mIsEditing = value;
        }
    }

    void SaveCurQue()
    {

        //三个都空的话就不保存
        if(activeSlotList[0].slotInfo.Ownmercnary == null && activeSlotList[1].slotInfo.Ownmercnary == null && activeSlotList[2].slotInfo.Ownmercnary == null)
        {
            return;
        }


        // One entry for this queue lists the career and status of each occupied slot in display
        // order. Empty slots are skipped, so occupied slots in positions 1 and 3 give two-element
        // lists.
        List<INFO_MERCENARY_SLOT_SEQ> list = new List<INFO_MERCENARY_SLOT_SEQ>();
        INFO_MERCENARY_SLOT_SEQ item = new INFO_MERCENARY_SLOT_SEQ();
        item.queIdx = (byte)curQueID;
        item.slotIdxSeq = new List<short>();
        item.statusSeq = new List<short>();
        for (int i = 0; i < 3; i++)
        {
            if (activeSlotList[i].slotInfo.Ownmercnary != null)
            {
                item.slotIdxSeq.Add((short)activeSlotList[i].slotInfo.career);
                item.statusSeq.Add((short)activeSlotList[i].slotInfo.status);
            }
            // Every slot, empty or not, copies its on-screen position into slotInfo.seq so the
            // local data matches what is sent.
            activeSlotList[i].slotInfo.seq = activeSlotList[i].slotSeq;

        }
        list.Add(item);
        Singleton<MercLogic>.Instance.SendAdjustSlotQueue(((byte)curQueID), list);
    }

    public List<MercSlot> activeSlotList = new List<MercSlot>();

    public UnityEngine.GameObject touchMask;
    private bool mIsEditing = false;
    private bool isFirst = true;
    private bool miscur = false;
    private UITable table;
    public int curQueID;

    void UpdateUI_LoseFocus()
    {
        IsEditing = false;
        ActiveStyle.SetActive(false);
        UnActiveStyle.SetActive(true);
        editorTips.SetActive(false);
        DragTips.SetActive(false);
        BGsprite.spriteName = "T_SillKuang2";
        // Collapsed height is 282, against 438 when focused or editing; the table has to be laid
        // out again after a change.
        BGsprite.height = 282;
        UpdateBaseInfo();
        touchMask.gameObject.SetActive(false);
    }

    void UpdateUI_Focus()
    {
        IsEditing = false;
        ActiveStyle.SetActive(true);
        UnActiveStyle.SetActive(false);
        editorTips.SetActive(true);
        DragTips.SetActive(false);
        BGsprite.spriteName = "T_SillKuang1";
        BGsprite.height = 438;
        UpdateBaseInfo();
        touchMask.gameObject.SetActive(false);
    }

    void UpdateBaseInfo()
    {
        teamIndexLabel.text = curQueID.ToString();
        if (queueMember != null)
        {
            activePowLabel.text = Utils.NumConvert(queueMember.queBtScore);
            UpdateAllSlot(false);
        }
    }

    void UpdateUi_edite()
    {
        IsEditing = true;
        BGsprite.height = 438;
        editorTips.SetActive(false);
        DragTips.SetActive(true);
        touchMask.gameObject.SetActive(true);
        UpdateAllSlot(true);

    }

    void UpdateAllSlot(bool isediting)
    {
        for (int i = 0; i < 3; i++)
        {
            // seq is 1-based: a slot with seq 2 is drawn in the second MercSlot, so the slots
            // appear in their saved order. This needs queueMember to be set and each seq to be
            // between 1 and 3.
            int index = (int)(queueMember.SlotList[i].seq) - 1;
            activeSlotList[index].Show(queueMember.SlotList[i], isediting, CurMercArray == this);

        }
    }




    void Awake()
    {
        //item事件
        UIEventListener.Get(BGsprite.gameObject).onClick = OnItemClick;
        //mask事件
        UIEventListener.Get(touchMask).onClick = OnMaskClick;

        EventDelegate.Add(EditorBtn.onClick, OnEditorBtnClick);
        //func 事件
        for (int i = 0; i < 3; i++)
        {
            activeSlotList[i].EndDrag = OnSlotEndDrag;
            activeSlotList[i].startDrag = OnSlotStarDrag;
        }
    }

    void OnEditorBtnClick()
    {
        // Edit mode needs a queue and is entered only once. The table is laid out again because
        // the card grows.
        if (!IsEditing && queueMember != null)
        {
            UpdateUi_edite();
            table.Reposition();
        }
    }

    private void OnSlotEndDrag(MercSlot obj)
    {
        // The add buttons on all three slots are shown only while a drag is in progress.
        for (int i = 0; i < 3; i++)
        {
            activeSlotList[i].SetAddBtn(false);
        }
    }

    private void OnSlotStarDrag(MercSlot obj)
    {
        for (int i = 0; i < 3; i++)
        {
            activeSlotList[i].SetAddBtn(true);
        }
    }

    void OnMaskClick(GameObject go)
    {
        // Clicking the mask ends editing, which saves through IsEditing, and returns to the
        // focused layout.
        UpdateUI_Focus();
        table.Reposition();
    }

    /// <summary>
    /// Finds the enclosing UITable that the click handlers lay out again after height changes.
    /// </summary>
    void Start()
    {
        //关联
        table = NGUITools.FindInParents<UITable>(transform);
    }

    void OnEnable()
    {
        ItemList.Add(this);
    }

    void OnDisable()
    {
        ItemList.Remove(this);
        // Clears the static current node so it does not keep pointing to this disabled card.
        if (this == CurMercArray)
        {
            CurMercArray = null;
        }
    }

    void OnItemClick(GameObject go)
    {
        // Setting isCur first makes this node CurMercArray, so the loop unfocuses every other
        // enabled node.
        isCur = true;
        for (int i = 0, imax = ItemList.Count; i < imax; i++)
        {
            if (ItemList[i] != CurMercArray)
            {
                ItemList[i].isCur = false;
            }
        }
        table.Reposition();
    }

    //初始化
    public void InitNode(int queid, MercenaryQueueMember que, bool iscur)
    {
        curQueID = queid;
        queueMember = que;
        if (queueMember != null && iscur)
        {
            CurMercArray = this;
        }
        isCur = iscur;
    }
    //更新meritem
    public void UpdateNode()
    {
        // Redraws the focused layout from the current queue data when this node is current.
        if (isCur)
        {
            UpdateUI_Focus();
        }
        if (IsEditing)
        {
            UpdateUi_edite();
        }

    }
}
