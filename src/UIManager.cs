/*
 * Keeps track of the NGUI windows placed under UIScaleRoot. It opens each window by loading a
 * prefab named after the window type, creating it, and naming its GameObject after that type, so
 * later lookups by type or name can find it. Non-modal windows go on windowStack, and the newest
 * is held in windowCurrent. Modal windows go in dialogWins in the order they opened, and one
 * shared DialogMaskWindow layer is placed relative to the top dialog. init must run first, and
 * Init must open the mask before any dialog. Every open request ends in the async load and
 * OnWindowLoaded, and removeWindow undoes that bookkeeping.
 */
using Assets.Scripts.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Used throughout through Singleton&lt;UIManager&gt;.Instance, including from inside its own
/// methods.
/// </summary>
public class UIManager : Singleton<UIManager>
{
    public const int UILAYER = 8;
    /// <summary>
    /// The depth passed to OrderWithMinDepth for the first dialog when no other dialog is listed,
    /// and for NewGuideTaskWindow.
    /// </summary>
    public const int HIDELAYER = 10;

    /// <summary>
    /// Member names double as window GameObject names. getWindowByID and clearOtherDialoagWindow
    /// convert an ID to a name with ToString, and removeWindow parses a name back with Enum.Parse,
    /// so renaming a member breaks those lookups.
    /// </summary>
    public enum WindowID
    {
        AnyWindow,
        MainWindow,
        BattleWindow,
        EquipWindow,
        EquipChangeWindow,
        SkillWindow,
        PackWindow,
        SmeltWindow,
        TransformWindow,
        SoulHorcruxWindow,
        ArenaWindow,
        MainTownWindow,
        EquipDetailWindow,
        SoulActiveUpWindow,
        ChatWindow,
        EliteWindow,
        ActivityWindow,
        WorldShopWindow,
        ConfirmBox,
        MercWindow,

        SearchWindow,

        MercGainWindow,

        PVPEntrance,

        //矿战
        MineWarfareWindow,

        //翻牌成功窗口
        MapSuccess,

        //佣兵阵法
        MercenaryArrayWindow,

        //撤退界面
        EliteSuccess,

        //强制撤退界面
        EliteFail,
        //首冲窗口
        FirstRechargeWindow,

        //任务栏界面
        TaskWindow,

        //血盟主界面
        GuildMainWindow,
        ReportWindow,

        PVEEntrance,
        HellWindow,
        SuitComposeWindow,
        SmeltWindow2,

        //佣兵探索
        MercExpore,
        RegenerateWin,

        MercstrengthenWindow,
        /// <summary>
        /// Shares the value of AnyWindow, so clearOtherDialoagWindow returns early for it exactly
        /// as it does for AnyWindow.
        /// </summary>
        NONE = AnyWindow, // a task row with no window to go to
    }

    private const float m_animSpeed = 1f;

    /// <summary>
    /// Set to Screen.width divided by Screen.height in setScreenDPI.
    /// </summary>
    public float fScreenHW;
    /// <summary>
    /// Set in init's load callback to the first Camera found among the UIRoot instance's children.
    /// </summary>
    public Camera gameCamera;


    private static UIManager m_instance;

    private maskRect m_maskRect = new maskRect();

    /// <summary>
    /// Assigned in init's load callback. setScreenDPI writes its manualHeight, and ShowLoginWindow
    /// parents the BattleLogic instance under it.
    /// </summary>
    public UIRoot NGUIRoot;
    public GameObject RenderViewRoot;
    /// <summary>
    /// Set to 1 in setScreenDPI, along with screenScaleY.
    /// </summary>
    public float screenScaleX;
    public float screenScaleY;
    /// <summary>
    /// Parent of every managed window. It is found by path once UIRoot has loaded, and it stays
    /// null until then. objToUIscaleRootPosition is the only member here that checks it for null
    /// before use.
    /// </summary>
    public GameObject UIScaleRoot;

    /// <summary>
    /// 打开窗口堆栈（非模态窗口）
    /// </summary>
    private List<WindowBase> windowStack;
    /// <summary>
    /// 当前窗口（非模态窗口）
    /// </summary>
    private WindowBase windowCurrent;

    /// <summary>
    /// 打开窗口时需要进行新手指引检查
    /// </summary>
    public bool isNeedCheckGuide;

    //品质颜色
    public static Color32[] qualityColor = new[]{
        new Color32(255, 255, 255, 255),
        new Color32(255, 255, 255, 255),
        new Color32(36, 209, 000, 255),
        new Color32(59, 206, 255, 255),
        new Color32(143, 059, 255, 255),
        new Color32(255, 053, 252, 255),
        new Color32(255, 155, 000, 255),
        new Color32(248, 5, 0, 255),
        new Color32(248, 5, 0, 255),
        new Color32(166, 005, 000, 255),
        new Color32(166, 005, 000, 255),
        new Color32(166, 005, 000, 255),
    };

    /// <summary>
    /// 新手指引UI窗体
    /// </summary>
    public GameObject guideWindow;

    /// <summary>
    /// Opens DialogMaskWindow through the normal dialog path. OnWindowLoaded recognises the name,
    /// stores the object in _maskLayer and deactivates it. Most dialog layering code uses
    /// _maskLayer without a null check, so this must complete before other dialogs load.
    /// </summary>
    public void Init()
    {
        openDialogWindow<DialogMaskWindow>();
    }

    /// <summary>
    /// Maps an ID to the call that opens its window. IDs with no case, such as MainWindow,
    /// AnyWindow or ConfirmBox, do nothing. Feature-gated cases call GameLogic.ShowFuncEnableTip
    /// first.
    /// </summary>
    public void OpenUIWindow(WindowID id)
    {
        switch (id)
        {
            case WindowID.BattleWindow:
                openWindow<BattleWindow>();
                break;
            case WindowID.EquipWindow:
                openWindow<EquipWindow>();
                break;
            case WindowID.EquipChangeWindow:
                //这个界面另有行数打开
                openWindow<EquipChangeWindow>();
                break;
            case WindowID.SkillWindow:
                //这个界面另有行数打开
                openWindow<SkillWindow>();
                break;
            case WindowID.PackWindow:
                openWindow<PackWindow>();
                break;
            case WindowID.SmeltWindow:
                // A true result from ShowFuncEnableTip ends the whole call without opening
                // anything; the same pattern repeats in every gated case below.
                if (GameLogic.ShowFuncEnableTip((int)VirtualFuncEanbleType.Smelt))
                    return;
                Singleton<UIManager>.Instance.openDialogWindow<SmeltWindow>();
                break;
            case WindowID.TransformWindow:
                if (GameLogic.ShowFuncEnableTip((int)VirtualFuncEanbleType.Transform))
                    return;
                openWindow<TransformWindow>();
                break;
            case WindowID.ArenaWindow:
                if (GameLogic.ShowFuncEnableTip((int)VirtualFuncEanbleType.Arena))
                    return;
                // When no enemies are cached, the arena info request is sent before the window is
                // opened. The window opens in both branches.
                if (Singleton<GameData>.Instance.arenaInfoData.enemys.Count > 0)
                    Singleton<UIManager>.Instance.openWindow<ArenaWindow>();
                else
                {
                    Singleton<ArenaLogic>.Instance.SendArenaInfo();
                    Singleton<UIManager>.Instance.openWindow<ArenaWindow>();
                }
                break;
            case WindowID.EquipDetailWindow:
                openWindow<EquipDetailWindow>();
                break;
            case WindowID.SoulActiveUpWindow:
                openWindow<SoulActiveUpWindow>();
                break;
            case WindowID.SoulHorcruxWindow:
                Singleton<UIManager>.Instance.openDialogWindow<SoulHorcruxWindow>();
                break;
            case WindowID.SearchWindow:
                // Removes every dialog except GuideWindow, ConfirmBox and DialogMaskWindow before
                // SearchWindow opens as a dialog.
                clearAllDialogWindow();
                Singleton<UIManager>.Instance.openDialogWindow<SearchWindow>();
                break;
            case WindowID.ChatWindow:
                // If BattleWindow already exists, only its tab is switched. Otherwise the tab is
                // set in the awake callback, after OnWindowLoaded has placed the new window.
                var openBattleWindow = getWindow<BattleWindow>();
                if (openBattleWindow != null)
                {
                    openBattleWindow.SetDefultTab(BattleTabType.chat);
                    break;
                }
                openWindow<BattleWindow>((BattleWindow c) =>
                {
                    c.SetDefultTab(BattleTabType.chat);
                });
                break;
            case WindowID.EliteWindow:
                if (GameLogic.ShowFuncEnableTip((int)VirtualFuncEanbleType.Elite))
                    return;
                // Besides the feature check, Elite also requires the player's LatestMapID to be at
                // least the configured mapId. Below that, a hint box is shown and nothing opens.
                var vfData = R2ConfigBase<int, R2CfgFuncEnable>.dataMap.Get((int)VirtualFuncEanbleType.Elite);
                if (Singleton<GameData>.Instance.mapdata.LatestMapID < vfData.mapId)
                {
                    Singleton<MsgBoxMgr>.Instance.ShowHintBox("Tips", LanguageRead.TextById("Backpack1034"), (bool ok) => { });
                    return;
                }
                openWindow<BattleWindow>((BattleWindow c) =>
                {
                    c.DefulteElite();
                });
                
                break;
            case WindowID.ActivityWindow:
                // The activity request is sent before the dialog load starts.
                Singleton<ActivityLogic>.Instance.SendActivity();
                Singleton<UIManager>.Instance.openDialogWindow<ActivityWindow>();
                break;
            case WindowID.WorldShopWindow:
                if (GameLogic.ShowFuncEnableTip((int)VirtualFuncEanbleType.WorldShop))
                    return;
                Singleton<UIManager>.Instance.openWindow<EXShopWindow>();
                Singleton<ShopLogic>.Instance.SendInitShop(ShopType.EXShop);
                break;
            case WindowID.FirstRechargeWindow:
                Singleton<UIManager>.Instance.openWindow<FirstRechargeWindow>();
                break;
            case WindowID.TaskWindow:
                if (GameLogic.ShowFuncEnableTip((int)VirtualFuncEanbleType.Task))
                    return;
                Singleton<UIManager>.Instance.openDialogWindow<TaskWindow>();
                break;
            case WindowID.GuildMainWindow:
                if (GameLogic.ShowFuncEnableTip((int)VirtualFuncEanbleType.Guild))
                    return;
                // A guild id of 0 opens the application dialog. Any other value opens
                // GuildMainWindow as a non-modal window.
                var playerGuildId = Singleton<GameData>.Instance.playerData.iGuildId;
                if (playerGuildId == 0)
                {
                    Singleton<UIManager>.Instance.openDialogWindow<GuildApplyWindow>();
                }
                else
                {
                    openWindow<GuildMainWindow>();
                }
                break;
            case WindowID.SuitComposeWindow:
                // This case is gated on BattaleArea and opens PVPEntrance, the same dialog that
                // MineWarfareWindow opens under a different gate.
                if (GameLogic.ShowFuncEnableTip((int)VirtualFuncEanbleType.BattaleArea))
                    return;
                //BattaleArea
                Singleton<UIManager>.Instance.openDialogWindow<PVPEntrance>();
                break;
            case WindowID.SmeltWindow2:
                if (GameLogic.ShowFuncEnableTip((int)VirtualFuncEanbleType.Smelt))
                    return;
               // Uses the same Smelt gate and dialog as SmeltWindow, then calls
               // ShowIndexContain(1) once the window has awoken.
               Singleton<UIManager>.Instance.openDialogWindow<SmeltWindow>((c) =>
               {
                   c.ShowIndexContain(1);
               });
                break;
            case WindowID.MineWarfareWindow:
                if (GameLogic.ShowFuncEnableTip((int)VirtualFuncEanbleType.MineWarfare))
                    return;
                Singleton<UIManager>.Instance.openDialogWindow<PVPEntrance>();
                break;
            case WindowID.MercGainWindow:
                if (GameLogic.ShowFuncEnableTip((int)VirtualFuncEanbleType.MercSearch))
                    return;
                // Opens SearchWindow through openWindow, while the SearchWindow case opens it
                // through openDialogWindow after clearing dialogs.
                Singleton<UIManager>.Instance.openWindow<SearchWindow>();
                break;
            case WindowID.HellWindow:
               if (GameLogic.ShowFuncEnableTip((int)VirtualFuncEanbleType.HellTrimaMap))
                    return;
                Singleton<UIManager>.Instance.openDialogWindow<PVEEntrance>();
                break;
            case WindowID.MercExpore:
                Singleton<UIManager>.Instance.openWindow<ExploreWindow>();
                break;
            case WindowID.RegenerateWin:
                Singleton<UIManager>.Instance.openWindow<RegenerateWindow>();
                break;
            case WindowID.MercstrengthenWindow:
                Singleton<UIManager>.Instance.openWindow<MercstrengthenWindow>();
                break;
        }
    }

    /// <summary>
    /// Clears the field first, then removes by name. If the window still exists, removeWindow's
    /// NewGuideTaskWindow branch calls UpdatePos, destroys it immediately and clears the field
    /// again.
    /// </summary>
    public void ClearGuideTaskWindow()
    {
        NewGuideTaskWindow = null;
        removeWindowByName("NewGuideTaskWindow");
    }

    /// <summary>
    /// 销毁窗口
    /// </summary>
    /// <param name="winName"></param>
    public void destoryWindowByName(string winName)
    {
        // Only destroys the GameObject, and Object.Destroy waits until the end of the frame.
        // Unlike removeWindow, it leaves windowStack, dialogWins and the mask layer untouched.
        Transform win = UIScaleRoot.transform.FindChild(winName);
        if (win != null)
        {
            Object.Destroy(win.gameObject);
        }
    }

    /// <summary>
    /// 得到窗口脚本
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T getWindow<T>() where T : UnityEngine.Component
    {
        // Looks up by type name, which works because OnWindowLoaded renames each created window to
        // typeof(T).Name. Transform.FindChild searches direct children only, so the window must
        // sit directly under UIScaleRoot.
        Transform win = UIScaleRoot.transform.FindChild(typeof(T).Name);
        if (win != null)
        {
            return win.GetComponent<T>();
        }
        return null;
    }

    /// <summary>
    /// For windows whose GameObject name differs from the component type name.
    /// </summary>
    public T getWindow<T>(string name) where T : UnityEngine.Component
    {
        Transform win = UIScaleRoot.transform.FindChild(name);
        if (win != null)
        {
            return win.GetComponent<T>();
        }
        return null;
    }

    /// <summary>
    /// Counts only non-modal windows in windowStack, matching on runtime type name. Dialogs are
    /// never counted.
    /// </summary>
    public int getWindowCount(string name)
    {
        int count = 0;
        foreach (var w in windowStack)
        {
            if (w.GetType().Name == name)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 得到窗口
    /// </summary>
    /// <param name="winName"></param>
    /// <returns></returns>
    public Transform getWindowByName(string winName)
    {
        return UIScaleRoot.transform.FindChild(winName);
    }

    /// <summary>
    /// Converts the ID to its member name and looks for a child with that name. It returns null
    /// when none exists.
    /// </summary>
    public Transform getWindowByID(WindowID id)
    {
        Transform retTrans = null;

        var name = id.ToString();

        var window = getWindowByName(name);
        if(window != null)
        {
            retTrans = window;
        }

        return retTrans;
    }

    /// <summary>
    /// 已经打开过窗口
    /// </summary>
    /// <param name="winName"></param>
    /// <returns></returns>
    public bool hasWndowByName(string winName)
    {
        return UIScaleRoot.transform.FindChild(winName) != null;
    }

    /// <summary>
    /// windowStack is created at once, but NGUIRoot, UIScaleRoot and gameCamera are set only after
    /// both prefabs are cached. When shouldupdate is true, UpdateMgr is added to GameManager
    /// instead of showing the login window.
    /// </summary>
    public void init(bool shouldupdate = false)
    {
        windowStack = new List<WindowBase>();

        Singleton<AssetCacheMgr>.Instance.CacheAssets(new[]
                                                      {
                                                          "UI/UIRoot.prefab",
                                                          "UI/LoadingWindow.prefab",
                                                      }, () =>
                                                         {
                                                             var obj =
                                                                 Singleton<AssetCacheMgr>.Instance
                                                                     .GetInstance<GameObject>("UI/UIRoot.prefab");
                                                             obj.name = "UIRoot";
                                                             // Keeps the UI root alive across scene loads.
                                                             UnityEngine.Object.DontDestroyOnLoad(obj);
                                                             NGUIRoot = obj.GetComponent<UIRoot>();
                                                             // The path must match the hierarchy inside the
                                                             // UIRoot prefab. If it does not, UIScaleRoot stays
                                                             // null and every lookup by name fails.
                                                             UIScaleRoot = GameObject.Find("UIRoot/Camera/UIScaleRoot");
                                                             gameCamera = obj.GetComponentInChildren<Camera>();

                                                             if (shouldupdate)
                                                             {
                                                                 GameManager.Instance.gameObject.AddComponent<UpdateMgr>().InitMgr();
                                                             }
                                                             else
                                                             {
                                                                 ShowLoginWindow();
                                                             }
                                                         });
    }

    public void ShowLoginWindow()
    {
        // The dim layer that message boxes sit on is needed from the login window on.
        Init();
        openWindow<LoginWindow>();
        AtlasManager.Instance.InitScenes();
        Singleton<AssetCacheMgr>.Instance.LoadAsset<UIAtlas>("Textures/Fighting/Fighting.prefab", false);
        // The BattleLogic instance is parented under NGUIRoot with unit scale and a local x of
        // 2000 once it has loaded.
        Singleton<AssetCacheMgr>.Instance.LoadInstance<GameObject>("Prefabs/BattleLogic.prefab",
            (GameObject battle) =>
            {
                battle.transform.parent = NGUIRoot.transform;
                battle.transform.localScale = Vector3.one;
                battle.transform.localPosition = new Vector3(2000, 0, 0);
            });
    }

    public void initNewPlayerGuideLayer()
    {
    }

    /// <summary>
    /// 某窗口是否已经存在
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public bool IsWindowExits<T>() where T : WindowBase
    {
        var warr = windowStack.ToArray();
        foreach (var windowBase in warr)
        {
            if (windowBase.GetType() == typeof(T))
                return true;
        }
        return false;
    }
    /// <summary>
    /// 是否显示该窗口
    /// </summary>
    /// <param name="winName"></param>
    /// <returns></returns>
    public bool isWindowShowByName(string winName)
    {
        var win = UIScaleRoot.transform.FindChild(winName);

        return win != null && win.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// 引导界面是否活跃 
    /// </summary>
    /// <returns></returns>
    public bool IsActiveGuideWindow()
    {
        bool isActive = false;
        if (guideWindow == null)
        {
            InintGuideWindow();
        }
        else
        {
            isActive = guideWindow.activeInHierarchy;
        }
        return isActive;
    }

    /// <summary>
    /// 激活隐藏引导窗口
    /// </summary>
    /// <param name="bActive"></param>
    public void ActieveGuideWindow(bool bActive, UnityEngine.Events.UnityAction endAction = null)
    {
        if (guideWindow == null)
        {
            InintGuideWindow();
        }
        if (guideWindow != null)
        {
            if (guideWindow.activeInHierarchy != bActive)
            {
                guideWindow.SetActive(bActive);
            }
        }

        //执行委托
        if (endAction != null)
        {
            endAction();
        }
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so if GuideWindow is inactive at this moment
    /// the field stays null.
    /// </summary>
    public void InintGuideWindow()
    {
        guideWindow = GameObject.Find("UIRoot/Camera/UIScaleRoot/GuideWindow");
    }

    //左下角变成左上角
    /// <summary>
    /// U3D的Y轴坐标变换成GUI的Y坐标
    /// </summary>
    /// <param name="orgPoint"></param>
    /// <returns></returns>
    public static Rect leftDownToleftUp_point(Rect orgPoint)
    {
        Rect aimPoint = new Rect(orgPoint.x, Screen.height - orgPoint.y - orgPoint.height, orgPoint.width, orgPoint.height);
        return aimPoint;
    }

    /// <summary>
    /// Same flip for a point, without a height term. With Screen.height 1080, y 100 becomes 980.
    /// </summary>
    public static Vector2 leftDownToleftUp_point(Vector2 orgPoint)
    {
        Vector2 aimPoint = new Vector2(orgPoint.x, Screen.height - orgPoint.y);
        return aimPoint;
    }

    /// <summary>
    /// 把任意物品转化到uiscaleroot的世界坐标下面
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static Vector3 objToUIscaleRootPosition(Transform pos)
    {
        if (Singleton<UIManager>.Instance.UIScaleRoot == null)
        {
            return Vector3.zero;
        }
        return Singleton<UIManager>.Instance.UIScaleRoot.transform.worldToLocalMatrix.MultiplyPoint3x4(pos.position);
    }

    /// <summary>
    /// 手机返回键
    /// </summary>
    public void OnBackPressed()
    {
        windowStack.RemoveAt(windowStack.Count - 1);
        WindowBase win = null;
        while (windowStack.Count > 0)
        {
            win = windowStack[windowStack.Count - 1];
            if (!win.IsDestoryed)
                break;
            windowStack.RemoveAt(windowStack.Count - 1);
        }
        if (win != null)
        {
            win.restoreWindow();
        }
        else
        {
            openMainWindow();
        }
    }

    public void ShowConnectWindow()
    {
        if (ConnectWindow != null)
        {
            ConnectWindow.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Looked up by name on every access. ShowConnectWindow and HideConnectWindow only toggle an
    /// existing instance and never create one.
    /// </summary>
    private Transform ConnectWindow { get { return UIScaleRoot.transform.FindChild("ConnectWindow"); } }

    public void HideConnectWindow()
    {
        if (ConnectWindow != null)
        {
            ConnectWindow.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 清除所有窗口（除了登陆界面）
    /// </summary>
    public void clearWindows()
    {
        for (var i = windowStack.Count - 1; i >= 0; i--)
        {
            removeWindow(windowStack[i]);
        }
        var diolist = new List<WindowBase>();
        foreach (var diawin in dialogWins)
        {
            diolist.Add(diawin);
        }
        for (var i = 0; i < diolist.Count; i++)
        {
            removeWindow(diolist[i]);
        }
        windowStack.Clear();
        dialogWins.Clear();
        if (_maskLayer != null)
        {
            _maskLayer.SetActive(false);
            dialogWins.Add(_maskLayer.GetComponent<WindowBase>());
        }
        // These names are removed by lookup under UIScaleRoot, whatever their list membership.
        // Missing names are skipped.
        removeWindowByName("MainWindow");
        removeWindowByName("EliteSuccess");
        removeWindowByName("EliteFail");
        removeWindowByName("GuideWindow");
        removeWindowByName("MainTownWindow");
    }

    /// <summary>
    /// Keeps the dialog named after winID plus GuideWindow, MainWindow, ConfirmBox and
    /// DialogMaskWindow. The list is walked backwards because each removal deletes the entry from
    /// dialogWins.
    /// </summary>
    public void clearOtherDialoagWindow(WindowID winID)
    {
        if (winID == WindowID.AnyWindow)
            return;
        var name = winID.ToString();
        for (int i = dialogWins.Count - 1; i >= 0; i--)
        {
            var diawin = dialogWins[i];
            if (diawin.name != name && diawin.name != "GuideWindow"
                && diawin.name != "MainWindow" && diawin.name != "ConfirmBox"
                && diawin.name != "DialogMaskWindow")
            {
                removeWindowByName(diawin.name);
            }
        }
    }

    /// <summary>
    /// Like clearOtherDialoagWindow, but keeps only GuideWindow, ConfirmBox and DialogMaskWindow.
    /// </summary>
    public void clearAllDialogWindow()
    {
        for (int i = dialogWins.Count - 1; i >= 0; i--)
        {
            var dia = dialogWins[i];
            if (dia.name != "GuideWindow" && dia.name != "ConfirmBox"
                && dia.name != "DialogMaskWindow")
            {
                removeWindowByName(dia.name);
            }
        }
    }

    //网络重连
    public void OnNetResume()
    {
    }

    /// <summary>
    /// First of three steps that run together. The window is shrunk to 0.14 at once and held at
    /// alpha 0.2 for 0.1 s. Existing tweens are not removed here.
    /// </summary>
    private void OnShowReduceAnimation(GameObject win)
    {
        if (win != null)
        {
            var alpha = win.AddComponent<TweenAlpha>();
            alpha.from = 0.2f;
            alpha.to = 0.2f;
            alpha.duration = 0.1f;
            win.transform.localScale = new Vector3(0.14f, 0.14f, 1);
        }
    }

    /// <summary>
    /// From 0.1 s to 0.3 s, the window grows from 0.14 to 1.04 and fades from alpha 0.2 to 1.
    /// </summary>
    private void OnShowEnlage(GameObject win)
    {
        if (win != null)
        {
            var scale = win.AddComponent<TweenScale>();
            scale.from = new Vector3(0.14f, 0.14f, 1);
            scale.to = new Vector3(1.04f, 1.04f, 1);
            scale.duration = 0.2f;
            scale.delay = 0.1f;
            var alpha = win.AddComponent<TweenAlpha>();
            alpha.from = 0.2f;
            alpha.to = 1;
            alpha.delay = 0.1f;
            alpha.duration = 0.2f;
        }
    }

    /// <summary>
    /// From 0.3 s to 0.4 s, it settles from 1.04 back to 1. On finish, it starts the ConfirmBox
    /// guide for every window that plays this sequence.
    /// </summary>
    private void OnShoEndAnimation(GameObject win)
    {
        if (win != null)
        {
            var scale = win.AddComponent<TweenScale>();
            scale.from = new Vector3(1.04f, 1.04f, 1);
            scale.to = new Vector3(1, 1, 1);
            scale.duration = 0.1f;
            scale.delay = 0.3f;
            EventDelegate.Add(scale.onFinished, GuideAffterMesgTips);
        }
    }

    private void GuideAffterMesgTips()
    {
        Singleton<GuideManager>.Instance.BeginGuide(WindowID.ConfirmBox);
    }

    /// <summary>
    /// Acts only when dialogWins holds more than one entry. ShowMaskDialog skips that check.
    /// </summary>
    public void ShowMaskDialogEndGuide(bool isShow)
    {
        if (dialogWins.Count > 1)
        {
            _maskLayer.gameObject.SetActive(isShow);
        }
    }

    public void ShowMaskDialog(bool isShow)
    {
        _maskLayer.gameObject.SetActive(isShow);
    }

    //显示蒙版，压在所有界面之上
    public void ShowMaskWindow(bool isShow, WindowBase winBase)
    {
        if (winBase != null)
        {
            GameObject winObj = winBase.gameObject;
            if (winObj != null)
            {
                _maskLayer.gameObject.SetActive(isShow);
                if (isShow)
                {
                    var alphas = winObj.GetComponents<TweenAlpha>();
                    for (var i = 0; i < alphas.Count(); i++)
                    {
                        Object.DestroyImmediate(alphas[i]);
                    }
                    var scales = winObj.GetComponents<TweenScale>();
                    for (var i = 0; i < scales.Count(); i++)
                    {
                        Object.DestroyImmediate(scales[i]);
                    }
                    if (dialogWins.Count > 0)
                    {
                        ResetConfirmBox();
                    }
                    OnShowReduceAnimation(winObj);
                    OnShowEnlage(winObj);
                    OnShoEndAnimation(winObj);
                }
                else
                {
                    if (dialogWins.Count > 1)
                    {
                        _maskLayer.gameObject.SetActive(true);
                        var maskBase = _maskLayer.GetComponent<WindowBase>();
                        maskBase.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].BaseDepth - 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Requires at least one dialog, since it indexes the last entry. With a ConfirmBox present and
    /// a top LimitDepth of 25, the mask gets 25 and the ConfirmBox gets 26. Without a ConfirmBox,
    /// only the mask moves.
    /// </summary>
    public void ResetConfirmBox()
    {
        ConfirmBox confirmBox = getWindow<ConfirmBox>();
        if (confirmBox != null)
        {
            var maskBase = _maskLayer.GetComponent<WindowBase>();
            maskBase.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].LimitDepth);
            confirmBox.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].LimitDepth + 1);
        }
        else
        {
            var maskBase = _maskLayer.GetComponent<DialogMaskWindow>();
            maskBase.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].LimitDepth);
        }
    }

    /// <summary>
    /// Assigned only in OnWindowLoaded when DialogMaskWindow loads.
    /// </summary>
    private GameObject _maskLayer;
    /// <summary>
    /// Set to true when a prefab load begins, and back to false at the end of the load callback.
    /// </summary>
    private bool _isWindowLoading;
    /// <summary>
    /// windowAwake: 当窗口创建，awake函数调用后的回调
    /// </summary>
    /// <param name="onWindowAwake"></param>
    private void OnWindowLoaded<T>(GameObject go, CallBack<T> onWindowAwake) where T : WindowBase
    {
        if (go != null)
        {
            go.name = typeof(T).Name;
            var windowActive = (WindowBase)go.GetComponent<T>();
            if (windowActive == null)
                return;
            // OnWindowOpened runs after the object is renamed and moved to the world origin, and
            // before any depth ordering.
            windowActive.transform.position = Vector3.zero;
            windowActive.OnWindowOpened();

            //遮罩层窗口特殊处理
            if (go.name == "DialogMaskWindow")
            {
                _maskLayer = go;
                go.gameObject.SetActive(false);
            }
            //特殊处理
            if (go.name == "NewGuideTaskWindow")
            {
                NewGuideTaskWindow = windowActive;
                // NewGuideTaskWindow goes into neither list. It is tracked only through its field.
                windowActive.OrderWithMinDepth(HIDELAYER);
            }
            else if (windowActive.isDialogWindow)
            {
                //模态窗口
                if (typeof(T) != typeof(GuideWindow))
                {
                    // Stacked dialogs go above the current top. With a top LimitDepth of 30 and an
                    // active ConfirmBox, the ConfirmBox gets 29, the mask 30 and the new window
                    // 31, which moves the ConfirmBox under the mask.
                    if (dialogWins.Count > 0)
                    {
                        //confirmbox判断特殊处理
                        ConfirmBox confirmBox = getWindow<ConfirmBox>();
                        if (confirmBox != null && confirmBox.isActiveAndEnabled)
                        {
                            if (confirmBox != null)
                            {
                                confirmBox.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].LimitDepth - 1);
                            }
                            var maskBase = _maskLayer.GetComponent<WindowBase>();
                            maskBase.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].LimitDepth);
                            windowActive.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].LimitDepth + 1);
                        }
                        else
                        {
                            var maskBase = _maskLayer.GetComponent<WindowBase>();
                            maskBase.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].LimitDepth);
                            windowActive.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].LimitDepth + 1);
                        }
                    }
                    else
                    {
                        // Only the first listed dialog starts at HIDELAYER.
                        windowActive.OrderWithMinDepth(HIDELAYER);
                    }
                    dialogWins.Add(windowActive);
                }
                else
                {
                    //指引窗口
                    windowActive.OrderWithMinDepth(1000);
                }
                //按需求修改遮罩层显隐点击bug BUG ID:0062745
                var isShowConfire = false;
                // The mask stays forced on for GuideWindow when an active ConfirmBox exists, or
                // when the current guide step has GuideType 0 and at least two dialogs are listed.
                var gcfg = Singleton<GuideManager>.Instance.GetCurentStepInfo();
                ConfirmBox confirmBox2 = getWindow<ConfirmBox>();
                //按需求修改遮罩层显隐点击bug
                if (confirmBox2 != null && confirmBox2.gameObject.activeInHierarchy)
                {
                    isShowConfire = true;
                }else if (gcfg!=null&&gcfg.GuideType==0 && dialogWins.Count >= 2)
                {
                    isShowConfire = true;
                }
                //如果是引导窗口，不显示遮罩层
                if (_maskLayer != null && go.name == "GuideWindow" && !isShowConfire || go.name == "DialogMaskWindow")
                {
                    _maskLayer.gameObject.SetActive(false);
                }
                else if (_maskLayer != null)
                {
                    _maskLayer.gameObject.SetActive(true);
                }
            }
            else
            {
                // 非模态窗口的打开规则
                if (windowCurrent != null && windowCurrent.GetType().Name != "MainWindow")
                {
                    removeWindow(windowCurrent);
                }
                windowStack.Add(windowActive);
                windowCurrent = windowActive;
                // LoginWindow keeps its prefab depths. MainWindow gets minimum depth 0, and every
                // other non-modal window gets maximum depth -1.
                if (typeof(T) != typeof(LoginWindow))
                {
                    if (typeof(T) != typeof(MainWindow))
                    {
                        windowActive.OrderWithMaxDepth(-1);
                    }
                    else
                        windowActive.OrderWithMinDepth(0);
                }
            }
            if (windowActive.isNeedAnimation)
            {
                OnShowReduceAnimation(go);
                OnShowEnlage(go);
                OnShoEndAnimation(go);
            }

            if (onWindowAwake != null)
            {
                onWindowAwake((T)windowActive);
            }
        }
    }

    public void openDialogWindow<T>() where T : WindowBase
    {
        openDialogWindow<T>(null);
    }

    /// <summary>
    /// Routes to the shared private openWindow. The loaded window is still classified by its own
    /// isDialogWindow.
    /// </summary>
    public void openDialogWindow<T>(CallBack<T> onWindowAwake) where T : WindowBase
    {
        openWindow(onWindowAwake, true, false, true);
    }

    public void openMainWindow()
    {
        openWindow<MainWindow>();
    }

    private void openTipsWindow<T>(CallBack<T> onWindowAwake) where T : WindowBase
    {
        openWindow(onWindowAwake, true, false, false);
    }

    public void openWindow<T>() where T : WindowBase
    {
        openWindow<T>((CallBack<T>)null);
    }

    public void openWindow<T>(CallBack<T> onWindowAwake) where T : WindowBase
    {
        openWindow(onWindowAwake, false, false, true);
    }

    public void openWindow<T>(CallBack<T> onWindowAwake, bool hideOld) where T : WindowBase
    {
        openWindow(onWindowAwake, false, false, hideOld);
    }

    /// <summary>
    /// isNeedCheckGuide is reset on every call. It ends true only when a window of the same name
    /// already exists. An existing MainWindow returns earlier and leaves it false. MainWindow is
    /// told the requested type name before loading.
    /// </summary>
    private void openWindow<T>(CallBack<T> onWindowAwake, bool isDialog, bool closeOld, bool hideOld) where T : WindowBase
    {
        isNeedCheckGuide = false;
        if (typeof(T) == typeof(MainWindow))
        {
            var mainWindow = Singleton<UIManager>.Instance.getWindow<MainWindow>();
            if (mainWindow != null)
                return;
        }
        if (getWindowByName(typeof(T).Name) != null)
        {
            isNeedCheckGuide = true;
            return;
        }
        var mutex = Singleton<UIManager>.Instance.getWindow<MainWindow>();
        if (mutex != null)
        {
            mutex.UpdateSelectPos(typeof(T).Name);
        }
        var prefabName = "UI/" + typeof(T).Name + ".prefab";
        _isWindowLoading = true;
        Singleton<AssetCacheMgr>.Instance.CacheAsset(prefabName, () =>
        {
            // Checked again after the async load, since a second request for the same type made
            // while the first was pending would otherwise create a duplicate.
            if (getWindowByName(typeof(T).Name) != null)
                return;
            GameObject go = null;
            try
            {
                go = MonoBase.CreateNGUIObj(prefabName);
            }
            catch (Exception e)
            {
                // A creation error is shown in red in the tips window. finally still calls
                // OnWindowLoaded, which ignores a null object.
                TipsManager.Instance.ShowTips(prefabName + " awake 处报错：" + e.Message + ", " + e.StackTrace, R2Color.Red);
            }
            finally
            {
                OnWindowLoaded(go, onWindowAwake);
                CheckSnowEffect();
            }
            _isWindowLoading = false;
        });
    }

    /// <summary>
    /// Returns early when MainTownWindow is absent. Otherwise it reads the name of UIScaleRoot's
    /// last child.
    /// </summary>
    private void CheckSnowEffect()
    {
        var main = Singleton<UIManager>.Instance.getWindow<MainTownWindow>();
        if (main == null)
            return;
        var test = this.UIScaleRoot.transform.GetChild(this.UIScaleRoot.transform.childCount - 1).name;
    }

    /// <summary>
    /// The mask is only hidden, never destroyed. NewGuideTaskWindow is destroyed without any list
    /// update. Leaving MercGainWindow or EliteFail triggers an ExitWindow guide check with the
    /// WindowID parsed from the name, which must match a member. DestroyImmediate makes lookups by
    /// name in the same frame stop finding the window. endAction runs after destruction.
    /// </summary>
    public void removeWindow(WindowBase win, UnityEngine.Events.UnityAction endAction = null)
    {
        if (win != null)
        {
            if (win.name == "DialogMaskWindow")
            {
                _maskLayer.gameObject.SetActive(false);
                return;
            }
            if (win.name == "NewGuideTaskWindow")
            {
                var newGuide = win as NewGuideTaskWindow;
                newGuide.UpdatePos();
                Object.DestroyImmediate(win.gameObject);
                NewGuideTaskWindow = null;
                return;
            }
            if (win.name == "MercGainWindow" || win.name == "EliteFail")
            {
                var id = (WindowID)Enum.Parse(typeof(WindowID), win.name);
                Singleton<GuideManager>.Instance.CheckGuideToShow(GuideManager.TriggerType.ExitWindow, (int)id);
            }
            if (win.isDialogWindow)
            {
                // Tweens are disabled before the deferred Destroy so they cannot run again before
                // the component goes away.
                if (win.isNeedAnimation)
                {
                    var alphas = win.GetComponents<TweenAlpha>();
                    for (var i = 0; i < alphas.Count(); i++)
                    {
                        alphas[i].enabled = false;
                        Object.Destroy(alphas[i]);
                    }
                    var scales = win.GetComponents<TweenScale>();
                    for (var i = 0; i < scales.Count(); i++)
                    {
                        scales[i].enabled = false;
                        Object.Destroy(scales[i]);
                    }
                }
                // The dialog leaves dialogWins before the mask is re-layered, so
                // resetDialoagMaskWindow works from the remaining dialogs.
                dialogWins.Remove(win);
                resetDialoagMaskWindow(win);
            }
            else
            {
                windowStack.Remove(win);
            }
            Object.DestroyImmediate(win.gameObject);
            if (endAction != null)
            {
                endAction();
            }
            CheckSnowEffect();
        }
    }

    /// <summary>
    /// Applies only with more than one dialog. It puts the mask one below the top dialog's
    /// BaseDepth and shows it.
    /// </summary>
    public void resetMaskWindow()
    {
        if (dialogWins.Count > 1)
        {
            var maskBase = _maskLayer.GetComponent<DialogMaskWindow>();
            maskBase.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].BaseDepth - 1);
            _maskLayer.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Called after win has left dialogWins. With a top LimitDepth of 40 and an active ConfirmBox,
    /// the mask gets 41 and the ConfirmBox 42, both above the top dialog. Otherwise, with more than
    /// one dialog remaining, the mask sits at BaseDepth - 1.
    /// </summary>
    public void resetDialoagMaskWindow(WindowBase win)
    {
        if (dialogWins.Count > 1)
        {
            //confirmbox判断特殊处理
            ConfirmBox confirmBox = getWindow<ConfirmBox>();
            if (confirmBox != null && confirmBox.isActiveAndEnabled)
            {
                var maskBase = _maskLayer.GetComponent<WindowBase>();
                maskBase.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].LimitDepth + 1);
                if (confirmBox != null)
                {
                    confirmBox.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].LimitDepth + 2);
                }
            }
            else
            {
                var maskBase = _maskLayer.GetComponent<DialogMaskWindow>();
                maskBase.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].BaseDepth - 1);
            }
        }
        // With exactly one dialog left and a removed window other than GuideWindow, the mask is
        // hidden unless an active ConfirmBox needs it. With none left, nothing changes.
        if (_maskLayer && dialogWins.Count == 1 && win.name != "GuideWindow")
        {
            ConfirmBox confirmBox = getWindow<ConfirmBox>();
            if (confirmBox != null && confirmBox.isActiveAndEnabled)
            {
                var maskBase = _maskLayer.GetComponent<WindowBase>();
                maskBase.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].LimitDepth + 1);
                if (confirmBox != null)
                {
                    confirmBox.OrderWithMinDepth(dialogWins[dialogWins.Count - 1].LimitDepth + 2);
                }
            }
            else
            {
                _maskLayer.gameObject.SetActive(false);
            }
        }
    }

    public void removeWindow<T>() where T : WindowBase
    {
        removeWindowByName(typeof(T).Name);
    }

    /// <summary>
    /// Only toggles the active state; neither list changes. The Unity bool check also rejects a
    /// destroyed object that a null comparison would let through. endAction runs whenever the
    /// reference itself is non-null.
    /// </summary>
    public void activeWindow(WindowBase win, bool isActive, UnityEngine.Events.UnityAction endAction = null)
    {
        if (win != null)
        {
            if (win)
            {
                win.gameObject.SetActive(isActive);
            }
            if (endAction != null)
            {
                endAction();
            }
        }
    }

    /// <summary>
    /// When no window has this name, nothing happens and endAction is not called.
    /// </summary>
    public void activeWindow(string winName, bool isActive, UnityEngine.Events.UnityAction endAction = null)
    {
        //遍历window列表找到新界面
        Transform wintr = UIScaleRoot.transform.FindChild(winName);
        if (wintr != null)
        {
            var win = wintr.gameObject.GetComponent<WindowBase>();
            if (win != null)
            {
                activeWindow(win, isActive, endAction);
            }
        }
    }

    /// <summary>
    /// Goes through removeWindow, so the lists and the mask are updated. When the name is not
    /// found, endAction is not called.
    /// </summary>
    public void removeWindowByName(string winName, UnityEngine.Events.UnityAction endAction = null)
    {
        //遍历window列表找到新界面
        Transform wintr = UIScaleRoot.transform.FindChild(winName);
        if (wintr != null)
        {
            var win = wintr.gameObject.GetComponent<WindowBase>();
            if (win != null)
            {
                removeWindow(win, endAction);
            }
        }
    }

    private struct maskRect
    {
        public Transform body;
        public UISprite top;
        public UISprite left;
        public UISprite right;
        public UISprite bottom;
    }

    /// <summary>
    /// 窗口需要响应屏幕转屏
    /// </summary>
    /// <returns></returns>
    IEnumerator screenRote()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// At an aspect (width/height) of at least 0.666667, the UI height is fixed at 960. Narrower
    /// screens get 640 / aspect, so 720x1280 (0.5625) gives 1137 after truncation. This keeps about
    /// 640 units across.
    /// </summary>
    public void setScreenDPI()
    {
        float fscreen = (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;

        NGUIRoot.manualHeight = (fscreen >= 0.666667f) ? 960 : (int)(640.0f / fscreen);
        screenScaleX = 1;
        screenScaleY = 1;
        fScreenHW = (float)Screen.width / (float)Screen.height;



    }
    public void switchWindow<T>() where T : WindowBase
    {
        switchWindow<T>((CallBack<T>)null);
    }

    /// <summary>
    /// Passes closeOld as true and otherwise follows the same load and OnWindowLoaded path as
    /// openWindow.
    /// </summary>
    public void switchWindow<T>(CallBack<T> onWindowAwake) where T : WindowBase
    {
        openWindow(onWindowAwake, false, true, true);
    }

    /// <summary>
    /// The non-modal window most recently placed by OnWindowLoaded.
    /// </summary>
    public WindowBase CurrentWindow
    {
        get { return windowCurrent; }
    }

    /// <summary>
    /// Set when NewGuideTaskWindow loads and cleared when it is removed.
    /// </summary>
    public WindowBase NewGuideTaskWindow;
    /// <summary>
    /// Kept in opening order, and the last entry is the top dialog that all depth layering is based
    /// on. It is created here at field initialisation, whereas windowStack is created in init.
    /// </summary>
    private List<WindowBase> dialogWins = new List<WindowBase>();

    private static CallBack<BattleWindow> battleCallback;
    private static System.Action<bool> battleCallbackForEnd;
    private static CallBack<BattleWindow> battleOpenCallback;
    private static CallBack<SmeltWindow> smeltCallback;
}
