/*
 * Defines GameConfig, read from the JSON text asset GameConfig in Resources, and GameManager, the
 * root object that outlives scene loads. Awake loads the config, publishes the static instance,
 * starts timer polling and initialises the logic singletons. It then adds a resource loader
 * component chosen by resourceLoadType and initialises UIManager for it. Unity's Update,
 * FixedUpdate and LateUpdate are forwarded to the LogicNode root methods, and the 60-second
 * heartbeat starts only when RequestInfo is called.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Public fields are filled by JsonUtility, so their names must match the keys in the GameConfig
/// asset.
/// </summary>
[System.Serializable]
public class GameConfig
{
    public string version;
    public bool isShowGuide;
}


public class GameManager : LogicNode , IEventListener
{
    public bool m_isShowGuide = false;
    public bool m_bABIsLoadec = false;
    public bool m_isShowDialog = true;
    public bool m_bCanBeginGuide = true;

    public ResourceLoadType resourceLoadType;

    public string localVersion;
     
    public bool ConnectNet = true ;
    #region Fields
    /// <summary>
    /// Set in Awake and cleared in OnApplicationQuit; Instance is null before Awake runs, which is
    /// why callers such as FirstLoginMgr.CheckNext test it.
    /// </summary>
    private static GameManager m_instance = null;
    #endregion

    #region Properties
    /// <summary>
    /// Retrieves singleton instance of this class.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    /// <summary>
    /// Retrieves whether singleton instance is present or not.
    /// </summary>
    public static bool IsValid
    {
        get
        {
            return m_instance !=null ;
        }
    }
    #endregion

    #region Event Handlers
    /// <summary>
    /// Same priority 0 for every event key.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    #endregion

    #region Mono Functions
    public bool IsInitialized { get; private set; }

    public void crashtest()
    {
    }

    

    void Awake()
    {
        Debug.logger.logEnabled = false;
        LoadGameConfig();
        Debug.logger.logEnabled = true;
        // Assigned only after LoadGameConfig returns; a missing GameConfig asset throws there and
        // leaves the instance null.
        m_instance = this;
        Application.targetFrameRate = 30;
        // -1 is SleepTimeout.NeverSleep, keeping the screen on.
        Screen.sleepTimeout = -1;
        DontDestroyOnLoad(gameObject);
        IsInitialized = false;

        // StartCoroutine runs _Initialize up to its first yield at once, so IsInitialized is
        // already true when this line returns.
        StartCoroutine(_Initialize());
        InitLogic();

        // TimerManager is driven from here, every 0.01 s starting immediately, rather than from
        // Update.
        InvokeRepeating("UpdateTimer", 0f, 0.01f);
        FacebookObject.Instance.InitFacebook();

        //打开推送服务
        gameObject.AddComponent<PlatformNotificationMessage>();
        // Only the loader without dependencies passes true to UIManager.init; every other value,
        // including the resource loader fallback, uses the default call.
        if (resourceLoadType == ResourceLoadType.AssetbundleLoadWithoutDependency)
        {
            gameObject.AddComponent<AssetbundleWithoutDependencyLoader>();
            UIManager.Instance.init(true);
        }
        else if (resourceLoadType == ResourceLoadType.AssetbundleWithDependency)
        {
            gameObject.AddComponent<AssetbundleWithDependency>();
            UIManager.Instance.init();
        }
        else
        {
            gameObject.AddComponent<ResourceAssetLoader>();
            UIManager.Instance.init();
        }
    }


    void LoadGameConfig()
    {
        TextAsset configAsset = Resources.Load<TextAsset>("GameConfig");
        GameConfig gameConfig = JsonUtility.FromJson<GameConfig>(configAsset.text);
        localVersion = gameConfig.version;
        m_isShowGuide = gameConfig.isShowGuide;
    }
    /// <summary>
    /// The sign-in SDK's answer to PlatformSdkLogin.SdkBindAccount, sent to this object: the account of that type ("3"
    /// the game's account service, "4" Facebook) is bound, and SettingLogic tells the server.
    /// </summary>
    void OnSdkBindAccount(string accountType)
    {
        // Other account types set no flag but are still sent to the server.
        if (accountType == "3")
            Singleton<GameData>.Instance.loginData.isSdkBindR2 = 1;
        else if (accountType == "4")
            Singleton<GameData>.Instance.loginData.isSdkBindFb = 1;
        Singleton<SettingLogic>.Instance.SendAccountBind(0, accountType);
    }

    void HeartBeat()
    {
        Singleton<GameLogic>.Instance.ReqHeart();
    }
    void UpdateTimer()
    {
        TimerManager.Instance.update();
    }

    void Start()
    {

    }



    void OnDestroy()
    {
    }



    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
    }

    void Update()
    {
		OnUpdateRoot();
    }
    

    void FixedUpdate()
    {
        // Logic frames run before the fixed-update pass within each physics step.
        OnLogicFrameRoot();
		OnFixedUpdateRoot();

    }

    void LateUpdate()
    {
        OnLateUpdateRoot();
    }

    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();
        m_instance = null;
    }
    #endregion

    #region Event Functions
    /// <summary>
    /// No key is handled; every event returns false.
    /// </summary>
    public bool HandleEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            default:
                break;
        }

        return false;
    }
    #endregion





    void OnApplicationPause(bool pauseStatus)
    {
    }


    IEnumerator _Initialize()
    {
        IsInitialized = true;
        yield return 0;
    }

    /// <summary>
    /// Calls Init on each logic singleton in this fixed order, once per Awake.
    /// </summary>
    public void InitLogic()
    {
        Singleton<PlayerLogic>.Instance.Init();
        Singleton<PackLogic>.Instance.Init();
        Singleton<EquipLogic>.Instance.Init();
        Singleton<MercLogic>.Instance.Init();
        Singleton<SettingLogic>.Instance.Init();
        Singleton<Chatlogic>.Instance.Init();
        Singleton<MailLogic>.Instance.Init();
        Singleton<ShopLogic>.Instance.Init();
        Singleton<MessageLogic>.Instance.Init();
        Singleton<GameLogic>.Instance.Init();
        Singleton<CheckInLogic>.Instance.Init();
        Singleton<RechargeLogic>.Instance.Init();
        Singleton<SkillLogic>.Instance.Init();
        Singleton<HellLogic>.Instance.Init();
        Singleton<GuildLogic>.Instance.Init();
        Singleton<GuildWarLogic>.Instance.Init();
        Singleton<RatingLogic>.Instance.Init();
        Singleton<GuildBossLogic>.Instance.Init();
        Singleton<FriendLogic>.Instance.Init();
        Singleton<WingLogic>.Instance.Init();
        Singleton<GuildStageLogic>.Instance.Init();
        Singleton<EXPAppleLogic>.Instance.Init();
        Singleton<DevilTradeLogic>.Instance.Init();
        Singleton<TaskLogic>.Instance.Init();
        Singleton<ExploreLogic>.Instance.Init();
        Singleton<ActivityLogic>.Instance.Init();
        Singleton<MineWarfareLogic>.Instance.Init();
        Singleton<SuitGrabLogic>.Instance.Init();
    }

    public void RequestInfo()
    {
        // First beat 60 s after the call, then every 60 s; each further call adds another
        // repeating invoke.
        InvokeRepeating("HeartBeat", 60f, 60f);
    }

}
