/*
 * Shows a window of activity entries: a top carousel that scrolls itself every three seconds with
 * a row of indicator dots, a bottom grid of entries, and a popup for text. ShowUI rebuilds all
 * three from the ActivityLogic singleton's lists. It first indexes every activity by id in
 * dataDictionary, so click callbacks from either area can be resolved. Centering a top item moves
 * the highlight dot through wrapChildToCenterCallback. Clicks go through BgClickCallback, which
 * switches on the activity type to open another window, send a shop request or show the popup.
 */
using Assets.Scripts.Common;
using LanveTo;
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class ActivityWindow : WindowBase {
    public UIScrollView topScrollview;//顶部滚动容器
    public UIWrapContent topWrapContent;//顶部滚动容器 内容
    public GameObject topItemPrefab;	//顶部滚动容器 默认图板
    public GameObject defaultImg;
    public GameObject point;//第一个滚动点
    public GameObject point0;//黄点
    public GameObject pointContain;
    public UIScrollView bottomScollview;
    public UIGrid bottomGrid;
    public GameObject bottomItemPrefab;
    public GameObject popContain;
    public UILabel popInstrunction;


    /// <summary>
    /// Dot objects made by ShowPointUI, one per top entry in the same order, so an index into
    /// topActivityDataList is also an index here.
    /// </summary>
    private List<GameObject> pointList = new List<GameObject> ();
    /// <summary>
    /// Every activity keyed by iActivityId, filled by ShowUI and read by BgClickCallback.
    /// </summary>
    private Dictionary<byte, ActivityData> dataDictionary = new Dictionary<byte, ActivityData>();


    /// <summary>
    /// Hooks the centering callback in Awake, before Start builds any items, so the highlight dot
    /// follows every later centering.
    /// </summary>
    void Awake() {
        topWrapContent.GetComponent<UICenterOnChild>().onCenter = wrapChildToCenterCallback;
    }

    /// <summary>
    /// Starts the auto-scroll chain and does the first build.
    /// </summary>
    void Start () {
        ScrollviewMove ();
        ShowUI();
    }

    /// <summary>
    /// Listening is tied to the enabled state, so a hidden window does not rebuild on updates.
    /// </summary>
    void OnEnable() {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateActivity, UpdateActivityUIHandel);
    }

    void OnDisable() {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateActivity, UpdateActivityUIHandel);
    }

    /// <summary>
    /// Unregisters the update handler here as well as in OnDisable, and calls CheckNext on
    /// FirstLoginMgr after the base teardown.
    /// </summary>
    public override void doDestroy() {
        base.doDestroy();
        Singleton<FirstLoginMgr>.Instance.CheckNext();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateActivity, UpdateActivityUIHandel);
    }

    /// <summary>
    /// Any UpdateActivity event triggers a full rebuild; its arguments are ignored.
    /// </summary>
    void UpdateActivityUIHandel (params object[] par) {
        ShowUI();
    }

    /// <summary>
    /// Both popup buttons only hide the popup that the bulletin board case of BgClickCallback
    /// opens; other names get only the base handling.
    /// </summary>
    public override void buttonEventBase(GameObject go) {
        base.buttonEventBase(go);
        string btnName = go.name;
        switch (btnName) {
            case "PopCloseBtn":
            case "ConfirmBtn":
                popContain.SetActive(false);
                break;
        }
    }

    public void ShowUI() {
        // Clears before refilling so a rebuild drops ids that left the list; Dictionary.Add throws
        // if the list holds two entries with the same iActivityId.
        dataDictionary.Clear();
        for (int i = 0; i < Singleton<ActivityLogic>.Instance.activityDataList.Count; ++i) {
            var data = Singleton<ActivityLogic>.Instance.activityDataList[i];
            dataDictionary.Add(data.iActivityId, data);
        }
        ShowTopUI();
        ShowPointUI();
        ShowBottomUI();
        // Hides the popup on every rebuild, so an UpdateActivity event also closes an open
        // bulletin.
        popContain.SetActive(false);
    }

    /// <summary>
    /// Refreshes item contents through UpdateData without creating items or setting click
    /// callbacks, so it relies on ShowTopUI having built them first.
    /// </summary>
    public void UpdateTopData() {
        List<ActivityData> dataList = Singleton<ActivityLogic>.Instance.topActivityDataList;
        if (dataList.Count == 0) {
            defaultImg.SetActive(true);
            return;
        }
        defaultImg.SetActive(false);
        // Only refreshes existing children; children beyond the entries are hidden.
        int childCount = topWrapContent.transform.childCount;
        for (int i = 0; i < childCount; ++i) {
            GameObject child = topWrapContent.transform.GetChild(i).gameObject;
            if (i >= dataList.Count) {
                child.SetActive(false);
                continue;
            }
            ActivityTopItem item = child.GetComponent<ActivityTopItem>();
            item.gameObject.SetActive(true);
            item.UpdateData(dataList[i]);
        }
    }

    void ShowTopUI() {
        List<ActivityData> dataList = Singleton<ActivityLogic>.Instance.topActivityDataList;
        if (dataList.Count == 0) {
            defaultImg.SetActive(true);
            return;
        }
        defaultImg.SetActive(false);
        // Reuses existing children for the first entries and hides any surplus; with 5 children
        // and 3 entries, children 3 and 4 are hidden.
        int childCount = topWrapContent.transform.childCount;
        for (int i = 0; i < childCount; ++i) {
            GameObject child = topWrapContent.transform.GetChild(i).gameObject;
            if (i >= dataList.Count) {
                child.SetActive(false);
                continue;
            }
            ActivityTopItem item = child.GetComponent<ActivityTopItem>();
            item.gameObject.SetActive(true);
            item.ShowUI(dataList[i]);
            item.callback = BgClickCallback;
        }
        // Creates only the items missing beyond the existing children; with 2 children and 4
        // entries, items are made for i = 2 and 3.
        for (int i = childCount; i < dataList.Count; ++i) {
            GameObject child = UnityEngine.Object.Instantiate(topItemPrefab);
            child.transform.parent = topWrapContent.transform;
            child.transform.localScale = topItemPrefab.transform.localScale;
            child.transform.localRotation = topItemPrefab.transform.localRotation;
            // New items are laid out 660 units apart along x, so i = 3 lands at x = 1980.
            child.transform.localPosition = new Vector3(660 * i, 0, 0);
            ActivityTopItem item = child.GetComponent<ActivityTopItem>();
            item.gameObject.SetActive(true);
            item.ShowUI(dataList[i]);
            item.callback = BgClickCallback;
            // Re-sorts the wrap content after each added item so its order matches the scroll
            // position.
            topWrapContent.SortBasedOnScrollMovement();
        }
    }

    public void ShowPointUI() {
        List<ActivityData> dataList = Singleton<ActivityLogic>.Instance.topActivityDataList;
        // With no top entries the current dots are left as they are.
        if (dataList.Count == 0) {
            return;
        }
        pointList.Clear();
        // Drops the old dots before making one copy of the template per top entry.
        pointContain.transform.ClearChild();
        for (int i = 0; i < dataList.Count; ++i) {
            pointList.Add(point.InstantiateToPoint(pointContain.transform));
        }
        // Lays out from the last dot backwards: the last sits at the template position and each
        // earlier one 20 units to its left, so three dots with the template at x = 100 end up at
        // 60, 80 and 100.
        for (int i = pointList.Count - 1; i >= 0; --i) {
            GameObject go = pointList[i];
            go.SetActive(true);
            if (i < pointList.Count -1) {
                Vector3 oldPosition = pointList[i+1].transform.localPosition;
                go.transform.localPosition = new Vector3(oldPosition.x - 20, oldPosition.y, oldPosition.z);
            } else {
                go.transform.localPosition = point.transform.localPosition;
            }
        }
        // Starts the yellow highlight on the first dot.
        if (pointList.Count > 0) {
            point0.transform.localPosition = pointList[0].transform.localPosition;
        }
    }

    /// <summary>
    /// index must lie within pointList, which holds one dot per top entry.
    /// </summary>
    public void UpdatePointUI(int index) {
        point0.transform.localPosition = pointList[index].transform.localPosition;
    }

    // 开始滚动 3秒一次
    public void ScrollviewMove() {
        // Each WaitDo run starts the next one, so one step follows another every three seconds for
        // as long as the coroutine keeps running.
        StartCoroutine(WaitDo(3.0f)); 
    }

    IEnumerator WaitDo(float waitTime) {
        yield return new WaitForSeconds (waitTime);
        UIPanel itemsScrollViewPanel = topScrollview.GetComponent<UIPanel>();
        // Shifts the scroll view left by one full view width of its panel; a view 660 wide at x =
        // -660 springs to x = -1320.
        float sizeX = itemsScrollViewPanel.GetViewSize().x;
        Vector3 offset = topScrollview.transform.localPosition;
        var positionX = offset.x;
        var newPositionX = positionX - sizeX;

        offset.x = newPositionX;
        // Animates the move with strength 8; the finished callback is set on the SpringPanel
        // component of the same panel object.
        SpringPanel.Begin(itemsScrollViewPanel.cachedGameObject, offset, 8f);
        SpringPanel sp = itemsScrollViewPanel.GetComponent<SpringPanel>();
        sp.onFinished = SpringPanelFinished;

        // Chains the next step right away, so the three-second wait runs alongside the spring
        // animation.
        ScrollviewMove(); 
    }

    /// <summary>
    /// Runs when the spring set up in WaitDo comes to rest, so the scroll view receives a release
    /// after each automatic move.
    /// </summary>
    public void SpringPanelFinished() {
        topScrollview.Press(false);
    }

    /// <summary>
    /// Finds the centered item's index in topActivityDataList by matching iActivityId rather than
    /// by child order; the dot at that index gets the highlight, and if no id matches nothing
    /// moves.
    /// </summary>
    public void wrapChildToCenterCallback(GameObject go) {
        List<ActivityData> dataList = Singleton<ActivityLogic>.Instance.topActivityDataList;
        if (dataList.Count == 0) {
            return;
        }
        var itemData = go.GetComponent<ActivityTopItem>().m_ActivityData;
        for (int i = 0; i < dataList.Count; ++i) {
            if (dataList[i].iActivityId == itemData.iActivityId) {
                UpdatePointUI(i);
                break;
            }
        }
    }

    /// <summary>
    /// Only entries whose iPositionType is 2 are shown; others are skipped without using a child
    /// slot.
    /// </summary>
    void ShowBottomUI() {
        List<ActivityData> dataList = Singleton<ActivityLogic>.Instance.bottomActivityDataList;
        if (dataList.Count == 0) {
            return;
        }
        int childCount = bottomGrid.transform.childCount;
        int shown = 0;
        for (int i = 0; i < dataList.Count; ++i) {
            ActivityData data = dataList[i];
            if (data.iPositionType != 2) {
                continue;
            }
            ActivityBottomItem item = null;
            // The child slot follows the count of entries shown, not the data index i.
            if (shown < childCount) {
                GameObject child = bottomGrid.transform.GetChild(shown++).gameObject;
                item = child.GetComponent<ActivityBottomItem>();
            } else {
                // Past the existing children, new items come from the prefab; shown is not
                // advanced here, so every later entry also gets a new item.
                item = bottomItemPrefab.InstantiateToPoint(bottomGrid.transform).GetComponent<ActivityBottomItem>();
            }
            item.gameObject.SetActive(true);
            item.ShowUI(data);
            item.callback = BgClickCallback;
        }
        // Repositions once after all items are filled so the grid lays them out together.
        bottomGrid.Reposition();
    }

    /// <summary>
    /// Receives the iActivityId of a clicked top or bottom item; an id missing from dataDictionary
    /// shows an error tip instead.
    /// </summary>
    void BgClickCallback(byte id) {
        if (!dataDictionary.ContainsKey(id)) {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("err3206"), R2Color.red);
            return;
        }
        ActivityData data = dataDictionary[id];
        // The stored iTypeId is cast to ActivityType to pick the action; NoClick, Boss, YaoYiYao
        // and any other value do nothing.
        ActivityType type = (ActivityType)data.iTypeId;
        switch (type) {
            case ActivityType.NoClick:
                break;
            case ActivityType.SignIn:
                // Some cases close this window before opening the next one, while others open on
                // top of it and leave it in place.
                Singleton<UIManager>.Instance.removeWindow(this);
                Singleton<UIManager>.Instance.openDialogWindow<CheckInWindow>(c => {
                    c.ShowUI(CheckInWindow.uiType.activity);
                });
                break;
            case ActivityType.Task://七日任务
                { //功能：七日任务（第x天） 
                    // When ShowFuncEnableTip returns true the handler returns early and this
                    // window stays open.
                    if (GameLogic.ShowFuncEnableTip(1081))
                        return;                   
                    Singleton<UIManager>.Instance.removeWindow(this);
                    Singleton<UIManager>.Instance.openDialogWindow<TaskWindow>();
                }
                break;
            case ActivityType.Shop://商店
                Singleton<UIManager>.Instance.removeWindow(this);
                Singleton<UIManager>.Instance.openWindow<WorldShopWindow>();
                break;
            case ActivityType.Boss:
                break;
            case ActivityType.BulletinBoard://公告栏
                // The popup text comes from the language table by the entry's strContentLanID; the
                // popup buttons close it again.
                popContain.SetActive(true);
                popInstrunction.text = LanguageRead.TextById(data.strContentLanID);
                break;
            case ActivityType.OPActivtity:
                Singleton<UIManager>.Instance.openDialogWindow<OPActivityWindow1>();
                break;
            case ActivityType.FestivalActivity:
                // Windows opened this way are passed the clicked id through Init in the open
                // callback.
                Singleton<UIManager>.Instance.openDialogWindow<FestivalActivityWindow>(c => {
                    c.Init(id);
                });
                break;
            case ActivityType.TurnPlate:
                Singleton<UIManager>.Instance.openDialogWindow<TurnplateWindow>(c => {
                    c.Init(id);
                });
                break;
            case ActivityType.FruitMachine:
                Singleton<UIManager>.Instance.openDialogWindow<FruitMachineWindow>(c => {
                    c.Init(id);
                });
                break;
            case ActivityType.LuckyNineShop:
                Singleton<UIManager>.Instance.openDialogWindow<LuckyNineShop>(c => {
                    c.Init(id);
                });
                break;
			case ActivityType.StoneShop:
                // The stone shop case only sends a shop request and leaves this window open.
                Singleton<ShopLogic>.Instance.SendInitShop(ShopType.StoneShop);
                break;
            case ActivityType.KingTask:
                Singleton<UIManager>.Instance.openWindow<KingTaskWindow>();
                break;
            case ActivityType.DiamondPool:
                Singleton<UIManager>.Instance.removeWindow(this);
                Singleton<UIManager>.Instance.openWindow<DiamondPoolWindow>(c => {
                    c.InitWindow();
                });
                break;
            case ActivityType.RechargeReward:
                Singleton<UIManager>.Instance.openDialogWindow<RechargeRewardWindow>(c => {
                    c.Init(id);
                });
                break;
            case ActivityType.LimiteShop:
                Singleton<UIManager>.Instance.removeWindow(this);
                Singleton<ShopLogic>.Instance.SendInitShop(ShopType.LimiteShop);
                break;
            case ActivityType.YaoYiYao:
                break;
            default:
                break;
        }
    }
}
