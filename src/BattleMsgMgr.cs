/*
 * Battle message log panel. AddSysInfos stores text in the shared chat data and, if a manager
 * exists in the scene, refreshes the wrap panel's index range and scrolls to the newest line.
 * Auto-scroll pauses while the user drags and resumes once a drag ends at the bottom. While
 * enabled the panel also listens for map changes to update the map name and next-stage hint.
 */
using OBRANOR.Config;
using System;
using UnityEngine;

public class BattleMsgMgr : MonoBehaviour
{
    private static BattleMsgMgr _instance = null;
    public static BattleMsgMgr Instance
    {
        get
        {
            // Found by scene search on first use and cached; it is null when no instance exists,
            // which AddSysInfos checks.
            if (_instance == null)
            {
                _instance = UnityEngine.Object.FindObjectOfType<BattleMsgMgr>();
            }
            return _instance;
        }
    }

    public CustomWrapPanel wrappanel;
    public UIScrollView scrollView;
    public UIPanel mpanel;
	public int type;
    public UILabel MapName;
    bool IsEnablel;
    /// <summary>
    /// True from a drag start until a drag ends at the bottom; while set, Add does not auto-scroll.
    /// </summary>
    bool IsLock;
    bool isfirst = true;

    public UILabel stageHintLabel;

    void Awake()
    {
        scrollView.onDragStarted += OnDragStareted;
        scrollView.onDragFinished += OnDragFinished;
    }

    void OnDragFinished()
    {
        // Clears the lock only if the content's bottom is at or above the panel's bottom-left
        // corner, meaning the user dragged back to the end.
        if (scrollView.bounds.min.y >= mpanel.localCorners[0].y)
        {
            IsLock = false;
        }
    }
    void OnDragStareted()
    {
        IsLock = true;
    }

    void Start()
    {
        GetIndex();
        wrappanel.Init();
        wrappanel.Jumplast();
    }

    void GetIndex()
    {
        // An empty list yields the range 0 to -1.
        int start = 0, end = -1;
        int count = Singleton<GameData>.Instance.chatData.ContentList.Count;
        if (count > 0)
        {
            start = Singleton<GameData>.Instance.chatData.ContentList[0].index;
            end = Singleton<GameData>.Instance.chatData.ContentList[count - 1].index;
        }
        wrappanel.UpdateIndex(start, end);
    }
    void OnEnable()
    {
        // The first enable skips the refresh because Start builds and positions the panel; later
        // enables reload the range and jump to the last message.
        if (!isfirst)
        {
            GetIndex();
            wrappanel.Jumplast();
        }
        else
        {
            isfirst = false;
        }
        IsEnablel = true;

        ChangeMapName();
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ChangeMap, OnMapChange);
    }
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ChangeMap, OnMapChange);
        IsEnablel = false;
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ChangeMap, OnMapChange);
    }

    void OnMapChange(params object[] par)
    {
        ChangeMapName();
    }

    void ChangeMapName()
    {
        var mapConfig = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgMapContainer>.dataMap.Get(Singleton<GameData>.Instance.mapdata.CurMap.ContainerID);
        if (mapConfig == null)
        {
            return;
        }
        MapName.text = LanguageRead.TextById(mapConfig.lanNameID) + " " + Singleton<GameData>.Instance.mapdata.CurMap.maprank;

        var funcList = new System.Collections.Generic.List<OBRANOR.Config.R2CfgFuncEnable>();
        foreach (var item in OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgFuncEnable>.dataMap.Values)
        {
            funcList.Add(item);
        }

        // The hint uses the entry with the lowest mapId beyond the latest reached map among those
        // flagged for map change; if none is left, a fixed text is used.
        var newStageList = funcList.FindAll(e => e.mapId > Singleton<GameData>.Instance.mapdata.LatestMapID && e.levedisplay == (int)Levedis.MapChange);

        newStageList.Sort((x, y) => x.mapId.CompareTo(y.mapId));

        if (newStageList.Count > 0)
        {
            var firstStage = newStageList[0];
            stageHintLabel.text = LanguageRead.TextById(firstStage.lanDescID);
        }else
        {
            stageHintLabel.text = LanguageRead.TextById("Basic_153");
        }
    }

    //外部接口
    public static void AddSysInfos(string text)
    {
        Singleton<GameData>.Instance.chatData.AddBattMsg(text);
        if (Instance != null)
        {
            Instance.Add();
        }
    }

    //内部接口
    void Add()
    {
        GetIndex();
        if (IsEnablel && !IsLock)
        {
            wrappanel.WrapContent();
            scrollView.InvalidateBounds();
            float maxclip = mpanel.finalClipRegion.w;
            // finalClipRegion holds center and size, so this is the clip area's bottom edge:
            // center y 0 and height 400 give -200.
            float refrencepanelheightmid = mpanel.finalClipRegion.y - maxclip * 0.5f;
            float target = scrollView.bounds.min.y;
            // Content that ends above the bottom edge needs no scroll; otherwise, with the content
            // bottom at -260, the view springs up by 60.
            if (refrencepanelheightmid < target)
            {
                return;
            }
            SpringPanel.Begin(scrollView.gameObject, scrollView.transform.localPosition + new Vector3(0f, refrencepanelheightmid - target), 16);
        }
    }
}
