/*
 * Holds the client's guild copy stage state, which the update methods fill in from server
 * messages, each covering a different group of fields. UpdateBasic covers the stage, first-clear
 * and progress fields but not the challenge fields, the rank list or the map list, so those keep
 * their earlier values until their own update runs. The list updates store the passed list itself
 * rather than copying its items. The static Data accessor and GetMyGuildRankInfo both read the
 * instance held by GameData.
 */
using System;
using System.Collections.Generic;

using LanveTo;

public class GuildStageData
{
	public short mapId;											// 地图id 0：帮派战未开启
	public String firstRoleName = String.Empty;					// 战胜该地图的战队名称  
	public short firstRoleId;									// 战胜该地图的战队id
	public int firstTime;										// 时间
	public byte freeTimes;										// 剩余挑战次数
	public int diamond;											// 扫荡钻石
	public byte firstRate;										// 招募费用倍率
	public List<INFO_GUILD_COPY_MAP_MER_INFO> mers = new List<INFO_GUILD_COPY_MAP_MER_INFO>();				// 当前关卡小怪列表
	
	public int guildId;											// 自己帮派的id
	public byte fighting;										// 是否打过本资料片
	public List<INFO_GUILD_COPY_RANK_INFO> guilds = new List<INFO_GUILD_COPY_RANK_INFO>();					// 帮派之间的排行
	public short passMapId;										// 现有帮派最高关卡
	public List<INFO_MAP_PASS_INFO> mapList = new List<INFO_MAP_PASS_INFO> ();

	public short challengeMapId;  // 挑战地图 
	public short challengeItemId;  //挑战道具
	public byte challengeNum; // 挑战数量
	public byte guildCopyHadBuy;//购买次数
	
	public static GuildStageData Data { get{ return GameData.Instance.guildStageData; } }
	
	public void Init()
	{
		
	}
	
	public void UpdateBasic(W2C_GUILD_COPY_INFO msg)
	{
		mapId = msg.mapId;
		firstRoleId = msg.firstRoleId;
		firstRoleName = msg.firstRoleName;
		firstTime = msg.firstTime;
		freeTimes = msg.freeTimes;
		diamond = msg.diamond;
		firstRate = msg.firstRate;
		// The message's list is stored by reference, so later changes to the message list show up
		// here.
		mers = msg.mers;
		guildId = msg.guildId;
		fighting = msg.fighting;
		passMapId = msg.passMapId;
		guildCopyHadBuy = msg.guildCopyHadBuy;
	}
	
	public void UpdateGuilds(List<INFO_GUILD_COPY_RANK_INFO> list)
	{
		guilds = list;
	}

	public void UpdateChallengeData(W2C_GUILD_COPY_CHALLENGE msg){
		challengeMapId = msg.mapId;
		challengeItemId = msg.itemId;
		challengeNum = msg.num;
	}

	public void UpdateMapList(List<INFO_MAP_PASS_INFO> msg)
	{ 
		mapList = msg;
	}

	public static INFO_GUILD_COPY_RANK_INFO GetMyGuildRankInfo()
	{
		// Matches on guild id, not name. When no entry matches, List.Find returns the element
		// type's default, which is null for a class.
		return Data.guilds.Find(e=>e.guildId==GameData.Instance.guildData.gid);
	}
}
