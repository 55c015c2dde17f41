/*
 * Lists the owned mercenaries of one career so the player can pick one for a queue slot.
 * InitWindow stores the queue id and starts a coroutine. The coroutine hides the old items, reuses
 * or clones items, and preselects the one holding the mercenary already in that slot. It
 * repositions the grid after a fixed update. Clicking an item moves the selection, and Confirm
 * sends a switch request before closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameDefine;


public class MercenarySelectWindow : WindowBase 
{
    public UIGrid mGrid;
    public MercenaryItem mercItemBase;

    MercenaryItem curMItem = null;  //当前选中面板
    MercenarySlotInfo curSlotInfo = null;  //当前存储的雇佣兵面板、
    byte career = 0;     //职业类型
    int curQueId = 0;  //当前队伍面板

    List<MercenaryItem> mItemList = new List<MercenaryItem>();
    public MercenarySelectWindow()
    {
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "CloseButton":
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
            case "ConfirmButton":
                if (curMItem != null)
                {
                    // The queue id is narrowed to byte and the mercenary id to short for the
                    // request.
                    Singleton<MercLogic>.Instance.SendMercenarySwitch((byte)curQueId, (short)curMItem.mercInfo.mercBase.mercenaryID);
                }
                // The window closes even when nothing is selected.
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
        }
    }

    public void InitWindow(int queID, int career)
    {
        curQueId = queID;
        
        // Clearing the selection stops a choice from an earlier opening being sent when this slot
        // has no preselected mercenary.
        curMItem = null;
        StartCoroutine(BuildItemList(queID, career));
    }

    void ClearMercenaryItemList()
    {
        for (int i = 0; i < mItemList.Count; i++)
        {
            mItemList[i].gameObject.SetActive(false);
        }
    }


    IEnumerator BuildItemList(int queid,int career)
    {
        ClearMercenaryItemList();

        MercenaryQueueMember queu = Singleton<GameData>.Instance.mercenaryData.FindMercenaryQueueMember(queid);
        // Career is a 1-based index into SlotList: career 1 reads slot 0. If the queue is missing,
        // nothing is preselected.
        curSlotInfo = queu == null ? null : queu.SlotList[career - 1];
        
        List<OwnMercnary> ownMercInfos = Singleton<GameData>.Instance.mercenaryData.FiltrateOwnMer((ENUM_CAREER)career);

        for (int i = 0, max=ownMercInfos.Count; i < max; i++)
        {
            // Items are pooled. Existing items are reused and clones are added only beyond the
            // pool. Pool items past the new count stay hidden.
            if (i < mItemList.Count)
            {
                mItemList[i].gameObject.SetActive(true);
                mItemList[i].Show(ownMercInfos[i].MercInfo, true);
                // Matching compares the owned-mercenary entries themselves.
                if (curSlotInfo != null && curSlotInfo.Ownmercnary == ownMercInfos[i])
                {
                    curMItem = mItemList[i];
                    mItemList[i].SetSelectStatus(true);
                }
                else
                {
                    mItemList[i].SetSelectStatus(false);
                }
            }
            else
            {
                MercenaryItem mItem = Instantiate(mercItemBase) as MercenaryItem;
                mItem.transform.SetParent(mGrid.transform);
                mItem.transform.localScale = Vector3.one;
                mItem.gameObject.SetActive(true);
                mItem.Show(ownMercInfos[i].MercInfo, true);
                // Only clones get the callback here. Reused items keep the one they were given
                // when created.
                mItem.Callback = OnSelectItem;
                mItemList.Add(mItem);

                if (curSlotInfo != null && curSlotInfo.Ownmercnary == ownMercInfos[i])
                {
                    curMItem = mItem;
                    mItem.SetSelectStatus(true);
                }
                else
                {
                    mItem.SetSelectStatus(false);
                }
            }
        }

        // Repositioning waits until after the next fixed update.
        yield return new WaitForFixedUpdate();
        
        mGrid.Reposition();
    }

    void OnSelectItem(MercenaryItem mItem)
    {
        if (mItem == null)
            return;

        // Clicking the selected item again keeps it selected; selection cannot be toggled off.
        if (mItem == curMItem)
            return;

        // Every pooled item is cleared, hidden ones too.
        for (int i = 0; i < mItemList.Count; i++)
        {
            mItemList[i].SetSelectStatus(false);
        }

        curMItem = mItem;
        mItem.SetSelectStatus(true);
     }
}
