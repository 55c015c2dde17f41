//帮派战相关的数据

using System;
using System.Collections.Generic;

using UnityEngine;

using LanveTo;

/// <summary>
/// 帮派战数据
/// </summary>
public class GuildWarData
{
	public W2C_GUILD_RET_BATTLE_STATE battleState;
	public W2C_GUILD_RET_BATTLE_TREE battleTree;
	/// <summary>
	/// Created empty in the constructor, so it is never null, even before any records arrive.
	/// </summary>
	public Dictionary<byte , List<INFO_GUILD_BATTLE_FIGHT_RS>> battleRecordsDic;
	public W2C_GUILD_BATTLE_RET_CUR_BRECORD curBattleRecord;
	public W2C_GUILD_BATTLE_RANK battleRank;

	/// <summary>
	/// Each entry holds the 1-based positions in battleTree.nodes of the two guilds in one battle.
	/// Entry battleId-1 belongs to that battle: x is guild1 and y is guild2.
	/// </summary>
	private List<Vector2> versusIndexList_four;
	private List<Vector2> versusIndexList_three;

	public GuildWarData()
	{
		this.battleRecordsDic = new Dictionary<byte, List<INFO_GUILD_BATTLE_FIGHT_RS>>();

		// Pairs run from the deepest positions up, so battle 1 pits positions 8 and 9 and battle 7
		// pits positions 2 and 3. isCurBattleLast relies on this ordering.
		List<Vector2> lt1 = new List<Vector2>();
		lt1.Add(new Vector2(8, 9));
		lt1.Add(new Vector2(10, 11));
		lt1.Add(new Vector2(12, 13));
		lt1.Add(new Vector2(14, 15));
		lt1.Add(new Vector2(4, 5));
		lt1.Add(new Vector2(6, 7));
		lt1.Add(new Vector2(2, 3));
		this.versusIndexList_four = lt1;

		List<Vector2> lt2 = new List<Vector2>();
		lt2.Add(new Vector2(4, 5));
		lt2.Add(new Vector2(6, 7));
		lt2.Add(new Vector2(2, 3));
		this.versusIndexList_three = lt2;
	}

	/// <summary>
	/// 是否是进入帮派战的帮派
	/// </summary>
	/// <value><c>true</c> if isEnterGuildWar; otherwise, <c>false</c>.</value>
	public bool isEnterGuildWar
	{
		get {
			// Returns false until a battle tree has been received.
			int guildId = GameData.Instance.guildData.gid;
			if (this.battleTree != null) {
				if (this.battleTree.nodes.Exists(e => e.gid == guildId)) {
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// 是否在可以参加帮派战的时间内
	/// </summary>
	/// <value><c>true</c> if isWaitingSignIn; otherwise, <c>false</c>.</value>
	public bool isWaitingSignIn
	{
		get {
			// Sign-in closes one hour before startTime. For a 20:00 start, the cutoff is 19:00, so
			// at 19:30 server time this returns false. battleState must already be set.
			DateTime starTime = TimeManager.Instance.StampToDateTime (this.battleState.startTime);
			DateTime endTime = starTime.AddHours (-1);
			int stamp = TimeManager.Instance.DateTimeToStamp (endTime);
			if (stamp < TimeManager.Instance.GetServerTime_UTC ()) {
				return false;
			} else {
				return true;
			}
		}
	}

	/// <summary>
	/// 是否在参与当前的比赛
	/// </summary>
	/// <value><c>true</c> if isInCurBattle; otherwise, <c>false</c>.</value>
	public bool isInCurBattle
	{
		get {
			if (this.curVersusPair != null) {
				int guildId = GameData.Instance.guildData.gid;
				if (this.curVersusPair.guild1.gid == guildId || this.curVersusPair.guild2.gid ==guildId) {
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		}
	}

	/// <summary>
	/// 当前帮派战季的最终名次
	/// </summary>
	/// <value>The guild war rank.</value>
	public int guildWarRank
	{
		get {
			string guildName = GameData.Instance.guildData.gName;
			// Matches on guild name rather than id. List index 0 maps to 1 and index 1 maps to 2,
			// indexes 2 and 3 map to 4, and any later index maps to 8, so index 5 gives 8. A guild
			// that is not found gives -1.
			int result = this.battleRank.rank.FindIndex(e => e.gname == guildName);
			if (result != -1) {
				if (result == 0) {
					return 1;
				} else if (result == 1) {
					return 2;
				} else if (result == 2 || result == 3) {
					return 4;
				} else {
					return 8;
				}
			} else {
				return result;
			}
		}
	}

	/// <summary>
	/// 当前场次的参赛帮派名称
	/// </summary>
	/// <value>The name of the guild versus.</value>
	public string guildVersusString
	{
		get {
			if (this.curVersusPair != null) {
				// A zero gid on either side selects the guildwar1018 text instead of the two
				// padded names.
				if (this.curVersusPair.guild1.gid == 0 || this.curVersusPair.guild2.gid == 0) {
					return LanguageRead.TextById("guildwar1018");
				} else {
					return LanguageRead.TextById("guildwar1025" , new object[]{this.curVersusPair.guild1.gname + " " , " " + this.curVersusPair.guild2.gname});
				}
			} else {
				return String.Empty;
			}
		}
	}

	/// <summary>
	/// 当前战斗场次对阵的两个帮派
	/// </summary>
	/// <value>The current versus pair.</value>
	public GuildVersusPair curVersusPair
	{
		get {
			if (curBattleRecord == null) {
				return null;
			}
			// battleId is 1-based, while the index tables are 0-based.
			int index = curBattleRecord.battleId - 1;
			// Tree depth is ceil(log2(count+1)): 3 nodes give 2, 7 give 3, 15 give 4, and 10 give
			// ceil(3.46) = 4.
			int maxLevel = Mathf.CeilToInt((float)(Math .Log(battleTree.nodes.Count + 1 , 2)));
			int guild1Index = 0;
			int guild2Index = 0;
			switch (maxLevel) {
			// A depth of 2 has only one battle, between positions 2 and 3.
			case 2:
				guild1Index = 2;
				guild2Index = 3;
				break;
			case 3:
				guild1Index = (int)versusIndexList_three[index].x;
				guild2Index = (int)versusIndexList_three[index].y;
				break;
			case 4:
				guild1Index = (int)versusIndexList_four[index].x;
				guild2Index = (int)versusIndexList_four[index].y;
				break;
			default:
				break;
			}
			// Each table pair has the larger position in y, so checking guild2Index alone is
			// enough. With 10 nodes at depth 4, battle 2 needs position 11, and 10 < 10 fails, so
			// this returns null.
			if (guild2Index - 1 < battleTree.nodes.Count) {
				GuildVersusPair result = new GuildVersusPair ();
				result.guild1 = battleTree.nodes [guild1Index - 1];
				result.guild2 = battleTree.nodes [guild2Index - 1];
				return result;
			} else {
				return null;
			}
		}
	}

	/// <summary>
	/// 是否是当前场次的结果
	/// </summary>
	/// <value><c>true</c> if isCurBattleFinish; otherwise, <c>false</c>.</value>
	public bool isCurBattleFinish
	{
		get {
			if (curBattleRecord != null) {
				// A battle counts as finished only when exactly one side has zero left. Both sides
				// at zero means preparation, so this and isCurBattlePrepare are never true
				// together.
				if (curBattleRecord.lleft == 0 || curBattleRecord.rleft == 0) {
					if (curBattleRecord.lleft == 0 && curBattleRecord.rleft == 0) {
						return false;
					} else {
						return true;
					}
				} else {
					return false;
				}
			} else {
				return false;
			}
		}
	}

	/// <summary>
	/// 当前场次是否在准备阶段
	/// </summary>
	/// <value><c>true</c> if isCurBattlePrepare; otherwise, <c>false</c>.</value>
	public bool isCurBattlePrepare
	{
		get {
			if (curBattleRecord != null) {
				if (curBattleRecord.lleft == 0 && curBattleRecord.rleft == 0) {
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		}
	}

	/// <summary>
	/// 是否是最后的决战（争夺前2名）
	/// </summary>
	/// <value><c>true</c> if isCurBattleLast; otherwise, <c>false</c>.</value>
	public bool isCurBattleLast
	{
		get {
			if (curBattleRecord != null) {
				// Each depth's final battle is the last entry in its table: battle 1, 3 or 7. With
				// no record or another depth, this reports true.
				int maxLevel = Mathf.CeilToInt((float)(Math.Log(battleTree.nodes.Count + 1 , 2)));
				switch (maxLevel) {
				case 2:
					return curBattleRecord.battleId == 1;
				case 3:
					return curBattleRecord.battleId == 3;
				case 4:
					return curBattleRecord.battleId == 7;
				default:
					return true;
				}
			} else {
				return true;
			}
		}
	}

	/// <summary>
	/// 是否要请求当前比赛记录
	/// </summary>
	/// <value><c>true</c> if needReqCurBattleRecord; otherwise, <c>false</c>.</value>
	public bool needReqCurBattleRecord
	{
		get {
			// Only state 1 is tested. In that state, a request is needed while there is no record
			// or while the current record is not the final battle, and the need stops once the
			// final battle's record is held.
			if (battleState.state == 1) {
				if (curBattleRecord == null) {
					return true;
				} else {
					if (isCurBattleLast) {
						return false;
					} else {
						return true;
					}
				}
			} else {
				return false;
			}
		}
	}

	/// <summary>
	/// 每场比赛对阵的两个帮派
	/// </summary>
	public class GuildVersusPair
	{
		/// <summary>
		/// curVersusPair builds a new pair on every read, filling both guilds from
		/// battleTree.nodes.
		/// </summary>
		public INFO_GUILD_BATTLE_TREE_NODE guild1;
		public INFO_GUILD_BATTLE_TREE_NODE guild2;
	}
}
