/*
 * Client-side guild networking: each Send method builds one outgoing request message, fills it
 * from its arguments and hands it to the network sender, while the constructor routes incoming
 * message ids to the Recv handlers. Each Recv handler deserializes its message and passes the
 * result to the shared guild data held by GameData or GuildData, so this class keeps no guild
 * state of its own. A few calls chain a follow-up request for the guild summary, and the skill and
 * building handlers also refresh guild windows that are currently open. Replies arrive through the
 * dispatcher rather than as return values of the Send calls.
 */
using LanveTo;
using UnityEngine;

/// <summary>
/// 행회의 프로토콜들 묶음
/// </summary>
public class GuildLogic : Singleton<GuildLogic>
{
    /// <summary>
    /// Handler registration happens here, so incoming guild messages reach this class only after a
    /// GuildLogic object has been constructed. Each numeric id is bound to exactly one Recv method.
    /// </summary>
    public GuildLogic()
    {
        MessageDispatcher instance1 = Singleton<MessageDispatcher>.Instance;
        instance1.RegeditMsgFunc(4124, new MessageDispatcher.GameMsgFunc(this.RecvGuildInfo));
        MessageDispatcher instance2 = Singleton<MessageDispatcher>.Instance;
        instance2.RegeditMsgFunc(4125, new MessageDispatcher.GameMsgFunc(this.RecvGuildList));
        MessageDispatcher instance3 = Singleton<MessageDispatcher>.Instance;
        instance3.RegeditMsgFunc(4126, new MessageDispatcher.GameMsgFunc(this.RecvMemberList));
        MessageDispatcher instance4 = Singleton<MessageDispatcher>.Instance;
        instance4.RegeditMsgFunc(4148, new MessageDispatcher.GameMsgFunc(this.RecvMemberUpdate));
        MessageDispatcher instance5 = Singleton<MessageDispatcher>.Instance;
        instance5.RegeditMsgFunc(4127, new MessageDispatcher.GameMsgFunc(this.RecvSkillList));
        MessageDispatcher instance6 = Singleton<MessageDispatcher>.Instance;
        instance6.RegeditMsgFunc(4128, new MessageDispatcher.GameMsgFunc(this.RecvBuildingList));
        MessageDispatcher instance7 = Singleton<MessageDispatcher>.Instance;
        instance7.RegeditMsgFunc(4129, new MessageDispatcher.GameMsgFunc(this.RecvGuildOP));
        MessageDispatcher instance8 = Singleton<MessageDispatcher>.Instance;
        instance8.RegeditMsgFunc(4186, new MessageDispatcher.GameMsgFunc(this.RecvGuildRecord));
    }

    /// <summary>
    /// 행회 생성 요청
    /// </summary>
    public void SendGuildCreate(string name, int flag)
    {
        // The flag argument is narrowed to a byte by an unchecked cast, so only its low 8 bits are
        // sent; for example, 257 goes out as 1.
        C2W_GUILD_CREATE c2W_GUILD_CREATE = new C2W_GUILD_CREATE();
        c2W_GUILD_CREATE.name = name;
        c2W_GUILD_CREATE.flag = (byte) flag;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_CREATE>(c2W_GUILD_CREATE);
    }

    /// <summary>
    /// 가입 신청
    /// </summary>
    public void SendJoinGuild(int guildId)
    {
        C2W_GUILD_JOIN c2W_GUILD_JOIN = new C2W_GUILD_JOIN();
        c2W_GUILD_JOIN.gid = guildId;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_JOIN>(c2W_GUILD_JOIN);
    }

    /// <summary>
    /// 행회 나가기
    /// </summary>
    public void SendLeaveGuild()
    {
        C2W_GUILD_LEAVE c2W_GUILD_LEAVE = new C2W_GUILD_LEAVE();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_LEAVE>(c2W_GUILD_LEAVE);
    }

    /// <summary>
    /// 행회 리스트 요청
    /// </summary>
    public void SendGuildList(int isRefresh)
    {
        C2W_GUILD_REQ_LIST c2W_GUILD_REQ_LIST = new C2W_GUILD_REQ_LIST();
        // isRefresh is narrowed to a byte with no range check, so callers pass small values such
        // as 0 or 1 that fit unchanged.
        c2W_GUILD_REQ_LIST.refresh = (byte) isRefresh;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_REQ_LIST>(c2W_GUILD_REQ_LIST);
    }

    /// <summary>
    /// 행회 삭제
    /// </summary>
    public void SendDismissGuild(string guildName)
    {
        C2W_GUILD_DISMISS c2W_GUILD_DISMISS = new C2W_GUILD_DISMISS();
        c2W_GUILD_DISMISS.guildName = guildName;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_DISMISS>(c2W_GUILD_DISMISS);
    }

    /// <summary>
    /// 행회 공지 설정
    /// </summary>
    public void SendSetGuildNotice(string content)
    {
        C2W_GUILD_BULLETIN c2W_GUILD_BULLETIN = new C2W_GUILD_BULLETIN();
        c2W_GUILD_BULLETIN.content = content;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_BULLETIN>(c2W_GUILD_BULLETIN);
    }

    /// <summary>
    /// 용사 전투력 하한선 설정
    /// </summary>
    public void SendSetFightLowerBound(int fightMin)
    {
        // The minimum combat score is sent as the full int, with no client-side bounds check.
        C2W_GUILD_SET_BTSCORE_LOWERBOUND bluescoreLowerbound = new C2W_GUILD_SET_BTSCORE_LOWERBOUND();
        bluescoreLowerbound.btScore = fightMin;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_SET_BTSCORE_LOWERBOUND>(bluescoreLowerbound);
    }

    /// <summary>
    /// 건축물 업그레이드 요청
    /// </summary>
    public void SendGuildBuildingUpgrade(int buildId)
    {
        C2W_GUILD_BUILDING_UPGRADE c2W_GUILD_BUILDING_UPGRADE = new C2W_GUILD_BUILDING_UPGRADE();
        // The building id is cast to short, so ids above 32767 wrap; for example, 70000 is sent as
        // 4464.
        c2W_GUILD_BUILDING_UPGRADE.id = (short) buildId;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_BUILDING_UPGRADE>(c2W_GUILD_BUILDING_UPGRADE);
    }

    /// <summary>
    /// 임명
    /// </summary>
    public void SendGuildOfficialAssign(int playerId)
    {
        C2W_GUILD_OFFICIAL_ASSIGN c2W_GUILD_OFFICIAL_ASSIGN = new C2W_GUILD_OFFICIAL_ASSIGN();
        c2W_GUILD_OFFICIAL_ASSIGN.pid = playerId;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_OFFICIAL_ASSIGN>(c2W_GUILD_OFFICIAL_ASSIGN);
        // A summary request is sent straight after the assignment, in that order, so the summary
        // is requested again without waiting for any reply to the assignment.
        this.SendGuildInfo();
    }

    /// <summary>
    /// 관직 삭제
    /// </summary>
    public void SendGuildOfficialDismiss(int playerId)
    {
        C2W_GUILD_OFFICIAL_DISMISS c2W_GUILD_OFFICIAL_DISMISS = new C2W_GUILD_OFFICIAL_DISMISS();
        c2W_GUILD_OFFICIAL_DISMISS.pid = playerId;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_OFFICIAL_DISMISS>(c2W_GUILD_OFFICIAL_DISMISS);
        // The same follow-up summary request as in the assign case is sent after the dismissal.
        this.SendGuildInfo();
    }

    /// <summary>
    /// 해고
    /// </summary>
    public void SendGuildFireMember(int playerId)
    {
        C2W_GUILD_FIRE_MEMBER c2W_GUILD_FIRE_MEMBER = new C2W_GUILD_FIRE_MEMBER();
        c2W_GUILD_FIRE_MEMBER.pid = playerId;
        // Unlike assigning or dismissing an official, firing a member sends no follow-up summary
        // request here.
        Network.Instance.GetMsgSender().Send<C2W_GUILD_FIRE_MEMBER>(c2W_GUILD_FIRE_MEMBER);
    }

    /// <summary>
    /// 장의권 양여
    /// </summary>
    public void SendTransferGuild(int playerId)
    {
        C2W_GUILD_MASTER_TRANSFER masterTransfer = new C2W_GUILD_MASTER_TRANSFER();
        masterTransfer.pid = playerId;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_MASTER_TRANSFER>(masterTransfer);
        // Transfer is followed by a summary request, so the master change can be re-read without a
        // separate call from the UI.
        this.SendGuildInfo();
    }

    /// <summary>
    /// 활동
    /// </summary>
    public void SendStartACT()
    {
        C2W_GUILD_START_ACT c2W_GUILD_START_ACT = new C2W_GUILD_START_ACT();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_START_ACT>(c2W_GUILD_START_ACT);
    }

    /// <summary>
    /// 출석 체크
    /// </summary>
    public void SendGuildSignIn()
    {
        C2W_GUILD_SIGN_IN c2W_GUILD_SIGN_IN = new C2W_GUILD_SIGN_IN();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_SIGN_IN>(c2W_GUILD_SIGN_IN);
    }

    /// <summary>
    /// 행회금고 기부
    /// </summary>
    public void SendGuildDonate(short id)
    {
        // The donation id is already a short, so it is copied into the message without any
        // conversion.
        C2W_GUILD_DONATE c2W_GUILD_DONATE = new C2W_GUILD_DONATE();
        c2W_GUILD_DONATE.id = id;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_DONATE>(c2W_GUILD_DONATE);
    }

    /// <summary>
    /// 행회 스킬 업그레이드를 요청한다.
    /// </summary>
    public void SendUpgradeSkill(short id)
    {
        C2W_GUILD_UPGRADE_SKILL c2W_GUILD_UPGRADE_SKILL = new C2W_GUILD_UPGRADE_SKILL();
        // The skill to upgrade is identified only by its id; the level change arrives later
        // through RecvSkillList.
        c2W_GUILD_UPGRADE_SKILL.gSkillId = id;
        Network.Instance.GetMsgSender().Send<C2W_GUILD_UPGRADE_SKILL>(c2W_GUILD_UPGRADE_SKILL);
    }

    /// <summary>
    /// 행회원 리스트를 요청한다.
    /// </summary>
    public void SendMemberList()
    {
        C2W_GUILD_REQ_MEMBER_LIST c2W_GUILD_REQ_MEMBER_LIST = new C2W_GUILD_REQ_MEMBER_LIST();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_REQ_MEMBER_LIST>(c2W_GUILD_REQ_MEMBER_LIST);
    }

    /// <summary>
    /// 행회 요약 정보를 요청한다.
    /// </summary>
    public void SendGuildInfo()
    {
        C2W_GUILD_REQ_INFO c2W_GUILD_REQ_INFO = new C2W_GUILD_REQ_INFO();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_REQ_INFO>(c2W_GUILD_REQ_INFO);
    }

    /// <summary>
    /// 행회 스킬 목록을 요청한다.
    /// </summary>
    public void SendSkillInfo()
    {
        C2W_GUILD_REQ_SKILL_INFO c2W_GUILD_REQ_SKILL_INFO = new C2W_GUILD_REQ_SKILL_INFO();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_REQ_SKILL_INFO>(c2W_GUILD_REQ_SKILL_INFO);
    }

    /// <summary>
    /// 보스 공격을 요청한다.
    /// </summary>
    public void SendBossFight()
    {
        C2W_GUILD_JOIN_BOSS_FIGHT joinBossFight = new C2W_GUILD_JOIN_BOSS_FIGHT();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_JOIN_BOSS_FIGHT>(joinBossFight);
    }

    /// <summary>
    /// 보스 공격 명단을 요청한다.
    /// </summary>
    public void SendBossFightRank()
    {
        C2W_GUILD_REQ_BOSS_FIGHT_RANK bossFightRank = new C2W_GUILD_REQ_BOSS_FIGHT_RANK();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_REQ_BOSS_FIGHT_RANK>(bossFightRank);
    }

    /// <summary>
    /// Sends a cheer request for the guild boss fight; the message carries no fields.
    /// </summary>
    public void SendBossFightCheer()
    {
        C2W_GUILD_BOSSFIGHT_CHEER bossfightCheer = new C2W_GUILD_BOSSFIGHT_CHEER();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_BOSSFIGHT_CHEER>(bossfightCheer);
    }

    /// <summary>
    /// Despite its name, this sends the guild battle sign-up message rather than a boss-fight
    /// message, and it carries no fields.
    /// </summary>
    public void SendBossFightSignUp()
    {
        C2W_GUILD_BATTLE_SIGNUP guildBattleSignup = new C2W_GUILD_BATTLE_SIGNUP();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_BATTLE_SIGNUP>(guildBattleSignup);
    }

    /// <summary>
    /// 행회 건물 정보
    /// </summary>
    public void SendBuildingInfo()
    {
        C2W_GUILD_REQ_BUILDING_INFO c2W_GUILD_REQ_BUILDING_INFO = new C2W_GUILD_REQ_BUILDING_INFO();
        Network.Instance.GetMsgSender().Send<C2W_GUILD_REQ_BUILDING_INFO>(c2W_GUILD_REQ_BUILDING_INFO);
    }

    /// <summary>
    /// 행회 기록을 요청한다.
    /// </summary>
    public static void SendGetGuildRecReq()
    {
        // Static, so it can be called without the singleton. The timestamp starts at 0 and is
        // replaced below when a record is already stored.
        C2W_GUILD_REQ_GREC c2W_GUILD_REQ_GREC = new C2W_GUILD_REQ_GREC();
        c2W_GUILD_REQ_GREC.timestamp = 0;
        C2W_GUILD_REQ_GREC c2W_GUILD_REQ_GREC1 = c2W_GUILD_REQ_GREC;
        // When GuildData already holds records, the newest one's timestamp is sent. With no
        // records the request keeps 0; for example, an empty store sends timestamp 0, and a store
        // whose newest record has timestamp 500 sends 500.
        INFO_GUILD_GREC guildRecordInfo = GuildData.GetLatestGuildRecord();
        if (guildRecordInfo != null)
            c2W_GUILD_REQ_GREC1.timestamp = guildRecordInfo.timestamp;
        // Writes the outgoing timestamp to the Unity console on every call.
        Debug.Log("timestamp : " + c2W_GUILD_REQ_GREC1.timestamp);
        Network.Instance.GetMsgSender().Send<C2W_GUILD_REQ_GREC>(c2W_GUILD_REQ_GREC1);
    }

    /// <summary>
    /// Handles id 4186, the reply to SendGetGuildRecReq, and hands the whole message to the
    /// GuildData.Data instance for merging.
    /// </summary>
    private void RecvGuildRecord(ByteArray bytes)
    {
        W2C_GUILD_RET_GREC message = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_RET_GREC>(bytes);
        GuildData.Data.UpdateRecordInfo(message);
    }

    /// <summary>
    /// 행회 요약 정보를 받는다.
    /// </summary>
    public void RecvGuildInfo(ByteArray bytes)
    {
        // Reply to SendGuildInfo and to the follow-up requests made by assign, dismiss, transfer
        // and member updates; the whole summary message is stored.
        W2C_GUILD_BASIC_INFO basicInfo = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_BASIC_INFO>(bytes);
        Singleton<GameData>.Instance.guildData.UpdateGuildBasic(basicInfo);
    }

    /// <summary>
    /// 행회 리스트를 받는다.
    /// </summary>
    public void RecvGuildList(ByteArray bytes)
    {
        // Only infoList is passed on, so any other fields of the list reply are not used here.
        W2C_GUILD_RET_GUILD_LIST retGuildList = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_RET_GUILD_LIST>(bytes);
        Singleton<GameData>.Instance.guildData.UpdateGuildList(retGuildList.infoList);
    }

    /// <summary>
    /// 행회원 리스트를 받는다.
    /// </summary>
    public void RecvMemberList(ByteArray bytes)
    {
        // Passes only mList to the guild data, which replaces or fills the member list there.
        W2C_GUILD_MEMBER_LIST list = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_MEMBER_LIST>(bytes);
        Singleton<GameData>.Instance.guildData.RecvGuildMemberList(list.mList);
    }

    /// <summary>
    /// 행회원 정보 갱신.
    /// </summary>
    public void RecvMemberUpdate(ByteArray bytes)
    {
        // The update is applied to the stored member list first, and then a summary request is
        // sent, so member changes also re-read the guild summary.
        W2C_GUILD_MEMBER_UPDATE update = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_MEMBER_UPDATE>(bytes);
        Singleton<GameData>.Instance.guildData.UpdateGuildMemberList(update);
        this.SendGuildInfo();
    }

    /// <summary>
    /// 행회 스킬 목록을 받는다.
    /// </summary>
    public void RecvSkillList(ByteArray bytes)
    {
        // Stores the skills first so that the window refreshes below read the new data.
        W2C_GUILD_SKILL_LIST skillList = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_SKILL_LIST>(bytes);
        Singleton<GameData>.Instance.guildData.UpdateSkillList(skillList.skills);
        // getWindow yields null when the window is not open, so each refresh is skipped in that
        // case and the handler still completes.
        GuildFuncInfoWindow window1 = Singleton<UIManager>.Instance.getWindow<GuildFuncInfoWindow>();
        if (window1 != null)
            window1.UpdateItems();
        GuildFuncUpGradeWindow window2 = Singleton<UIManager>.Instance.getWindow<GuildFuncUpGradeWindow>();
        // The true argument marks this refresh as coming from the skill list; RecvBuildingList
        // passes false for the same window.
        if (window2 != null)
            window2.UpfradeInfo(true);
    }

    /// <summary>
    /// Handles id 4128: stores the building list, then refreshes the same two windows as
    /// RecvSkillList.
    /// </summary>
    public void RecvBuildingList(ByteArray bytes)
    {
        W2C_GUILD_BUILDING_LIST buildingList = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_BUILDING_LIST>(bytes);
        Singleton<GameData>.Instance.guildData.UpdateBuildingList(buildingList.buildings);
        GuildFuncInfoWindow window1 = Singleton<UIManager>.Instance.getWindow<GuildFuncInfoWindow>();
        if (window1 != null)
            window1.UpdateItems();
        GuildFuncUpGradeWindow window2 = Singleton<UIManager>.Instance.getWindow<GuildFuncUpGradeWindow>();
        // The false argument selects the building variant of the upgrade window refresh.
        if (window2 != null)
            window2.UpfradeInfo(false);
    }

    /// <summary>
    /// Results of guild operations arrive on id 4129 and are passed whole to OnRecvGuildOP, so any
    /// reaction to success or failure happens in the guild data.
    /// </summary>
    public void RecvGuildOP(ByteArray bytes)
    {
        W2C_GUILD_OP_RESULT opResult = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILD_OP_RESULT>(bytes);
        Singleton<GameData>.Instance.guildData.OnRecvGuildOP(opResult);
    }

    /// <summary>
    /// Does no work itself; message registration already took place in the constructor.
    /// </summary>
    public void Init()
    {
    }
}
