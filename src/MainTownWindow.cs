/*
 * Runs the main town screen. It fills the header (name, level, gold, diamonds and VIP level) from
 * the shared player data, sends clicks on named buttons to other windows, and builds a strip of
 * activity icons under the "Activitys" node. Awake fills the labels. Start sizes the building name
 * backgrounds, builds the icon strip, refreshes the header and then begins the guide. While the
 * window is enabled it listens for player-data and language events, so the header and the name
 * backgrounds update without reopening the window. Several entry buttons first call
 * GameLogic.ShowFuncEnableTip with an id from p_FundId and stop when it returns true.
 */
using Assets.Scripts.Common;
using LanveTo;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using OBRANOR;
using OBRANOR.Config;

/// <summary>
/// 主城界面
/// </summary>
public class MainTownWindow : WindowBase
{
    /// <summary>R2CfgFuncEnable ids (CommEnum.ENUM_FUNC) that gate the town's buttons.</summary>
    enum p_FundId { PVP = 1010, Friend = 1020, PVE = 1050, Guild = 1070, Task = 1080, Mail = 1090, Rank = 1100, TavernSearch = 6001 }

    /// <summary>
    /// Header widgets. Awake fills them, and ShowInfo refreshes all of them except job, which is
    /// set only in Awake from PlayerData.careerIconName indexed by iCareer.
    /// </summary>
    public UILabel nameLabel;
    public UILabel lvNumLabel;
    public UISprite icon;
    public UISprite job;
    public UILabel goldNumLabel;
    public UILabel diamondNumLabel;
    /// <summary>
    /// Each entry needs a child "NameBg" that holds a child "Name", because SetFontBgWidth resizes
    /// every entry in this array.
    /// </summary>
    public GameObject[] buildingsGO;
    /// <summary>
    /// Shown by the "More" button and hidden by "CloseMoreBtn", and nothing inside it is rebuilt.
    /// </summary>
    public GameObject morePanel;

    // 活动按钮
    public GameObject AcitvityBtn;
    // 时间限定购买按钮
    public GameObject TimeBuyBtn;
    // 首冲按钮
    public GameObject FirstChargeBtn;
    // 经验商店
    public GameObject LVTimeShopBtn;
    // VIP商店
    public GameObject VIPTimeShopBtn;
    // 幸运商店
    public GameObject LuckNineShopBtn;
    // 翻牌活动
    public GameObject TurnPlaneBtn;
    // 水果机
    public GameObject FruitMachineBtn;
    // 钻石商店
    public GameObject StoneShopBtn;
    // 经验苹果
    public GameObject EXPAppleBtn;
    // 钻石池
    public GameObject DiamondPoolBtn;
    // 皇家任务
    public GameObject KingTaskBtn;
    // 累计返利
    public GameObject RechargeRewardBtn;
    // 限时商店
    public GameObject LimiteShopBtn;
    // 摇一摇
    public GameObject YaoYiYaoBtn;
    // 活动面板挂载父节点
    protected GameObject ActivityRect;
    /// <summary>
    /// Looked up in Awake together with ActivityRect. CreateIconBtn positions a clone only when
    /// this widget is non-null.
    /// </summary>
    protected UIWidget ActivitysWidget;

    // 龙
    public SkeletonAnimation Sce_Zhucheng_FX;
    // 雪
    public GameObject snowParticle;

    /// <summary>
    /// Counts the icons made since the last ShowCurActivitysBtn reset. It picks each clone's name
    /// suffix and its row and column; for example, the sixth icon has activityNum 5, so it goes on
    /// the second row in column 1.
    /// </summary>
    private int activityNum = 0;

    /// <summary>
    /// Finds the "Activitys" node here so that it exists before Start builds icons under it. The
    /// header is filled only when playerData is non-null; otherwise the labels keep the values they
    /// were authored with.
    /// </summary>
    private void Awake()
    {
        // 活动父节点
        ActivityRect = transform.Find("Activitys").gameObject;
        ActivitysWidget = ActivityRect.GetComponent<UIWidget>();
        // 初始化头像和信息
        PlayerData data = Singleton<GameData>.Instance.playerData;
        if (data != null)
        {
            nameLabel.text = data.strRoleName;
            lvNumLabel.text = data.iLv.ToString();
            icon.spriteName = data.strIcon;
            // iCareer is used directly as an array index, so it must lie within careerIconName.
            job.spriteName = PlayerData.careerIconName[data.iCareer];
            // Gold and diamonds go through Utils.NumConvert for display, while the level is shown
            // with a plain ToString.
            goldNumLabel.text = Utils.NumConvert(data.iGold);
            diamondNumLabel.text = Utils.NumConvert(data.iDiamond);
        }
    }

    /// <summary>
    /// Order matters here: VIPBtn is activated before ShowInfo reads its VipLvItem child, and the
    /// icon strip is built before the guide begins.
    /// </summary>
    private void Start()
    {
        // 初始化VIP按钮
        Transform VIPBtn = transform.Find("VIPBtn");
        // Turned on at every start, whatever the player's VIP level.
        Assets.Scripts.R2Core.U3DUtils.SetActive(VIPBtn, true);

        SetFontBgWidth();

        ShowCurActivitysBtn();
        ShowInfo();

        //开始新手引导
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.MainTownWindow);
        //新手任务奖励领取
        if (Singleton<TaskLogic>.Instance.bNewGuideTaskNeedOpen == true)
        {
            // The new-guide reward dialog opens only when the flag is set and UIManager holds no
            // NewGuideTaskWindow yet, so entering town again does not stack a second copy.
            // ShowAnimation runs in the open callback.
            NewGuideTaskWindow mNewGuideTaksWin = Singleton<UIManager>.Instance.getWindow<NewGuideTaskWindow>();
            if (mNewGuideTaksWin == null)
            {
                Singleton<UIManager>.Instance.openDialogWindow<NewGuideTaskWindow>((c) => { c.ShowAnimation(); });
            }
        }
    }
    

    /// <summary>
    /// Paired with OnDisable, so the handlers fire only while the window is active. Music 1001
    /// starts each time the window is enabled.
    /// </summary>
    private void OnEnable()
    {
        // 绑定事件触发
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePlayerBaseData, UpdatePlayerInfoUIHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateCurLanguageType, UpdateCurLanguageType);

        AudioManager.Instance.PlayMusic(1001);
    }

    private void OnDisable()
    {
        // Removes the same two handlers, so a hidden window does not refresh its widgets.
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePlayerBaseData, UpdatePlayerInfoUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateCurLanguageType, UpdateCurLanguageType);
    }
    
    //刷新语言
    void UpdateCurLanguageType(params object[] par)
    {
        // Translated building names change the label widths, so the name backgrounds are sized
        // again.
        SetFontBgWidth();
    }

    public override void doDestroy()
    {
        base.doDestroy();
        // 回收窗口
        Singleton<UIManager>.Instance.removeWindow<NewGuideTaskWindow>();
        // Only the player-data handler is removed here; the language handler is removed only in
        // OnDisable.
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePlayerBaseData, UpdatePlayerInfoUIHandel);
    }

    /// <summary>
    /// The event's parameters are ignored, and the header is read again from GameData.
    /// </summary>
    private void UpdatePlayerInfoUIHandel(params object[] par)
    {
        ShowInfo();
    }

    /// <summary>
    /// 显示主界面基本信息
    /// </summary>
    private void ShowInfo()
    {
        // 判断数据是否为空
        PlayerData data = Singleton<GameData>.Instance.playerData;
        // When the data is null nothing is refreshed, including the VIP level.
        if (data != null)
        {
            // Requires VIPBtn/VipLvItem to carry a VipLV component.
            VipLV vipLV = transform.Find("VIPBtn/VipLvItem").GetComponent<VipLV>();
            vipLV.UpdateLv();

            lvNumLabel.text = data.iLv.ToString();
            goldNumLabel.text = Utils.NumConvert(data.iGold);
            diamondNumLabel.text = Utils.NumConvert(data.iDiamond);
            nameLabel.text = data.strRoleName;
        }
    }

    /// <summary>
    /// Dispatches on the clicked object's name, so renaming a button in the scene cuts it off from
    /// its action. The base handler runs first for every click, and names that match no case do
    /// nothing.
    /// </summary>
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "Di3":
                Singleton<UIManager>.Instance.openDialogWindow<RoleInfoWindow>();
                break;
            case "GoldBg": // 购买金币
                Singleton<UIManager>.Instance.openDialogWindow<BuyGoldWindow>();
                break;
            case "DiamondBg": // 购买钻石
                OpenRechargeWindow();
                break;
            case "VIPBtn":// VIP
                Singleton<UIManager>.Instance.openWindow<VIPWindow>();
                break;
            case "TimeSalesButton":// 限时特卖
                OpenTimeSalesWindow();
                break;
            case "Shop":// 商城
                Singleton<UIManager>.Instance.OpenUIWindow(UIManager.WindowID.WorldShopWindow);
                break;
            case "Association":// 公会
                OpenGuildWindow();
                break;
            case "DieArena":// 千人斩（PVP）
                OpenPVPEntrance();
                break;
            case "PVEEntrance":
                OpenPVEEntrance();
                break;
            case "Aufgabe":// 任务
                // A true result from ShowFuncEnableTip ends the click before TaskWindow opens.
                // InitToggle runs on the window once it is open.
                if (GameLogic.ShowFuncEnableTip((int)p_FundId.Task))
                    return;
                Singleton<UIManager>.Instance.openWindow<TaskWindow>((c) => { c.InitToggle(); });
                break;
            case "More":// 更多
                morePanel.SetActive(true);
                break;
            case "CloseMoreBtn":// 关闭更多系统面板
                morePanel.SetActive(false);
                break;
            case "Mercenary":// 雇佣（酒馆）
                OpenSearchWindow();
                break;
            case "Activity":// 活动
                Singleton<UIManager>.Instance.OpenUIWindow(UIManager.WindowID.ActivityWindow);
                break;
            case "Bulletln":// 公告(信)
                OpenMailWindow();
                break;
            case "Rank":// 排行榜
                OpenRankingWindow();
                break;
            case "Mehr":// 更多好友
                OpenFriendWindow();
                break;
            case "Pay":// 充值
                OpenRechargeWindow();
                break;
            case "Help":// 帮助
                // Help and LogOut both only show the text with id "mail1021".
                TipsManager.Instance.ShowTips(LanguageRead.TextById("mail1021"));
                break;
            case "Service":// 客服
                // Customer service only sends a tracking event through the platform SDK, and no
                // window opens here.
                PlatformSdkLogin.SdkTrackEvent(PlatformSdkLogin.SdkTrackEventType.helpshift_faq);
                break;
            case "Set":// 设置
                Singleton<UIManager>.Instance.openDialogWindow<SettingWindow>();
                break;
            case "LogOut":// 注销
                TipsManager.Instance.ShowTips(LanguageRead.TextById("mail1021"));
                break;
            case "FBBtn":////FB
                // Opens an external page through Application.OpenURL.
                Application.OpenURL("https://www.facebook.com/syvarix");
                break;
        }
    }

    /// <summary>
    /// 打开充值窗口并且统计
    /// </summary>
    private void OpenRechargeWindow()
    {
        // The analytics call is wrapped so that any exception is only logged, and the recharge
        // dialog still opens.
        try
        {
            GoogleAnalyticsObject.Instance.OpenStoreEvent("Panel");//Google统计
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
        Singleton<UIManager>.Instance.openDialogWindow<RechargeWindow>();
    }

    /// <summary>
    /// 打开时买窗口并且统计
    /// </summary>
    private void OpenTimeSalesWindow()
    {
        try
        {
            GoogleAnalyticsObject.Instance.OpenStoreEvent("Panel");//Google统计
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
        // Uses the same three conditions as ShowTimeSalesBtn: a product id other than -1, not yet
        // charged, and present in R2CfgPay.dataMap. If any of them fails, the click is tracked but
        // nothing opens.
        if (Singleton<GameData>.Instance.rechageData.mProducId != -1 && !Singleton<GameData>.Instance.rechageData.mIsCharged && R2CfgPay.dataMap.ContainsKey(Singleton<GameData>.Instance.rechageData.mProducId))
        {
            Singleton<UIManager>.Instance.openDialogWindow<TimeSalesWindow>();
        }
    }

    /// <summary>
    /// 打开公会窗口
    /// </summary>
    private void OpenGuildWindow()
    {
        if (GameLogic.ShowFuncEnableTip((int)p_FundId.Guild))
            return;
        int GuildId = Singleton<GameData>.Instance.playerData.iGuildId;
        // A guild id of 0 opens the apply dialog, and any other id opens the guild's main window.
        if (GuildId == 0)
        {
            Singleton<UIManager>.Instance.openDialogWindow<GuildApplyWindow>();
        }
        else
        {
            Singleton<UIManager>.Instance.openWindow<GuildMainWindow>();
        }
    }

    /// <summary>
    /// 打开PVP界面
    /// </summary>
    private void OpenPVPEntrance()
    {
        if (GameLogic.ShowFuncEnableTip((int)p_FundId.PVP))
            return;
        Singleton<UIManager>.Instance.openWindow<PVPEntrance>();
    }

    /// <summary>
    /// 打开PVE界面
    /// </summary>
    private void OpenPVEEntrance()
    {
        if (GameLogic.ShowFuncEnableTip((int)p_FundId.PVE))
            return;
        // When hell info is not yet loaded, it is requested first and PVEEntrance opens in the
        // callback; otherwise the window opens at once. If the callback never fires, the window
        // stays closed.
        if (Singleton<GameData>.Instance.hellData.curHellInfo == null)
        {
            Singleton<HellLogic>.Instance.RequestHellInfo(() =>
            {
                Singleton<UIManager>.Instance.openWindow<PVEEntrance>();
            });
        }
        else
        {
            Singleton<UIManager>.Instance.openWindow<PVEEntrance>();
        }
    }

    /// <summary>
    /// 打开雇佣界面
    /// </summary>
    private void OpenSearchWindow()
    {
        if (GameLogic.ShowFuncEnableTip((int)p_FundId.TavernSearch))
            return; 
        // Sets OnBack on the search window so that leaving it opens MainTownWindow again.
        Singleton<UIManager>.Instance.openWindow<SearchWindow>((c) => { c.OnBack = (g) => { Singleton<UIManager>.Instance.openWindow<MainTownWindow>(); }; });
    }

    /// <summary>
    /// 打开邮件窗口
    /// </summary>
    private void OpenMailWindow()
    {
        if (GameLogic.ShowFuncEnableTip((int)p_FundId.Mail))
            return;
        Singleton<UIManager>.Instance.openWindow<MailWindow>();
    }

    /// <summary>
    /// 打开排行榜窗口
    /// </summary>
    private void OpenRankingWindow()
    {
        if (GameLogic.ShowFuncEnableTip((int)p_FundId.Rank))
            return;
        Singleton<UIManager>.Instance.openWindow<RankingWindow>();
    }

    /// <summary>
    /// 打开好友窗口
    /// </summary>
    private void OpenFriendWindow()
    {
        if (GameLogic.ShowFuncEnableTip((int)p_FundId.Friend))
            return;
        // The friend dialog opens only from the friend-list callback. The request and
        // recommendation lists are sent right after without waiting, so their replies may come
        // before or after the dialog opens.
        FriendLogic.ReqFriendList(()=> { Singleton<UIManager>.Instance.openDialogWindow<FriendWindows>(); });//同步主界面好友信息
        FriendLogic.ReqFriendReqList();//请求好友申请列表
        FriendLogic.ReqFriendRecommendList();//请求好友推荐列表
    }

    /// <summary>
    /// 显示当前活动
    /// </summary>
    public void ShowCurActivitysBtn()
    {
        // Resets the counter and removes every child under "Activitys", so a rebuild replaces the
        // strip instead of adding to it. The fixed icons (first charge, time sale, the two shops
        // and the apple) take the first slots, and bottom activities follow in list order.
        activityNum = 0;
        Assets.Scripts.R2Core.U3DUtils.RemoveAllChild(this.transform, "Activitys");
        // 首冲
        ShowFirstChargeBtn();
        // 限时特卖
        ShowTimeSalesBtn();
        // 风火经验商店
        ShowLVShopBtn();
        // VIP特惠商店
        ShowVIPShopBtn();

        // 经验苹果
        ShowEXPAppleBtn();
        // 活动
        List<ActivityData> tActivityData = Singleton<ActivityLogic>.Instance.bottomActivityDataList;
        // Skips entries whose iPositionType is 0. Each remaining entry casts iTypeId to
        // ActivityType, and types with no case create no icon.
        for (int i = 0; i < tActivityData.Count; i++)
        {
            var act = tActivityData[i];
            if (act.iPositionType == 0)
                continue;
            ActivityType type = (ActivityType)act.iTypeId;
            // Declared inside the loop, so each lambda below keeps the activity id of its own
            // entry.
            short id = act.iActivityId;

            switch (type)
            {
                // 充值奖励
                case ActivityType.OPActivtity:
                    // The red dot comes from _OPActivtityReward, and "Icon_ConsumerTimes" replaces
                    // the template's sprite.
                    CreateIconBtn(() => { Singleton<UIManager>.Instance.openDialogWindow<OPActivityWindow1>(); }, MainActivityIcon.Activity, Singleton<ActivityLogic>.Instance._OPActivtityReward, "Icon_ConsumerTimes");
                    break;

                // The red dot is read from bRewardDic keyed by this activity's id, and
                // act.mainIcon becomes the icon's sprite.
                case ActivityType.FestivalActivity:
                    CreateIconBtn(() =>
                    {
                        Singleton<UIManager>.Instance.openDialogWindow<FestivalActivityWindow>((c) =>
                        {
                            c.Init(id);
                        });
                    }, MainActivityIcon.FestivalAC, Singleton<ActivityLogic>.Instance.bRewardDic[id], act.mainIcon);
                    break;

                // Turnplate, fruit machine, lucky nine shop and diamond pool icons always pass
                // hasReward as true, so their red dot is always shown.
                case ActivityType.TurnPlate:
                    CreateIconBtn(() =>
                    {
                        Singleton<UIManager>.Instance.openDialogWindow<TurnplateWindow>((c) =>
                        {
                            c.Init(id);
                        });
                    }, MainActivityIcon.TurnPlane, true);
                    break;
                case ActivityType.FruitMachine:
                    CreateIconBtn(() =>
                    {
                        Singleton<UIManager>.Instance.openDialogWindow<FruitMachineWindow>((c) =>
                        {
                            c.Init(id);
                        });
                    }, MainActivityIcon.FruitMachine, true);
                    break;
                case ActivityType.LuckyNineShop:
                    CreateIconBtn(() =>
                    {
                        Singleton<UIManager>.Instance.openDialogWindow<LuckyNineShop>((c) =>
                        {
                            c.Init(id);
                        });
                    }, MainActivityIcon.LuckyNineShop, true);
                    break;
                // The stone shop and limited shop icons open no window here; a click only calls
                // SendInitShop with the shop type.
                case ActivityType.StoneShop:
                    CreateIconBtn(() =>
                    {
                        Singleton<ShopLogic>.Instance.SendInitShop(ShopType.StoneShop);
                    }, MainActivityIcon.StoneShop);
                    break;
                case ActivityType.DiamondPool:
                    CreateIconBtn(() =>
                    {
                        Singleton<UIManager>.Instance.openWindow<DiamondPoolWindow>((c) => { c.InitWindow(); });
                    }, MainActivityIcon.DiamondPool, true);
                    break;
                // A king task icon also sends TaskLogic.ReqKingTask each time the strip is
                // rebuilt.
                case ActivityType.KingTask:
                    CreateIconBtn(() => { Singleton<UIManager>.Instance.openWindow<KingTaskWindow>(); }, MainActivityIcon.KingTask, true);
                    TaskLogic.ReqKingTask();
                    break;
                case ActivityType.RechargeReward:
                    CreateIconBtn(() => { Singleton<UIManager>.Instance.openDialogWindow<RechargeRewardWindow>((c) => { c.Init(id); }); }, MainActivityIcon.RechargeReward);
                    break;
                case ActivityType.LimiteShop:
                    CreateIconBtn(() => { Singleton<ShopLogic>.Instance.SendInitShop(ShopType.LimiteShop); }, MainActivityIcon.LimiteShop);
                    break;
                case ActivityType.YaoYiYao:
                    // The YaoYiYao icon is given an empty click action.
                    CreateIconBtn(() => { }, MainActivityIcon.YaoYiYao);
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 显示钻石商店
    /// </summary>
    public void ShowStoneShopBtn()
    {
        // Adds a stone shop icon with no red dot at the next free slot, with no condition checked.
        CreateIconBtn(() =>
        {
            Singleton<ShopLogic>.Instance.SendInitShop(ShopType.StoneShop);
        }, MainActivityIcon.StoneShop);
    }

    /// <summary>
    /// 显示首冲
    /// </summary>
    public void ShowFirstChargeBtn()
    {
        // Shows nothing once the state is Rewarded. State Available passes hasReward false, so the
        // effect plays animation "1"; any other non-rewarded state passes true, which gives
        // animation "2".
        if (Singleton<GameData>.Instance.rechageData.mFirstChargeState != FirstRechargeState.Rewarded)
        {
            EventDelegate.Callback callback = () =>
            {
                Singleton<UIManager>.Instance.openDialogWindow<FirstRechargeWindow>();
            };
            if (Singleton<GameData>.Instance.rechageData.mFirstChargeState == FirstRechargeState.Available)
            {
                CreateIconBtn(callback, MainActivityIcon.FirstCharge);
            }
            else
            {
                CreateIconBtn(callback, MainActivityIcon.FirstCharge, true);
            }
        }
    }

    /// <summary>
    /// 显示限时特卖
    /// </summary>
    public void ShowTimeSalesBtn()
    {
        // The icon appears only for a product id other than -1 that is not yet charged and exists
        // in R2CfgPay.dataMap.
        if (Singleton<GameData>.Instance.rechageData.mProducId != -1 && !Singleton<GameData>.Instance.rechageData.mIsCharged && R2CfgPay.dataMap.ContainsKey(Singleton<GameData>.Instance.rechageData.mProducId))
        {
            CreateIconBtn(() => { Singleton<UIManager>.Instance.openDialogWindow<TimeSalesWindow>(); }, MainActivityIcon.TimeSale, true);
        }
    }

    /// <summary>
    /// 显示火风经验商店按钮
    /// </summary>
    public void ShowLVShopBtn()
    {
        // A positive lvcdTime shows the icon, and zero or less hides it. TimeShopWindow is shared
        // with the VIP shop, and Init tells it which shop to show.
        if (Singleton<GameData>.Instance.shopData.lvcdTime > 0)
        {
            CreateIconBtn(() => { Singleton<UIManager>.Instance.openDialogWindow<TimeShopWindow>((c) => { c.Init(ShopType.LVShop); }); }, MainActivityIcon.LVShop, true);
        }
    }

    /// <summary>
    /// 显示VIP特惠商店按钮
    /// </summary>
    public void ShowVIPShopBtn()
    {
        if (Singleton<GameData>.Instance.shopData.vipcdTime > 0)
        {
            CreateIconBtn(() => { Singleton<UIManager>.Instance.openDialogWindow<TimeShopWindow>((c) => { c.Init(ShopType.VIPShop); }); }, MainActivityIcon.VIPShop, true);
        }
    }

    /// <summary>
    /// 显示经验苹果按钮
    /// </summary>
    public void ShowEXPAppleBtn()
    {
        // No icon is made without apple info. With info present, the icon appears only when
        // IsInLevelGap is false.
        if (EXPAppleData.Data.appleInfo == null)
            return;
        if (!EXPAppleData.IsInLevelGap)
        {
            CreateIconBtn(() => { Singleton<UIManager>.Instance.openDialogWindow<EXPAppleWindow>((c) => { }); }, MainActivityIcon.EXPApple, true);
        }
    }

    /// <summary>
    /// 创建活动按钮到 左侧 activity Rect
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="iconType">图标类型</param>
    /// <param name="hasReward">是否显示红点</param>
    public void CreateIconBtn(EventDelegate.Callback callback, MainActivityIcon iconType, bool hasReward = false, string name = "")
    {
        // When the activity template or the parent node is missing, nothing is created and
        // activityNum does not advance.
        if (AcitvityBtn != null && ActivityRect != null)
        {
            GameObject btn = null;
            // Each icon type clones its own template. Activity and FestivalAC share the activity
            // template and differ only in the sprite name passed in.
            switch (iconType)
            {
                case MainActivityIcon.FirstCharge:
                    btn = Instantiate(FirstChargeBtn);
                    break;
                case MainActivityIcon.Activity:
                case MainActivityIcon.FestivalAC:
                    btn = Instantiate(AcitvityBtn);
                    break;
                case MainActivityIcon.TimeSale:
                    btn = Instantiate(TimeBuyBtn);
                    break;
                case MainActivityIcon.VIPShop:
                    btn = Instantiate(VIPTimeShopBtn);
                    break;
                case MainActivityIcon.LVShop:
                    btn = Instantiate(LVTimeShopBtn);
                    break;
                case MainActivityIcon.TurnPlane:
                    btn = Instantiate(TurnPlaneBtn);
                    break;
                case MainActivityIcon.FruitMachine:
                    btn = Instantiate(FruitMachineBtn);
                    break;
                case MainActivityIcon.LuckyNineShop:
                    btn = Instantiate(LuckNineShopBtn);
                    break;
                case MainActivityIcon.StoneShop:
                    btn = Instantiate(StoneShopBtn);
                    break;
                case MainActivityIcon.EXPApple:
                    btn = Instantiate(EXPAppleBtn);
                    break;
                case MainActivityIcon.DiamondPool:
                    btn = Instantiate(DiamondPoolBtn);
                    break;
                case MainActivityIcon.KingTask:
                    btn = Instantiate(KingTaskBtn);
                    break;
                case MainActivityIcon.RechargeReward:
                    btn = Instantiate(RechargeRewardBtn);
                    break;
                case MainActivityIcon.LimiteShop:
                    btn = Instantiate(LimiteShopBtn);
                    break;
                case MainActivityIcon.YaoYiYao:
                    btn = Instantiate(YaoYiYaoBtn);
                    break;
                default:
                    break;
            }
            // Setting transform.parent keeps the world position, so the localPosition set further
            // down is what places the clone. Scale is set to 0.9 on x and y.
            btn.transform.parent = ActivityRect.transform;
            btn.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
            btn.SetActive(true);
            // Names run btn_0, btn_1 and so on, and none of them matches a case in
            // buttonEventBase, so these buttons act through the onClick callback added below.
            btn.name = "btn_" + activityNum;

            // The name argument swaps the SpritePanel/Sprite image only for Activity and
            // FestivalAC; other types ignore it.
            if (!string.IsNullOrEmpty(name))
            {
                if (iconType == MainActivityIcon.Activity)
                {
                    Assets.Scripts.R2Core.U3DUtils.ChangeSprite(btn.transform, "SpritePanel/Sprite", name);
                }
                if (iconType == MainActivityIcon.FestivalAC)
                {
                    Assets.Scripts.R2Core.U3DUtils.ChangeSprite(btn.transform, "SpritePanel/Sprite", name);
                }
            }

            if (iconType == MainActivityIcon.FirstCharge)
            {
                // This local variable hides the field of the same name, so only the clone's
                // "effect" child is changed. Its renderer's sortingOrder is set to 0, and
                // hasReward picks animation "2" over "1".
                SkeletonAnimation Sce_Zhucheng_FX = btn.transform.Find("effect").GetComponent<SkeletonAnimation>();
                MeshRenderer renderer = btn.transform.Find("effect").GetComponent<MeshRenderer>();
                renderer.sortingOrder = 0;
                if (Sce_Zhucheng_FX != null)
                {
                    if (hasReward)
                        Sce_Zhucheng_FX.AnimationName = "2";
                    else
                        Sce_Zhucheng_FX.AnimationName = "1";
                }
            }
            // Activity-style templates have two effect children, EffectF and EffectB, and the
            // others have a single "Effect". Each one is shown exactly when hasReward is true.
            if (iconType == MainActivityIcon.Activity || iconType == MainActivityIcon.FestivalAC)
            {
                Assets.Scripts.R2Core.U3DUtils.SetActive(btn.transform, "EffectF", hasReward);
                Assets.Scripts.R2Core.U3DUtils.SetActive(btn.transform, "EffectB", hasReward);
            }
            else
            {
                Assets.Scripts.R2Core.U3DUtils.SetActive(btn.transform, "Effect", hasReward);
            }

            UIButton uibtn = btn.GetComponent<UIButton>();
            // Adds the caller's callback to the clone's onClick list.
            EventDelegate.Add(uibtn.onClick, callback);

            // Slots 0–3 go on the top row at y = 90, and later slots go on a second row at y = -20
            // with no limit on length. Each column steps 110 units left from x = 0. For example,
            // activityNum 2 gives x = -220, y = 90, and activityNum 6 gives x = -(6-4)*110 = -220,
            // y = -20.
            float width = 90f;
            int topRowCount = 4;
            float space = 20;
            if (activityNum < topRowCount)
            {
                if (ActivitysWidget != null)
                {
                    float posx = -width*activityNum - space*activityNum;
                    float posy =  width;
                    btn.transform.localPosition = new Vector3(posx, posy, 0);

                }
            }
            else
            {
                if (ActivitysWidget != null)
                {
                    float posx = -width*(activityNum-topRowCount) - space*(activityNum-topRowCount);
                    float posy = -space;
                    btn.transform.localPosition = new Vector3(posx, posy, 0);

                }
            }


            // Advanced only after a clone is placed, so the counter matches the number of icons
            // made.
            activityNum++;
        }
    }

    /// <summary>
    /// 打开弹窗
    /// </summary>
    /// <param name="arg1"></param>
    public void OpenPopwindow(CommonPopWindow arg1)
    {
        // Sets type1 before showing, replacing whatever type the caller had set.
        arg1.type = commonPopType.commonPopType_type1;
        arg1.UiSHow();
    }

    /// <summary>
    /// 调整名字背景宽度
    /// </summary>
    void SetFontBgWidth()
    {
        // Each background becomes its label's width plus 80; for example, a name 120 wide gives a
        // background 200 wide. Runs at Start and on each language change.
        for (int i = 0; i < buildingsGO.Length; i++)
        {
            GameObject tmpBuild = buildingsGO[i];
            UISprite bgSprite = tmpBuild.transform.FindChild("NameBg").GetComponent<UISprite>();
            UILabel buildName = bgSprite.transform.FindChild("Name").GetComponent<UILabel>();

            bgSprite.width = buildName.width + 80;
        }
    }
}
