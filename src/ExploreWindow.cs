/*
 * Drives an expedition screen with two tabbed scroll lists, one for quests waiting to be taken and
 * one for quests under way. On awake it fills each UIWrapContent with five pooled rows and hooks
 * up the wrap callbacks, the refresh button and the tab toggles. It also registers for
 * UpdateExploreInfo and sends a first info request. When that event fires, UpdateWindow rewrites
 * the labels, sets each list's minIndex from the counts in ExploreData.Data.exploreInfo and resets
 * both lists; the wrap callbacks then turn each row's negative realIndex into a list position.
 * DoUpdate shows the refresh countdown each frame, and doDestroy unregisters the event and runs
 * CloseAction.
 */
using OBRANOR;
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using LanveTo;
using UnityEngine;

public class ExploreWindow : WindowBase
{
    /// <summary>
    /// Filled from the toggles under PanelTop/TAB. A toggle's position in this list picks the tab
    /// in OnToggleValueChange: 0 for waiting quests and 1 for quests under way.
    /// </summary>
    private List<UIToggle> exploreToggles;

    public GameObject questHintLabel;
    public GameObject inQuestHintLabel;

    /// <summary>
    /// Invoked from doDestroy after the event is unregistered. PVEEntrance sets it so that the
    /// entrance reopens when this window goes away.
    /// </summary>
    public Action CloseAction;

    /// <summary>
    /// This property and the ones below look up their object by path every time they are read.
    /// Nothing is cached, so a renamed child breaks every access.
    /// </summary>
    private Transform panelRoot
    {
        get { return U3DUtils.GetTransform (transform, "Offset"); }
    }

    private UILabel ableMercNumLabel
    {
        get { return U3DUtils.GetObject (panelRoot, "PanelCenter1/MercNumTitle/Label").GetComponent<UILabel> (); }
    }

    private GameObject refreshButton
    {
        get { return U3DUtils.GetObject (panelRoot, "PanelCenter1/RefreshButton"); }
    }

    private UILabel refreshTimeLabel
    {
        get { return U3DUtils.GetObject (panelRoot, "PanelCenter1/RefreshButton/Label").GetComponent<UILabel> (); }
    }

    private UILabel inQuestLabel {
        get { return U3DUtils.GetObject (panelRoot, "PanelTop/TAB/Tab2_Button/Label").GetComponent<UILabel>(); }
    }

    private UIScrollView questScrollView
    {
        get { return U3DUtils.GetObject (panelRoot, "PanelCenter1/Scroll View").GetComponent<UIScrollView> (); }
    }

    private UIScrollView inQuestScrollView
    {
        get { return U3DUtils.GetObject (panelRoot, "PanelCenter2/Scroll View").GetComponent<UIScrollView> (); }
    }

    private UIWrapContent questWrap
    {
        get
        {
            return U3DUtils.GetObject (panelRoot, "PanelCenter1/Scroll View/WrapContent")
                    .GetComponent<UIWrapContent> ();
        }
    }

    private UIWrapContent inQuestWrap
    {
        get
        {
            return U3DUtils.GetObject (panelRoot, "PanelCenter2/Scroll View/WrapContent")
                    .GetComponent<UIWrapContent> ();
        }
    }

    private GameObject questItemPrefab
    {
        get { return U3DUtils.GetObject (panelRoot, "PanelCenter1/QuestPrefab"); }
    }

    private GameObject inQuestItemPrefab
    {
        get { return U3DUtils.GetObject (panelRoot, "PanelCenter2/InQuestPrefab"); }
    }

    public override void OnAwake ()
    {
        base.OnAwake ();

        // Five rows per list are made from the prefabs. The wrap reuses these rows as the view
        // scrolls instead of making one row per quest.
        for (int i = 0; i < 5; i++)
        {
            GameObject questItem =
                    Instantiate (questItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            questItem.transform.SetParent (questWrap.transform);
            questItem.transform.localPosition = Vector3.zero;
            questItem.transform.localScale = Vector3.one;
            questItem.SetActive (true);

            GameObject inQuestItem =
                    Instantiate (inQuestItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            inQuestItem.transform.SetParent (inQuestWrap.transform);
            inQuestItem.transform.localPosition = Vector3.zero;
            inQuestItem.transform.localScale = Vector3.one;
            inQuestItem.SetActive (true);
        }

        questWrap.onInitializeItem = OnUpdateQuest;
        inQuestWrap.onInitializeItem = OnUpdateInQuest;

        // This is set before any info has arrived. UpdateWindow replaces it with a bound taken
        // from the real counts.
        questWrap.minIndex = -10;
        inQuestWrap.minIndex = -10;

        // A new UIEventListener component is added here, and its onClick is assigned rather than
        // appended to.
        refreshButton.gameObject.AddComponent<UIEventListener>().onClick = OnRefreshButtonClick;

        exploreToggles = new List<UIToggle>(U3DUtils.GetObject(panelRoot, "PanelTop/TAB").GetComponentsInChildren<UIToggle>());
        exploreToggles.ForEach(e => EventDelegate.Add(e.onChange, OnToggleValueChange));

        // The same handler is unregistered in doDestroy, so the pair must stay matched.
        Singleton<EventManager>.Instance.RegisterEvent (EventManager.EventType.UpdateExploreInfo, ExploreInfoUpdateHandler);

        // The first request is sent with 0, while the refresh button sends 1. Nothing is shown
        // until UpdateExploreInfo fires and UpdateWindow runs.
        ExploreLogic.ReqMerExploreInfo (0);
    }

    private void OnRefreshButtonClick (GameObject go)
    {
        ExploreLogic.ReqMerExploreInfo (1);
    }

    private void OnUpdateInQuest (GameObject go, int wrapIndex, int realIndex)
    {
        // minIndex is negative, so rows are laid out with realIndex 0, -1, -2 and so on. Negating
        // it gives the list position; for example, realIndex -2 shows taskDo[2].
        int index = realIndex * -1;
        // Rows past the end of taskDo are hidden. The one exception is the row at index ==
        // taskDo.Count when ExploreData.IsNeedExpand is true, which shows the unlock entry.
        if (ExploreData.Data.exploreInfo == null || ExploreData.Data.exploreInfo.taskDo.Count <= index)
        {
            if (ExploreData.IsNeedExpand
                    && index == ExploreData.Data.exploreInfo.taskDo.Count)
            {
                go.SetActive (true);
                ExploreInQuestItem item = go.GetComponent<ExploreInQuestItem>();
                item.UpdateUnlockItem ();

            }
            else
            {
                go.SetActive (false);
            }
            return;
        }

        ExploreInQuestItem questItem = go.GetComponent<ExploreInQuestItem> ();

        go.SetActive (true);
		// The row is made visible at once, but its content is filled at the end of the frame by
		// the coroutine below.
		StartCoroutine (DelayUpdateInQusetItem (questItem, index));
    }

	/// <summary>
	/// The coroutine waits for the end of the frame and updates the row only if it is still active
	/// in the hierarchy. A row hidden by a later callback in the same frame is therefore not
	/// filled.
	/// </summary>
	IEnumerator DelayUpdateInQusetItem(ExploreInQuestItem item, int index)
	{
		yield return new WaitForEndOfFrame();
		if (item.gameObject.activeInHierarchy)
		{
			item.UpdateItem(index);
		}
	}

    private void OnUpdateQuest (GameObject go, int wrapIndex, int realIndex)
    {
        // This uses the same negation as the in-quest list, but against taskWait, and it has no
        // extra unlock row.
        int index = realIndex * -1;
        if (ExploreData.Data.exploreInfo == null || ExploreData.Data.exploreInfo.taskWait.Count <= index)
        {
            go.SetActive (false);
            return;
        }

        ExploreQuestItem questItem = go.GetComponent<ExploreQuestItem> ();
        go.SetActive (true);
        questItem.UpdateItem (index);
    }

    private void OnToggleValueChange ()
    {
        // FindIndex takes the first toggle whose value is on. If none is on, the method returns
        // without doing anything.
        var index = exploreToggles.FindIndex (e => e.value == true);
        if (index == -1)
        {
            return;
        }
        // Switching tab re-sorts that list's rows and springs its scroll view back to the same
        // offset UpdateWindow uses for it.
        switch (index)
        {
            case 0:
                questWrap.SortAlphabetically ();
                SpringPanel.Begin (questScrollView.gameObject, new Vector3 (0, -2, 0), 8);
                break;
            case 1:
                inQuestWrap.SortAlphabetically ();
                SpringPanel.Begin (inQuestScrollView.gameObject, new Vector3 (0, 236, 0), 8);
                break;
        }
    }

    public override void OnWindowOpened ()
    {
        base.OnWindowOpened ();
    }

    private void ExploreInfoUpdateHandler (params object[] par)
    {
        UpdateWindow ();
    }

    public override void doDestroy ()
    {
        base.doDestroy ();

        Singleton<EventManager>.Instance.UnRegisterEvent (EventManager.EventType.UpdateExploreInfo, ExploreInfoUpdateHandler);

        if (CloseAction != null)
        {
            CloseAction ();
        }
    }

    /// <summary>
    /// This method reads ExploreData.Data.exploreInfo without a null check. Unlike the wrap
    /// callbacks and DoUpdate, it needs the info to be present.
    /// </summary>
    public void UpdateWindow ()
    {
        ableMercNumLabel.text = LanguageRead.TextById("mercenaryexpedition1004", ExploreData.GetAvailableMercs().Count);
        inQuestLabel.text = LanguageRead.TextById("mercenaryexpedition1003", ExploreData.Data.exploreInfo.taskDo.Count,
            ExploreData.Data.exploreInfo.taskDoMax);
        questHintLabel.SetActive(ExploreData.Data.exploreInfo.taskWait.Count == 0);
        inQuestHintLabel.SetActive(ExploreData.Data.exploreInfo.taskDo.Count == 0);

        // The lower bound is minus the list count. With 3 waiting quests, minIndex becomes -3; an
        // empty list gives -1 rather than 0.
        questWrap.minIndex = ExploreData.Data.exploreInfo.taskWait.Count != 0 ? ExploreData.Data.exploreInfo.taskWait.Count * -1 : -1;
        inQuestWrap.minIndex = ExploreData.Data.exploreInfo.taskDo.Count != 0 ? ExploreData.Data.exploreInfo.taskDo.Count * -1 : -1;

        // When taskDo is full, the bound moves one row further, so 5 of 5 gives -6. This makes
        // index 5 reachable, the position OnUpdateInQuest can use for the unlock entry.
        if (ExploreData.Data.exploreInfo.taskDo.Count == ExploreData.Data.exploreInfo.taskDoMax)
        {
            inQuestWrap.minIndex--;
        }
        // Re-sorting the pooled rows makes each wrap lay them out again, which runs the wrap
        // callbacks against the new data.
        questWrap.SortAlphabetically();
        inQuestWrap.SortAlphabetically();

        SpringPanel.Begin(questScrollView.gameObject, new Vector3(0, -2, 0), 8);
        SpringPanel.Begin(inQuestScrollView.gameObject, new Vector3(0, 236, 0), 8);
    }

    public override void DoUpdate()
    {
        base.DoUpdate();
        if (ExploreData.Data.exploreInfo == null)
        {
            return;
        }
        // The seconds left are refreshTs minus the server time. At zero or below, the ready text
        // is shown. For example, refreshTs 1000 and server time 940 give 60, which is formatted as
        // a one-minute TimeSpan.
        var sec = (int)ExploreData.Data.exploreInfo.refreshTs - Singleton<TimeManager>.Instance.GetServerTime_UTC();
        if (sec <= 0)
        {
            refreshTimeLabel.text = LanguageRead.TextById("mercenaryexpedition1027");
        }
        else 
        {
            // The same difference is computed again here, this time without the int cast.
            var timeSpan = TimeSpan.FromSeconds(ExploreData.Data.exploreInfo.refreshTs - Singleton<TimeManager>.Instance.GetServerTime_UTC());
            refreshTimeLabel.text = Singleton<TimeManager>.Instance.FormatTimeSpan3(timeSpan);
        }
    }
}
