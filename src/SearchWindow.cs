/*
 * Manages the lottery selection list. OnAwake copies every R2CfgLotteryType entry into data and
 * clones the template SearchItem so that searchItemList[i] shows data[i]. ShowList shows or hides
 * each item by lottery type, free-draw count, fixed typeIds and, for time-limited lotteries,
 * server time. It reruns on start, when free draws run out and from each item's LimitTimeCallBack.
 * Draw results arriving through the ReSearchMerc event go to the result panel.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using OBRANOR.Config;
using LanveTo;
using UnityEngine;


public class SearchWindow : WindowBase
{
    public UIButton BackBtn;
    public UITexture TitleTex;
    public UITexture TitleTex1;
    public SearchItem item;

    public UIGrid grid;
    private UIScrollView scroll;
    /// <summary>
    /// Entries keep the order of the config dictionary's Values enumeration, and that order pairs
    /// them with searchItemList.
    /// </summary>
    private List<R2CfgLotteryType> data;
    [HideInInspector]
    public List<SearchItem> searchItemList = new List<SearchItem>();
    public PreviewPanel previewPanel;
    public SearchResultPanelMerc resultPanelMerc;
    public GameObject GoodsGO;
    public UIEventListener.VoidDelegate OnBack;
    public override void OnAwake()
    {
        EventDelegate.Add(BackBtn.onClick, OnbackClick);
        // The scroll view is taken from the grid's parent, which ShowList resets after layout.
        scroll = grid.transform.parent.GetComponent<UIScrollView>();
        data = new List<R2CfgLotteryType>(R2ConfigBase<int, R2CfgLotteryType>.dataMap.Values);

        base.OnAwake();
        Singleton<AssetCacheMgr>.Instance.LoadTexture(DictionaryExtend.Get<string, R2cfgCommon>(R2ConfigBase<string, R2cfgCommon>.dataMap, "SearchFor_Activity").value + ".png", TitleTex);
        Singleton<AssetCacheMgr>.Instance.LoadTextureMaterial(DictionaryExtend.Get<string, R2cfgCommon>(R2ConfigBase<string, R2cfgCommon>.dataMap, "SearchFor_Activity2").value + ".mat", TitleTex1);

        // The template is item 0 and InitItem starts at 1, so the list ends with data.Count items;
        // for example, 6 entries give the template plus 5 clones.
        searchItemList.Add(item);
        InitItem();
        // Both handlers are unregistered in doDestroy.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ReSearchMerc, OnReSearchMerc);
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.RunOutOfSearchFreeTimes, RunOutOfSearchFree);

        UIEventListener.Get(GoodsGO).onClick = GoodsGOClick;
    }
    void OnbackClick()
    {
        AudioManager.Instance.PlayAudio(1);
        // A caller-supplied OnBack replaces the default of opening MercWindow.
        if (OnBack != null)
        {
            OnBack(gameObject);
        }
        else
            Singleton<UIManager>.Instance.openWindow<MercWindow>();
    }
    void RunOutOfSearchFree(params object[] par)
    {
        ShowList();
    }

    public override void OnStart()
    {
        base.OnStart();
        ShowList();
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ReSearchMerc, OnReSearchMerc);
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.RunOutOfSearchFreeTimes, RunOutOfSearchFree);
    }
    void InitItem()
    {
        for (int i = 1, len = data.Count; i < len; i++)
        {
            SearchItem newObj = GameObjectTools.InstantiateToPoint(item.gameObject, item.transform.parent).GetComponent<SearchItem>();
            searchItemList.Add(newObj);
        }
    }

    void OnReSearchMerc(params object[] par)
    {
        W2C_LOTTERY_DRAW_RESULT result = par[0] as W2C_LOTTERY_DRAW_RESULT;
        resultPanelMerc.ShowResult(result);
    }
    void ShowList()
    {
        for (int i = 0; i < searchItemList.Count; i++)
        {
            // Items beyond the number of config entries are left untouched.
            if (i >= data.Count) continue;
            if (Isopen(data[i]))
            {
                if (data[i].type == 1 && Singleton<GameData>.Instance.searchData.FreeTimes == 0)//免费，和0次时候不显示
                {
                    searchItemList[i].gameObject.SetActive(false);
                }
                else if (data[i].type == 2 && Singleton<GameData>.Instance.searchData.FreeTimes > 0)//没付费，和指定免费次不为0时候不显示
                {
                    searchItemList[i].gameObject.SetActive(false);
                }
                else if (data[i].typeId == 1 || data[i].typeId == 4 || data[i].typeId == 5 || data[i].typeId == 7 || data[i].typeId == 8)
                {
                    searchItemList[i].gameObject.SetActive(false);
                }
                else
                {
                    searchItemList[i].gameObject.SetActive(true);
                    searchItemList[i].Show(data[i]);
                    searchItemList[i].transform.name = "Item" + data[i].typeId;
                    // The item's LimitTimeCallBack reruns ShowList, which re-evaluates every item,
                    // not just this one.
                    searchItemList[i].LimitTimeCallBack = LimitTimeCallBack;
                }
            }
            else
            {
                searchItemList[i].gameObject.SetActive(false);
            }
        }
        // Layout and scroll position are reset after visibility changes, and only then does the
        // guide for this window begin.
        grid.Reposition();
        scroll.ResetPosition();
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.SearchWindow);
    }

    bool Isopen(R2CfgLotteryType lottery)
    {
        // Only type 4 is time-limited, and it is open while start <= server time < end; for
        // example, with a start of 10:00 and an end of 12:00, it is open at 10:00 and closed at
        // 12:00.
        if (lottery.type != 4)
            return true;
        var endTime = SearchData.ParseTime(lottery.eTime);
        var startTime = SearchData.ParseTime(lottery.sTime);
        var curtime = Singleton<TimeManager>.Instance.GetServerTime();

        if (startTime <= curtime && endTime > curtime)
            return true;
        return false;
    }
    void LimitTimeCallBack(SearchItem obj)
    {
        ShowList();
    }

    public void ShowPreviewPanel(R2CfgLotteryType lottery)
    {
        previewPanel.Show(lottery);
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
    }

    void GoodsGOClick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>((c) =>
        {
            ItemTipsWindow win = c as ItemTipsWindow;
            // The tip window is placed at the current mouse position.
            win.ShowUI(ItemType.ItemType_goods, 2, Input.mousePosition);
        });

    }
}
