/*
 * Shows the hell box rewards: each time the window opens, it asks hellData for the box award list
 * and adds one RewardItem row per entry under rewardGrid.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using UnityEngine;

public class HellBoxPreviewWindow : WindowBase
{
    public GameObject rewardItemPrefab;

    public UIGrid rewardGrid;


    public override void OnWindowOpened()
    {
        base.OnWindowOpened();

        UpdateBoxPreview();
    }

    public override void OnBeginCloseWindow()
    {
        base.OnBeginCloseWindow();
    }

    public void UpdateBoxPreview()
    {
        List<HellAward> hellBoxAwardList = Singleton<GameData>.Instance.hellData.GetHellBoxAwardList();

        for (int i = 0; i < hellBoxAwardList.Count; ++i)
        {
            AddRewardItem(hellBoxAwardList[i], rewardGrid.transform);
        }
    }

    /// <summary>
    /// The clone is parented first, then activated, and its scale is reset to one. UpdateInfo gets
    /// the item id and count with three fixed flags, matching HellWindow.AddRewardItem.
    /// </summary>
    private void AddRewardItem(HellAward info, Transform parent)
    {
        GameObject o = UnityEngine.Object.Instantiate<GameObject>(rewardItemPrefab);
        o.transform.SetParent(parent);
        o.SetActive(true);
        o.transform.localScale = Vector3.one;
        RewardItem item = o.GetComponent<RewardItem>();
        item.UpdateInfo(info.itemId, info.itemNum, false, true, false);
    }

}
