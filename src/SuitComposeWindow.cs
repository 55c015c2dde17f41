/*
 * A window with four tabs. Three of them list compose entries taken from the consumable bag for
 * job types 1, 2 and 3; the fourth shows the robbed-record panel instead. The lists are fetched in
 * OnAwake and again on every UpdateCompose event while the window is enabled, and then the
 * selected job tab is redrawn. ShowItems fills a pool of SuitComposeItem rows whose first member
 * is the prefab object itself. It grows the pool when needed, hides leftover rows and repositions
 * the grid a frame later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class SuitComposeWindow : WindowBase
{

    public UIGrid grid;
    public GameObject itemprefab;
    public UIButton BackBtn;
    public GameObject NoneTips;
    public UIToggle wt;
    public UIToggle ht;
    public UIToggle mt;
    public UIToggle rt;
    public GameObject SuiltPanel;
    public GameObject Recorder;
    private UIScrollView sc;
    private List<int[]> warrior;
    private List<int[]> huntsman;
    private List<int[]> Master;

    /// <summary>
    /// Row pool; index 0 is the prefab instance, so the prefab doubles as the first row.
    /// </summary>
    private List<SuitComposeItem> itemlist = new List<SuitComposeItem>();
    public override void OnAwake()
    {
        // The scroll view must sit on the grid's parent, since RePos resets it.
        sc = grid.transform.parent.GetComponent<UIScrollView>();
        base.OnAwake();
        GetData();
        itemlist.Add(itemprefab.GetComponent<SuitComposeItem>());
        EventDelegate.Add(wt.onChange, OnWtChange);
        EventDelegate.Add(ht.onChange, OnHtChange);
        EventDelegate.Add(mt.onChange, OnMtChange);
        EventDelegate.Add(rt.onChange, OnRtChange);
        EventDelegate.Add(BackBtn.onClick, OnBtnClick);
    }

    void OnRtChange()
    {
        if (rt.value)
        {
            Recorder.SetActive(true);
            SuiltPanel.SetActive(false);
        }
    }
    
 /// <summary>
 /// Back button plays sound 1, then opens the main town window and the PVP entrance dialog on top.
 /// </summary>
 void OnBtnClick()
 {
     AudioManager.Instance.PlayAudio(1);
      Singleton<UIManager>.Instance.openWindow<MainTownWindow>();
     Singleton<UIManager>.Instance.openDialogWindow<PVPEntrance>();
 }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateCompose, UpdateAllItem);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateCompose, UpdateAllItem);
    }

    public void SetTab(UIToggle toggle)
    {
        StartCoroutine(DelaySetTab(toggle));
    }

    /// <summary>
    /// Waits until the end of the frame before switching the tab on; Set(true) fires that toggle's
    /// onChange handler.
    /// </summary>
    IEnumerator DelaySetTab(UIToggle toggle)
    {
        yield return new WaitForEndOfFrame();
        toggle.Set(true);
    }

    void UpdateAllItem(params object[] par)
    {
        GetData();
        // With the record tab selected none of these branches run, so the data is refreshed but no
        // list is redrawn.
        if (wt.value) ShowItems(warrior);
        else if (ht.value) ShowItems(huntsman);
        else if (mt.value) ShowItems(Master);
    }

    void OnMtChange()
    {
        if (mt.value)
        {
            ShowItems(Master);
            Recorder.SetActive(false);
            SuiltPanel.SetActive(true);
        }
    }

    void OnHtChange()
    {
        if (ht.value)
        {
            ShowItems(huntsman);
            Recorder.SetActive(false);
            SuiltPanel.SetActive(true);
        }
    }

    void OnWtChange()
    {
        if (wt.value)
        {
            ShowItems(warrior);
            Recorder.SetActive(false);
            SuiltPanel.SetActive(true);
        }
    }

    void GetData()
    {
        warrior = Singleton<GameData>.Instance.consumeItemBagListData.findItemByJobType(1);
        huntsman = Singleton<GameData>.Instance.consumeItemBagListData.findItemByJobType(2);
        Master = Singleton<GameData>.Instance.consumeItemBagListData.findItemByJobType(3);
    }

    void HideAll()
    {
        for (int i = 0; i < itemlist.Count; i++)
        {
            if (itemlist[i].gameObject.activeSelf)
            {
                itemlist[i].gameObject.SetActive(false);
            }
        }
    }

    void ShowItems(List<int[]> eqs)
    {
        // The empty-list tip shows only when this job type has no entries.
        NoneTips.SetActive(eqs.Count <= 0);
        for (int i = 0; i < eqs.Count; i++)
        {
            if (i < itemlist.Count)
            {
                itemlist[i].gameObject.SetActive(true);
            }
            else
            {
                var suit = GameObjectTools.InstantiateToPoint(itemprefab,grid.transform);
                suit.SetActive(true);
                itemlist.Add(suit.GetComponent<SuitComposeItem>());
            }
            itemlist[i].Show(eqs[i]);
        }
        // Hides rows beyond the new count; e.g. a pool of 5 showing 3 entries hides rows 3 and 4.
        for (int i = eqs.Count; i < itemlist.Count; i++)
        {
            itemlist[i].gameObject.SetActive(false);
        }
        StartCoroutine(RePos());
    }

    IEnumerator RePos()
    {
        // Waits one frame, then lays out the grid and returns the scroll view to its start.
        yield return 0;
        grid.Reposition();
        sc.ResetPosition();
    }
}
