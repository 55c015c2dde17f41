/*
 * Lets the player pick mercenaries for an exploration quest from the available list, up to a cap,
 * showing them in rows of five inside a recycling NGUI UIWrapContent. OnAwake builds a fixed pool
 * of row objects. UpdateWindow, which must follow OnAwake, copies the caller's selection into
 * tempSelectMerc and sizes the scroll range. OnUpdateGroups fills each row with its slice of
 * ExploreData.GetAvailableMercs as it scrolls into view. Clicks toggle ids in tempSelectMerc, and
 * CheckLockStatus locks every unselected item once the cap is reached. Confirm writes the list
 * back to ExploreData and closes the window.
 */
using OBRANOR;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 探险佣兵选择窗口
/// </summary>
public class ExploreMercSelectWindow : WindowBase
{
    /// <summary>
    /// Pool of row components that the wrap content recycles while scrolling.
    /// </summary>
    private List<MercItemGroup> mercGroups = new List<MercItemGroup>();
    /// <summary>
    /// Number of mercenary items per row; the row slicing and the scroll range both divide by this.
    /// </summary>
    private int groupLength = 5;
    /// <summary>
    /// Selection cap, set by UpdateWindow; CheckLockStatus compares the selection count against it.
    /// </summary>
    private int maxSelectNum = 1;
    /// <summary>
    /// Working selection of server mercenary ids; it reaches ExploreData only when Confirm is
    /// clicked.
    /// </summary>
    List<short> tempSelectMerc = new List<short>();

    #region private

    private Transform panelRoot
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetTransform(transform, "Offset"); }
    }

    private GameObject ConfirmButton
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "PanelBg/ConfirmButton"); }
    }

    private GameObject MercGroupPrefab
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "MercGroupPrefab"); }
    }

    private UIWrapContent wrapContent
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "Scroll View/WrapContent").GetComponent<UIWrapContent>(); }
    }

    private UIScrollView scrollView
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "Scroll View").GetComponent<UIScrollView>(); }
    }

    #endregion

    public override void OnAwake()
    {
        base.OnAwake();
        ConfirmButton.AddComponent<UIEventListener>().onClick = OnConfirmButtonClick;

        // Seven row objects are built once and reused for any number of mercenaries.
        for (int i = 0; i < 7; ++i)
        {
            GameObject obj_group = Instantiate(MercGroupPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // After reparenting, position and scale are reset so the wrap content lays the row out
            // from a clean local transform.
            obj_group.transform.SetParent(wrapContent.transform);
            obj_group.SetActive(true);
            obj_group.transform.localPosition = Vector3.zero;
            obj_group.transform.localScale = Vector3.one;

            MercItemGroup group = obj_group.GetComponent<MercItemGroup>();
            group.CreateItems(groupLength);

            // Every item in the row gets the same click handler, which finds the clicked item from
            // the GameObject.
            group.mercItems.ForEach(e => { e.gameObject.AddComponent<UIEventListener>().onClick = OnMercItemClick; });
            mercGroups.Add(group);
        }

        wrapContent.onInitializeItem = OnUpdateGroups;
        // Before any data arrives the range is limited to one row.
        wrapContent.minIndex = -1;
    }

    void OnMercItemClick(GameObject go)
    {
        MercenaryItem item = go.GetComponent<MercenaryItem>();

        // 检测是否锁定
        if (item.LockedObj.activeInHierarchy)
        {
            return;
        }

        // Selection is keyed by server id rather than by item, so a choice survives row recycling;
        // UpdateItems receives tempSelectMerc to redraw it.
        short mercId = item.mercInfo.OwnMercanry.InfoFrServer.mercenaryId;
        if (tempSelectMerc.Contains(mercId))
        {
            item.SetSelectStatus(false);
            tempSelectMerc.Remove(mercId);
        }
        else
        {
            item.SetSelectStatus(true);
            tempSelectMerc.Add(mercId);
        }

        CheckLockStatus();
    }

    void OnUpdateGroups(GameObject go, int wrapIndex, int realIndex)
    {
        // Rows extend downward with negative realIndex, so it is negated to get the row number;
        // realIndex -2 gives row 2 and startIndex 10.
        int index = realIndex * -1;
        MercItemGroup group = go.GetComponent<MercItemGroup>();
        if (group == null)
        {
            return;
        }

        int startIndex = index * groupLength;
        List<short> otherMercs = ExploreData.GetAvailableMercs();
        List<short> subMercs = new List<short>();
        // With 12 mercenaries, row 2 takes GetRange(10, 2); row 3 starts at 15 and gets an empty
        // list.
        if (startIndex >= otherMercs.Count)
        {
            subMercs = new List<short>();
        }
        else if (startIndex + groupLength > otherMercs.Count)
        {
            subMercs = otherMercs.GetRange(startIndex, otherMercs.Count - startIndex);
        }
        else
        {
            subMercs = otherMercs.GetRange(startIndex, groupLength);
        }
        group.UpdateItems(subMercs, tempSelectMerc);
    }

    void OnConfirmButtonClick(GameObject go)
    {
        // The selection is written back to ExploreData only here.
        ExploreData.SetCurExploreMerc(tempSelectMerc);
        Singleton<UIManager>.Instance.removeWindowByName(gameObject.name);
    }

    public void UpdateWindow(int maxNum, List<short> selectdMercIds)
    {
        maxSelectNum = maxNum;
        // The ids are copied so that toggling does not change the caller's list before confirm.
        tempSelectMerc.Clear();
        selectdMercIds.ForEach(e => { tempSelectMerc.Add(e); });

        List<short> otherMercs = ExploreData.GetAvailableMercs();
        if (otherMercs.Count == 0)
        {
            wrapContent.minIndex = -1;
        }
        else
        {
            // The lowest row index is the negated row count, e.g. 12 mercenaries / 5 = 2.4,
            // rounded up to 3, giving -3.
            wrapContent.minIndex = (Mathf.CeilToInt(otherMercs.Count / (float)groupLength) * -1);
        }
        // Re-sorts and repositions the pooled rows, so the wrap content refills them from the new
        // data.
        wrapContent.SortAlphabetically();

        // Springs the scroll view back to its start position.
        SpringPanel.Begin(scrollView.gameObject, new Vector3(0, -11, 0), 8f);
        // Locks are applied after a short wait so that the refilled rows already carry their
        // mercInfo.
        StartCoroutine(DelayCheck());
    }

    IEnumerator DelayCheck()
    {
        yield return new WaitForSeconds(0.1f);
        CheckLockStatus();
    }

    void CheckLockStatus()
    {
        // With max 3 and three selected, every other item is locked; deselecting one drops the
        // count to 2 and unlocks all.
        if (tempSelectMerc.Count >= maxSelectNum)
        {
            mercGroups.ForEach(e =>
            {
                e.mercItems.ForEach(c =>
                {
                    if (c.mercInfo == null)
                    {
                        // Empty slots have no mercInfo and are left as they are.
                        return;
                    }

                    short mid = c.mercInfo.OwnMercanry.InfoFrServer.mercenaryId;
                    if (!tempSelectMerc.Contains(mid))
                    {
                        c.SetLockStatus(true);
                    }
                });
            });
        }
        else
        {
            mercGroups.ForEach(e =>
            {
                e.mercItems.ForEach(c => { c.SetLockStatus(false); });
            });
        }
    }
}
