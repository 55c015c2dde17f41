/*
 * Holds the client's copy of the current player's guild: basic info, guild list, members, skills,
 * buildings and activity records, filled from W2C messages by the Update/Recv methods. Most of
 * these methods change the stored state and then fire an EventManager event so listeners can
 * refresh. The static Data accessor reaches the instance kept on the GameData singleton. Joining,
 * leaving and basic updates also copy the guild id and name into playerData. Init must run before
 * OnRecvGuildOP, which reads the map Init builds, and the static formatters turn stored records
 * into display strings.
 */
using System.Collections.Generic;
using UnityEngine;
using LanveTo;
using static CommEnum;
using OBRANOR.Config;

public class GuildData
{
	/// <summary>
	/// Zero means the player is in no guild: CanSentGuildMail tests for it and OnRecvGuildOP sets
	/// it back to 0 on leave, dismissal or being fired.
	/// </summary>
	public int gid;
	public string gName = string.Empty;
	public List<INFO_GUILD_BRIEF_INFO> guildList = new List<INFO_GUILD_BRIEF_INFO>();
	public List<INFO_GUILD_MEMBER_INFO> guildMemberList = new List<INFO_GUILD_MEMBER_INFO>();
	/// <summary>
	/// Holds the same member objects as guildMemberList, keyed by pid, so the list and map must
	/// always change together.
	/// </summary>
	public Dictionary<int, INFO_GUILD_MEMBER_INFO> guildMemberIdInfoMap = new Dictionary<int, INFO_GUILD_MEMBER_INFO>();
	public List<INFO_SKILL_ITEM> skillList = new List<INFO_SKILL_ITEM>();
	public List<INFO_GUILD_BUILDING_INFO> buildingList = new List<INFO_GUILD_BUILDING_INFO>();
	/// <summary>
	/// Kept newest first and trimmed to GUILD_MAX_REC_CNT by UpdateRecordInfo, so index 0 is the
	/// latest record.
	/// </summary>
	public List<INFO_GUILD_GREC> guildRecords = new List<INFO_GUILD_GREC>();

	/// <summary>
	/// Stored as a byte and compared against ENUM_GUILDDUTY values cast to byte.
	/// </summary>
	public byte duty
	{
		get;
		set;
	}
	
	public int glv
	{
		get;
		set;
	}
	
	public int memberCnt
	{
		get;
		set;
	}
	
	public int memberLimit
	{
		get;
		set;
	}
	
	public long curExp
	{
		get;
		set;
	}
	
	public string bulletin
	{
		get;
		set;
	}
	
	public int flag
	{
		get;
		set;
	}
	
	public bool isSignIn
	{
		get;
		set;
	}
	
	public int btScoreLimit
	{
		get;
		set;
	}
	
	public int fund
	{
		get;
		set;
	}
	
	public bool isDonated
	{
		get;
		set;
	}
	
	public int liveness
	{
		get;
		set;
	}

	/// <summary>
	/// UpdateGuildBasic resets this to 0 on every basic-info update.
	/// </summary>
	public int guildStageIndex
	{
		get;
		set;
	}

	public static GuildData Data
	{
        get { return Singleton<GameData>.Instance.guildData; }
	}
	
	/// <summary>
	/// Stays null until Init runs, so OnRecvGuildOP would throw before then.
	/// </summary>
	private Dictionary<CommEnum.ENUM_GUILD, string> m_OpToLanIDMap;

	public void Init()
	{
		// A fresh dictionary on each call means calling Init twice does not make Add throw on
		// duplicate keys.
		m_OpToLanIDMap  = new Dictionary<CommEnum.ENUM_GUILD, string>();
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_CREATE_SUCCESS, "guild1073");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_JOIN_SUCCESS, "guild1074");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_LEAVE_SUCCESS, "guild1075");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_BEEN_FIRED, "guild1092");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_DISMISS_SUCCESS, "guild1076");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_SETFLAG_SUCCESS, "guild1077");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_SETBULLETIN_SUCCESS, "guild1078");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_SETBTSCORE_SUCCESS, "guild1079");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_BUILDING_UPGRADE_SUCCESS, "guild1080");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_OFFICIAL_ASSIGN_SUCCESS, "guild1081");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_OFFICIAL_DISMISS_SUCCESS, "guild1082");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_FIRE_MEMBER_SUCCESS, "guild1083");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_MASTER_TRANSFER_SUCCESS, "guild1084");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_START_ACT_SUCCESS, "guild1085");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_DONATE_SUCCESS, "guild1086");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_SIGN_IN_SUCCESS, "guild1087");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_SKILL_UPGRADE_SUCCESS, "guild1088");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_BOSSFIGHT_JOINED, "guild1089");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_BOSSFIGHT_CHEER_SUCCESS, "guild1090");
		m_OpToLanIDMap.Add(ENUM_GUILD.GUILD_BATTLE_SIGN_IN_SUCCESS, "guild1091");
	}
	
	/// <summary>
	/// True only when the player is in a guild (gid not 0) and holds the master or admin duty.
	/// </summary>
	public bool CanSentGuildMail()
	{
		if (this.gid == 0)
		{
			return false;
		}
		else
		{
			if (this.duty == (byte)ENUM_GUILDDUTY.ENUM_GUILDDUTY_MASTER
			    || this.duty == (byte)ENUM_GUILDDUTY.ENUM_GUILDDUTY_ADMIN)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}

	/// <summary>
	/// Decides on duty alone and does not check gid.
	/// </summary>
	public bool CanSignUpGuildWar()
	{
		if (this.duty == (byte)ENUM_GUILDDUTY.ENUM_GUILDDUTY_MASTER
		    || this.duty == (byte)ENUM_GUILDDUTY.ENUM_GUILDDUTY_ADMIN)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Overwrites every basic field; the sign-in and donation flags arrive as numbers where only 1
	/// means true.
	/// </summary>
	public void UpdateGuildBasic(W2C_GUILD_BASIC_INFO info)
	{
		this.gid = info.gid;
		this.glv = info.lv;
		this.duty = info.duty;
		this.gName = info.name;
		this.memberCnt = info.mCnt;
		this.memberLimit = info.mLimit;
		this.curExp = info.curExpr;
		this.bulletin = info.bulletin;
		this.flag = info.flag;
		this.isSignIn = info.isSignIn == 1;
		this.btScoreLimit = info.btScoreLimit;
		this.fund = info.fund;
		this.isDonated = info.isDonated == 1;
		this.liveness = info.liveness;
		this.guildStageIndex = 0;
        // Mirrors the id and name into playerData so code that reads only player data sees the
        // same guild.
        Singleton<GameData>.Instance.playerData.iGuildId = gid;
        Singleton<GameData>.Instance.playerData.strGuildName = info.name;
        
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GuildInfoUpdate);
	}
	
	public void UpdateGuildList(List<INFO_GUILD_BRIEF_INFO> list)
	{
		// Stores the caller's list itself rather than a copy.
		this.guildList = list;
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GuildListUpdate);
	}
	
	public void RecvGuildMemberList(List<INFO_GUILD_MEMBER_INFO> list)
	{
		this.guildMemberList = list;
		// Sorting happens in place, so it also reorders the list the caller passed in.
		this.guildMemberList.Sort(MemberCompFunc);
		guildMemberIdInfoMap.Clear();
		for (int i = 0; i < guildMemberList.Count; ++i)
		{
			INFO_GUILD_MEMBER_INFO info = guildMemberList[i];
			// Dictionary.Add throws if the incoming list holds the same pid twice.
			guildMemberIdInfoMap.Add(info.pid, info);
		}
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GuildMemberListUpdate);
	}
	
	public void UpdateGuildMemberList(W2C_GUILD_MEMBER_UPDATE msg)
	{
		INFO_GUILD_MEMBER_INFO info = msg.member;
		// isLeave 0 means add or update this member; any other value means remove them.
		if (msg.isLeave == 0)
		{
			INFO_GUILD_MEMBER_INFO old = null;
			// A known member is edited field by field, so the object shared by the list and the
			// map stays the same instance.
			if (guildMemberIdInfoMap.TryGetValue(info.pid, out old))
			{
				old.pid = info.pid;
				old.lv =  info.lv;
				old.career =  info.career;
				old.sex =  info.sex;
				old.name =  info.name;
				old.btScore =  info.btScore;
				old.guildGold =  info.guildGold;
				old.duty =  info.duty;
				old.state =  info.state;
			}
			else
			{
				guildMemberList.Add(info);
				guildMemberIdInfoMap.Add(info.pid, info);
			}
			// Re-sorting is needed because state, duty or btScore may have changed.
			this.guildMemberList.Sort(MemberCompFunc);
		}
		else
		{
			INFO_GUILD_MEMBER_INFO old;
			// A leave for a pid that is not stored changes nothing, but the update event below
			// still fires.
			if (guildMemberIdInfoMap.TryGetValue(info.pid, out old))
			{
				guildMemberIdInfoMap.Remove(info.pid);
				guildMemberList.Remove(old);
				this.guildMemberList.Sort(MemberCompFunc);
			}
		}
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GuildMemberListUpdate);
	}
	
	public void UpdateSkillList(List<INFO_SKILL_ITEM> list)
	{
		this.skillList = list;
	}
	
	public void UpdateBuildingList(List<INFO_GUILD_BUILDING_INFO> list)
	{
		this.buildingList = list;
	}

    public void OnRecvGuildOP(W2C_GUILD_OP_RESULT msg)
    {
        // Work runs in three steps: state changes for join or leave, the GuildOpRecv event
        // carrying msg, and then a tip if the code has a text in m_OpToLanIDMap.
        CommEnum.ENUM_GUILD opCode = (ENUM_GUILD)msg.rs;
        switch (opCode)
        {
            case ENUM_GUILD.GUILD_CREATE_SUCCESS:
            case ENUM_GUILD.GUILD_JOIN_SUCCESS:
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GuildJoined);
                break;
            case ENUM_GUILD.GUILD_LEAVE_SUCCESS:
            case ENUM_GUILD.GUILD_BEEN_FIRED:
            case ENUM_GUILD.GUILD_DISMISS_SUCCESS:
                // Only the guild id, name and player guild gold are cleared; member, skill,
                // building and record lists keep their contents.
                gid = 0;
                gName = string.Empty;
                Singleton<GameData>.Instance.playerData.iGuildId = 0;
                Singleton<GameData>.Instance.playerData.strGuildName = string.Empty;
                Singleton<GameData>.Instance.playerData.iGuideGold = 0;
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GuildLeave);
                break;
            default:
                break;
        }
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GuildOpRecv, msg);
		string languageID;
		if (m_OpToLanIDMap.TryGetValue(opCode, out languageID))
		{
			switch (opCode)
			{
				case ENUM_GUILD.GUILD_SIGN_IN_SUCCESS:
                    // Sign-in shows the guild1109 text filled with three values of 100 instead of
                    // its mapped guild1087 text.
                    TipsManager.Instance.ShowTips(string.Format(LanguageRead.TextById("guild1109"), 100, 100, 100), R2Color.green);
					break;
				default:
					TipsManager.Instance.ShowTips(LanguageRead.TextById(languageID), R2Color.green);
					break;
			}
		}
    }

	/// <summary>
	/// Sorts offline members first, then lower duty bytes first, then higher btScore first.
	/// Example: two online members with equal duty and scores 900 and 500 give -1, putting the 900
	/// member ahead.
	/// </summary>
	private int  MemberCompFunc(INFO_GUILD_MEMBER_INFO item1, INFO_GUILD_MEMBER_INFO item2)
	{
		if ((item1.state == (byte)ENUM_GUILDMEM_ST.ENUM_GUILDMEM_ST_OFFLINE)
		    && (item2.state != (byte)ENUM_GUILDMEM_ST.ENUM_GUILDMEM_ST_OFFLINE))
		{
			return -1;
		}
		else if ((item1.state != (byte)ENUM_GUILDMEM_ST.ENUM_GUILDMEM_ST_OFFLINE)
		         && (item2.state == (byte)ENUM_GUILDMEM_ST.ENUM_GUILDMEM_ST_OFFLINE))
		{
			return 1;
		}
		
		if (item1.duty < item2.duty)
		{
			return -1;
		}
		else if (item1.duty > item2.duty)
		{
			return 1;
		}
		
		if (item1.btScore > item2.btScore)
		{
			return -1;
		}
		else if (item1.btScore < item2.btScore)
		{
			return 1;
		}
		
		return 0;
	}

	#region Record
	
	private int GUILD_MAX_REC_CNT
	{
		// Read from config on every access; a missing key or non-numeric value throws.
		get { return int.Parse(R2cfgCommon.dataMap["GUILD_MAX_REC_CNT"].value); }
	}
	
	/// <summary>
	/// New records are appended, all are sorted newest first and the oldest are cut off. Example:
	/// with a cap of 50, holding 40 and receiving 20 gives 60, and the 50 newest stay. Duplicate
	/// records are not removed.
	/// </summary>
	public void UpdateRecordInfo(W2C_GUILD_RET_GREC info)
	{
        guildRecords.AddRange(info.recs);
        guildRecords.Sort((x, y) => y.timestamp.CompareTo(x.timestamp));
        Debug.Log("recordInfo : "+guildRecords.Count);

        if (guildRecords.Count > GUILD_MAX_REC_CNT)
		{
			guildRecords = guildRecords.GetRange(0, GUILD_MAX_REC_CNT);
		}
        
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GuildRecordUpdate);
	}
	
	public static INFO_GUILD_GREC GetGuildRecord(int index)
	{
		// Returns null for a negative or too-large index instead of throwing.
		if (index < Data.guildRecords.Count && index >= 0)
		{
			return Data.guildRecords[index];
		}
		
		return null;
	}

    public static INFO_GUILD_GREC GetLatestGuildRecord()
    {
        if (Data.guildRecords.Count > 0)
        {
            return Data.guildRecords[0];
        }
        return null;
    }

	public static string ConverGuildLogTime(INFO_GUILD_GREC info)
	{
		// Age in seconds is the server UTC time minus the record timestamp; a timestamp in the
		// future gives a negative age and takes the first branch.
		System.TimeSpan span2 = System.TimeSpan.FromSeconds(Singleton<TimeManager>.Instance.GetServerTime_UTC() - info.timestamp);
		if (span2.TotalHours < 1)
		{
			return LanguageRead.TextById("daletou1002");
		}
		else if (span2.TotalHours >= 1 && span2.TotalHours < 24)
		{
			// Hours round up: an age of 90 minutes is 1.5 hours, shown as 2.
			return LanguageRead.TextById("mail1006", Mathf.CeilToInt((float)span2.TotalHours));
		}
		else if (span2.TotalHours >= 24)
		{
			// Days round up as well: 25 hours is about 1.04 days, shown as 2.
			return LanguageRead.TextById("mail1007", Mathf.CeilToInt((float)span2.TotalDays));
		}
		
		return string.Empty;
	}
	
	public static string ConvertDonateLog(INFO_GUILD_GREC info)
	{
		string logConst = "guildlog1006";
		string extra = string.Empty;
		
		// Ops other than the two donation kinds leave extra empty, so only the name is shown.
		switch ((ENUM_GUILDREC)info.op)
		{
		case ENUM_GUILDREC.GUILDREC_DONATE_DIAMOND:
			extra = LanguageRead.TextById(logConst, info.param, LanguageRead.TextById("ItemName_10089"));
			break;
		case ENUM_GUILDREC.GUILDREC_DONATE_GOLD:
			extra = LanguageRead.TextById(logConst, info.param, LanguageRead.TextById("ItemName_10088"));
			break;
		}
		// Every record formatter puts the record's name first, wrapped in the same bracket markup,
		// before its text.
		return " [137400][u]" + info.name  + "[/u][-] [653f1b]" + extra;
	}
	
	public static string ConvertMemberIOLog(INFO_GUILD_GREC info)
	{
		string extra = string.Empty;
		switch ((ENUM_GUILDREC)info.op)
		{
		case ENUM_GUILDREC.GUILDREC_JOIN:
			// Uses the current guild name from Data, not a name stored in the record.
			extra = LanguageRead.TextById("guildlog1004", Data.gName);
			break;
		case ENUM_GUILDREC.GUILDREC_LEAVE:
			extra = LanguageRead.TextById("guildlog1005", Data.gName);
			break;
		}
		return " [137400][u]" + info.name  + "[/u][-] [653f1b]" + extra;
	}
	
	public static string ConverSignInLog(INFO_GUILD_GREC info)
	{
		string content = LanguageRead.TextById("guildlog1003");
		return " [137400][u]" + info.name  + "[/u][-] [653f1b]" + content;
	}
	
	public static string ConverDutyChangeLog(INFO_GUILD_GREC info)
	{
		string extra = string.Empty;
		string dutyMaster = LanguageRead.TextById("guild1065");
		string dutyAdmin = LanguageRead.TextById("guild1067");
		string dutyMember = LanguageRead.TextById("guild1069");
		
		// info.duty is the new duty; the text gets the old duty first and the new one second.
		// Example: a step down to admin reads as master to admin.
		switch ((ENUM_GUILDREC)info.op)
		{
		case ENUM_GUILDREC.GUILDREC_DUTY_UP:
			if (info.duty == (byte)ENUM_GUILDDUTY.ENUM_GUILDDUTY_ADMIN)
			{
				extra = LanguageRead.TextById("guildlog1001", dutyMember, dutyAdmin);
			}
			else if (info.duty == (byte)ENUM_GUILDDUTY.ENUM_GUILDDUTY_MASTER)
			{
				extra = LanguageRead.TextById("guildlog1001", dutyAdmin, dutyMaster);
			}
			break;
		case ENUM_GUILDREC.GUILDREC_DUTY_DOWN:
			if (info.duty == (byte)ENUM_GUILDDUTY.ENUM_GUILDDUTY_ADMIN)
			{
				extra = LanguageRead.TextById("guildlog1001", dutyMaster, dutyAdmin);
			}
			else if (info.duty == (byte)ENUM_GUILDDUTY.ENUM_GUILDDUTY_MEMBER)
			{
				extra = LanguageRead.TextById("guildlog1001", dutyAdmin, dutyMember);
			}
			break;
		case ENUM_GUILDREC.GUILDREC_MASTER_TRANSFRE:
			// A master transfer is always shown as admin to master, whatever info.duty holds.
			extra = LanguageRead.TextById("guildlog1001", dutyAdmin, dutyMaster);
			break;
		}
		return " [137400][u]" + info.name  + "[/u][-] [653f1b]" + extra;
	}
	
	public static string ConverBuildingUpLog(INFO_GUILD_GREC info)
	{
		// param packs the building type and level as type*100 + level. Example: 305 gives type 3
		// and level 5, so levels must stay below 100.
		int type = info.param / 100;
		int level = info.param % 100;
		
		string buildingName = string.Empty;
		switch ((ENUM_GUILDBUILDING)type)
		{
			case ENUM_GUILDBUILDING.GUILDBUILDING_APARTMENT:
				buildingName = LanguageRead.TextById("guild1024");
				break;

			case ENUM_GUILDBUILDING.GUILDBUILDING_MAGE_TOWER:
				buildingName = LanguageRead.TextById("guild1022");
				break;

			case ENUM_GUILDBUILDING.GUILDBUILDING_COMMANDBASE:
				buildingName = LanguageRead.TextById("guild1023");
				break;
		}
		
		string content = LanguageRead.TextById("guildlog1002", level, buildingName);
		return " [137400][u]" + info.name  + "[/u][-] [653f1b]" + content;
	}
	
	#endregion
}
