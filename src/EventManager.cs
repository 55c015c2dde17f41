/*
 * Maps each event type to one multicast delegate. RegisterEvent creates the holder on first use
 * and appends the handler, UnRegisterEvent removes one matching handler, and TriggerEvent calls
 * every handler in the order registered, passing each the same argument array. Handlers stay
 * referenced until they are unregistered, so windows remove theirs when destroyed.
 */
using System.Collections.Generic;

/// <summary>
/// Game-wide events: windows and logic register handlers by event type, and whoever changes the
/// data triggers the event with its parameters.
/// </summary>
public class EventManager : Singleton<EventManager>
{
    public enum EventType
    {
        /// <summary>
        /// ParseBattleData has this value, so both names are one dictionary key and share one
        /// handler list.
        /// </summary>
        ChangeBattleState,
        ChangeMap,
        CompleteBossDelay,
        ComposeMercSuccess,
        DiamondPoolLogUpdate,
        ExpChange,
        ExpGoldRateUpdate,
        Fighting_Boss_Countdown_Excute,
        Fighting_Boss_Countdown_exit,
        GetAllAttShow,
        GetLimitActivityReward,
        GuildInfoUpdate,
        GuildJoined,
        GuildLeave,
        GuildListUpdate,
        GuildMemberListUpdate,
        GuildOpRecv,
        GuildRecordUpdate,
        GuildStageListUpdate,
        GuildStageRankUpdate,
        GuildStageUpdate,
        GuildWarBattleRecordUpdate,
        GuildWarBattleStateUpdate,
        GuildWarDataUpdate,
        HellFightResultUpdate,
        HellInfoUpdate,
        KingTaskUpdate,
        LimitActivityUpdate,
        MineTimerComplete,
        OnGetMineRecordInfo,
        OnGetPlayerMineInfo,
        OnGetPlayerShardInfo,
        OnGetRobbedSuitRecordInfo,
        OnLvChange,
        OnMercCountChange,
        OnMercGainClose,
        ReSearchMerc,
        RegenerateTaskUpdate,
        RunOutOfSearchFreeTimes,
        Rush_Enable,
        ShakeResult,
        ShowDialog,
        ShowFuncTips,
        ShowNormalEffect,
        ShowRoleCreatPanel,
        SkillUpgradeSuccess,
        SoulGlassSpine,
        SuitRobTimerComplete,
        UpdateActivity,
        UpdateBossProgress,
        UpdateChatChannel,
        UpdateChatPanel,
        UpdateCheckIn,
        UpdateClipMove,
        UpdateCompose,
        UpdateCurLanguageType,
        UpdateEXPAppleInfo,
        UpdateEliteTimes,
        UpdateExploreInfo,
        UpdateFriendInfo,
        UpdateFriendList,
        UpdateFriendRequest,
        UpdateFuncEnable,
        UpdateGemDecompose,
        UpdateGoodsDetail,
        UpdateGuang,
        UpdateGuildBossUI,
        UpdateMailList,
        UpdateMainNewSign,
        UpdateMainUI,
        UpdateMeltUI,
        UpdateMercAlternate,
        UpdateMercEquipUI,
        UpdateMercMedalcount,
        UpdateMercStarUp,
        UpdateMercStrenthen,
        UpdateMercenaryNewSign,
        UpdateMine,
        UpdateMineTimer,
        UpdateMsgUI,
        UpdatePackConsume,
        UpdatePackEquip,
        UpdatePlayerBaseData,
        UpdateRanking,
        UpdateRecommendFriend,
        UpdateRobbery,
        UpdateRobberyResult,
        UpdateRushProgress,
        UpdateSearchBaseInfo,
        UpdateSelectExploreMercs,
        UpdateSettingUI,
        UpdateSign,
        UpdateSkillGrid,
        UpdateSmeltNum,
        UpdateSoul,
        UpdateSuitRobtarget,
        UpdateSysMailItem,
        UpdateVIPLevel,
        UpdateValleyInfo,
        UpdateValleyRank,
        UpdateValleyRound,
        UpdateValleySignUp,
        UpdateWing,
        updateSuitRobTimer,
        /// <summary>BattleLogic's name for the battle state change that BattleWindow waits for.</summary>
        ParseBattleData = ChangeBattleState,
    }

    /// <summary>
    /// The handlers registered for one event type.
    /// </summary>
    public class Event
    {
        /// <summary>
        /// With params, a trigger can pass any number of arguments. Handlers read them by position
        /// and cast them, as FuncTipsManger does with a funcEnum and a bool.
        /// </summary>
        public delegate void EventDelegate(params object[] par);

        /// <summary>
        /// Null once the last handler is removed; += and -= both work on a null delegate.
        /// </summary>
        public EventDelegate handlers;
    }

    /// <summary>
    /// Entries are never removed, so a type can keep an Event whose handlers are null.
    /// </summary>
    private readonly Dictionary<EventType, Event> events = new Dictionary<EventType, Event>();

    public void RegisterEvent(EventType type, Event.EventDelegate handler)
    {
        Event e;
        if (!events.TryGetValue(type, out e))
        {
            e = new Event();
            events[type] = e;
        }
        // Adding the same handler twice makes it run twice per trigger; one removal takes out only
        // the last copy.
        e.handlers += handler;
    }

    public void UnRegisterEvent(EventType type, Event.EventDelegate handler)
    {
        Event e;
        if (events.TryGetValue(type, out e))
            e.handlers -= handler;
    }

    public void TriggerEvent(EventType type, params object[] par)
    {
        Event e;
        // The null check covers types whose handlers were all removed; an event with no listeners
        // does nothing.
        if (events.TryGetValue(type, out e) && e.handlers != null)
            e.handlers(par);
    }
}
