/*
 * Shows the player's mercenaries in a pooled grid, filtered by career through three MercToggle
 * tabs, together with the medal count and medal rate. OnAwake hooks each toggle's onChange,
 * registers event handlers that refresh the list or the medal label, and fills the labels. Each
 * toggle handler maps its toggle in statueB to a career, or falls back to all careers when
 * MercToggle.CurToggle is null, and then calls UpdateList. UpdateList grows the item pool, fills
 * it from the filtered data and hides the rest. DoDisable and doDestroy both remove the event
 * handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using LanveTo;
using OBRANOR;
using OBRANOR.Config;
using System.Linq;

public class MercWindow : WindowBase
{
    public UILabel medalCount;
    public UILabel MedalSpeed;
    public GameObject ItemPrefab;
    public UIGrid grid;
    public UIScrollView scrollView;
    public MercToggle Master;
    public MercToggle warrior;
    public MercToggle huntsman;
    public RushPanel rushPanel;

    /// <summary>
    /// Career filter passed to FiltrateMer on each UpdateList; it starts as all careers.
    /// </summary>
    private ENUM_CAREER mCareer = ENUM_CAREER.All;

    public GameObject GoodsGO;
    private List<MercenaryItem> mercenaryList = new List<MercenaryItem>();

    public override void OnAwake()
    {
        base.OnAwake();
        EventDelegate.Add(Master.onChange, OnMasterChange);
        EventDelegate.Add(warrior.onChange, OnWarriorChange);
        EventDelegate.Add(huntsman.onChange, OnHuntsmanChange);
        // Star-up and pack-consume events share MercstarUpHandel, so both rebuild the list.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMercStarUp, MercstarUpHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMercMedalcount, mercMedalChanged);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackConsume, MercstarUpHandel);
        medalCount.text = Singleton<GameData>.Instance.mercenaryData.getMedalCount().ToString();
        MedalSpeed.text = LanguageRead.TextById("Merce_40030", Singleton<GameData>.Instance.mercenaryData.MedalSpeed);
        mCareer = ENUM_CAREER.All;

        UIEventListener.Get(GoodsGO).onClick = GoodsGOClick;
    }

    public override void OnStart()
    {
        base.OnStart();
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.MercWindow);
    }

    /// <summary>
    /// statueB means this tab was just selected. Any other state is ignored while CurToggle is set,
    /// because another tab was selected and has already set the filter. Only a return to statueA
    /// with no selected tab resets the filter to all careers.
    /// </summary>
    private void OnHuntsmanChange()
    {
        if (huntsman.Statue == MercToggle.MerStatue.statueB)
        {
            mCareer = ENUM_CAREER.Huntsman;
            UpdateList();

        }
        else
        {
            if (MercToggle.CurToggle == null)
            {
                mCareer = ENUM_CAREER.All;
                UpdateList();
            }
        }
    }

    /// <summary>
    /// Same rule as the huntsman handler, for the warrior career.
    /// </summary>
    private void OnWarriorChange()
    {

        if (warrior.Statue == MercToggle.MerStatue.statueB)
        {
            mCareer = ENUM_CAREER.Warrior;
            UpdateList();
        }
        else
        {
            if (MercToggle.CurToggle == null)
            {
                mCareer = ENUM_CAREER.All;
                UpdateList();
            }
        }
    }

    /// <summary>
    /// Same rule as the huntsman handler, for the master career.
    /// </summary>
    private void OnMasterChange()
    {
        if (Master.Statue == MercToggle.MerStatue.statueB)
        {
            mCareer = ENUM_CAREER.Master;
            UpdateList();
        }
        else
        {
            if (MercToggle.CurToggle == null)
            {
                mCareer = ENUM_CAREER.All;
                UpdateList();
            }
        }
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "accelerateBtn":
                rushPanel.Show();
                break;
            case "SearchBtn":
                // ShowFuncEnableTip(6006, false) returning true keeps the search window from
                // opening.
                if(GameLogic.ShowFuncEnableTip(6006, false) == true)
                {
                    return;
                }
                Singleton<UIManager>.Instance.openWindow<SearchWindow>();
                break;
        }
    }

    public override void DoDisable()
    {
        // Removes the same three handlers registered in OnAwake; doDestroy repeats this.
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercStarUp, MercstarUpHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercMedalcount, mercMedalChanged);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackConsume, MercstarUpHandel);
    }

    public override void doDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercStarUp, MercstarUpHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercMedalcount, mercMedalChanged);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackConsume, MercstarUpHandel);
    }

    private void mercMedalChanged(params object[] par)
    {
        medalCount.text = Singleton<GameData>.Instance.mercenaryData.getMedalCount().ToString();
    }


    private void MercstarUpHandel(params object[] par)
    {
        UpdateList();
    }

    private void OnDetailClick(MercenaryItem obj)
    {
        Singleton<UIManager>.Instance.openDialogWindow<UIMercenaryDetail>((c) =>
        {
            c.Show(obj.mercInfo);
        });
    }

    void UpdateList()
    {
        // Pool size follows the total mercenary count, not the filtered count, and it only grows.
        // Example: 10 known mercenaries and 6 pooled items create 4 more.
        int n = MercenaryData.MercenaryInfoList.Count - mercenaryList.Count;
        if (n > 0)
        {
            for (int i = 0; i < n; i++)
            {
                var c = GameObjectTools.InstantiateToPoint(ItemPrefab, grid.transform).GetComponent<MercenaryItem>();
                c.gameObject.SetActive(true);
                c.Callback = OnDetailClick;
                mercenaryList.Add(c);
            }
        }
        // Filtered entries fill the pool from index 0. With 3 filtered entries and a pool of 10,
        // items 0 to 2 are shown and 3 to 9 are hidden.
        var list = Singleton<GameData>.Instance.mercenaryData.FiltrateMer(mCareer);
        for (int i = 0; i < mercenaryList.Count; i++)
        {
            if (i < list.Count)
            {
                if (!mercenaryList[i].gameObject.activeSelf)
                {
                    mercenaryList[i].gameObject.SetActive(true);
                }
                mercenaryList[i].Show(list[i], true);
            }
            else
            {
                mercenaryList[i].gameObject.SetActive(false);
            }
        }
        // Lays out the grid again after the active set changes and scrolls back to the start.
        grid.Reposition();
        scrollView.ResetPosition();
    }

    void GoodsGOClick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>((c) =>
        {

            // Opens the tip for goods item 10087 at the mouse position.
            c.ShowUI(ItemType.ItemType_goods, 10087, Input.mousePosition);
        });
    }
}
