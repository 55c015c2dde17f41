/*
 * Runs the battle scene: it picks the backdrop atlas, music and Spine scene effects from the map
 * config, and it spawns, places, swaps and recycles pooled XActor objects for both sides. Actors
 * live in two dictionaries keyed by slot 1 to 3, derived from server positions: odd positions
 * belong to the team and even positions to the enemy. LoadServerBattleInfo, CreateTeamInfo and
 * CreateRandomEnermys fill the dictionaries, then the Update*Position methods place the actors
 * from a fixed 12-entry table. m_bOpposite, set when the local player is on side 2, flips facing
 * and swaps which half of the table each side uses. A search window timed by ResetSearchTime
 * drives GetDamage and ShowAutoBattle.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.R2Core;
using static CommEnum;
using OBRANOR;
using OBRANOR.Config;
using LanveTo;

public class SceneMgr
{
	public UISprite SceneTexture;
	public UISprite SceneTexture1;
	public SkeletonAnimation SceneFX1;
	public SkeletonAnimation SceneFX2;
    public UVAnimation SceneAnimation;
    public GameObject Rush_1;
	public GameObject Rush_3;

	/// <summary>
	/// Team actors keyed by slot 1 to 3. CreateTeamInfo puts the player in slot 1 and mercenaries
	/// in slots 2 and 3.
	/// </summary>
	private Dictionary<int, XActor> m_teamList = new Dictionary<int, XActor>();
	private Dictionary<int, XActor> m_enermyList = new Dictionary<int, XActor>();
	private int m_curMapId;
    private float m_sceneSpeed;
	public List<INFO_ENTITY> BackObjList;
	/// <summary>
	/// True when the local player's entity is on side 2. ClearActors resets it to false.
	/// </summary>
	private bool m_bOpposite;
	private Dictionary<int, Vector3> m_positionList;
	private List<MercenarySlotInfo> m_mercSlots;
	/// <summary>
	/// Id of the first in-fight mercenary that did not fit into team slots 2 and 3, or 0 when there
	/// is none.
	/// </summary>
	private int m_mercAlternateID;
	/// <summary>
	/// Realtime at which the current search window ends; ResetSearchTime sets it from the map's
	/// avgTime.
	/// </summary>
	private float m_nextSearchTime;
	private float m_lastDamageTime;

	/// <summary>
	/// ChangeMap returns early when the id is unchanged, so repeated calls cost nothing.
	/// </summary>
	public void UpdateMapData()
	{
		ChangeMap(Singleton<GameData>.Instance.mapdata.CurMapID);
	}

	public void PlayCurMapBGM()
	{
		// Unlike ChangeMap, this plays the music whether or not the battle camera is active.
		R2CfgMap map = R2ConfigBase<int, R2CfgMap>.dataMap.Get(m_curMapId);
		if (map != null && map.BGM > 0)
		{
			AudioManager.Instance.PlayMusic(map.BGM);
		}
	}

	private void ChangeMap(int mapId)
	{
		if (m_curMapId == mapId)
		{
			return;
		}

		// The id is stored before the config lookup, so an id with no config is still recorded and
		// later calls with it return early.
		m_curMapId = mapId;
		R2CfgMap map = R2ConfigBase<int, R2CfgMap>.dataMap.Get(mapId);
		if (map == null)
		{
			return;
		}

		// Music is started only while the battle camera object is active.
		if (map.BGM > 0 && (BattleLogic.Instance.BattleCamera.activeSelf))
		{
			AudioManager.Instance.PlayMusic(map.BGM);
		}

		// The atlas is chosen from the second underscore-separated part of the scene name after
		// dropping its first three characters. That number is halved, rounding up, so 5 and 6 both
		// give Scene3. If parsing fails, iNum stays -1 and the lookup uses Scene-1.
		string[] arr = map.scene.Split('_');
		if (arr.Count() > 1)
		{
			string numstr = arr[1].Remove(0, 3);
			int iNum = -1;
			try
			{
				iNum = System.Int32.Parse(numstr);
				if (iNum % 2 != 0)
				{
					iNum = iNum / 2 + 1;
				}
				else
				{
					iNum = iNum / 2;
				}
			}
			catch (System.FormatException e)
			{
				Debug.Log(e.ToString());
			}

			string assetName = "Scene" + iNum;
			if (AtlasManager.Instance.scenesAtlas != null && AtlasManager.Instance.scenesAtlas.ContainsKey(assetName))
			{
				UIAtlas atlas = AtlasManager.Instance.scenesAtlas[assetName];
				if (atlas != null)
				{
					// Both backdrop sprites get the same sprite name, map.scene.
					U3DUtils.ChangeSpriteAtls(SceneTexture.transform, atlas, map.scene);
					U3DUtils.ChangeSpriteAtls(SceneTexture1.transform, atlas, map.scene);
				}
			}
		}
		// A map without FX clears both skeletons, so no effect from the previous map is left
		// playing.
		if (string.IsNullOrEmpty(map.sceneFX))
		{
			SceneFX1.skeletonDataAsset = null;
			SceneFX2.skeletonDataAsset = null;
			SceneFX1.Reset();
			SceneFX2.Reset();
		}
		else
		{
			string skelName = "FX/Scenes/" + map.sceneFX + "/" + map.sceneFX + "_SkeletonData.asset";
			// Loading is asynchronous: both skeletons share the loaded asset and loop animation
			// "2", and a null asset clears them.
			Singleton<AssetCacheMgr>.Instance.LoadResource<SkeletonDataAsset>(skelName, (SkeletonDataAsset asset) =>
			{
				if (asset != null)
				{
					SceneFX1.skeletonDataAsset = asset;
					SceneFX2.skeletonDataAsset = asset;
					SceneFX1.Reset();
					SceneFX1.loop = true;
					SceneFX1.AnimationName = "2";
					SceneFX2.Reset();
					SceneFX2.loop = true;
					SceneFX2.AnimationName = "2";
	            }
	            else
	            {
					SceneFX1.skeletonDataAsset = null;
					SceneFX2.skeletonDataAsset = null;
	            }
            });
		}
	}

    /// <summary>
    /// The setter also pushes the value to the UV scroll animation.
    /// </summary>
    public float SceneSpeed
    {
        get
        {
            return m_sceneSpeed;
        }
        set
        {
            m_sceneSpeed = value;
            SceneAnimation.speed = m_sceneSpeed;
        }
    }

	/// <summary>
	/// Returns the live dictionary, not a copy.
	/// </summary>
	public Dictionary<int, XActor> TeamList
	{
		get
		{
			return m_teamList;
		}
	}

	public Dictionary<int, XActor> EnermyList
	{
		get
		{
			return m_enermyList;
		}
	}

	/// <summary>
	/// Returns the objId of the first backup entry with oType 3 that sits on the caller's side:
	/// side 1 when not opposite, any other side when opposite. Returns 0 when there is none.
	/// </summary>
	public int GetMercAlternate(bool opposite)
	{
		if(BackObjList == null)
		{
			return 0;
		}

		for(int i = 0; i < BackObjList.Count; i++)
		{
			INFO_ENTITY data = BackObjList[i];
			if(data.oType == 3)
			{
				if(data.side == 1)
				{
					if(!opposite)
					{
						return data.objId;
					}
				}
				else
				{
					if(opposite)
					{
						return data.objId;
					}
				}
			}
		}

		return 0;
	}

	/// <summary>
	/// Reactivates the actor at position pos with the first backup entry whose pos equals index.
	/// That entry is then removed so it cannot be used twice. The update event fires even when
	/// nothing matched.
	/// </summary>
	public void ReplaceMerc(int pos, int index)
	{
		if(BackObjList == null || BackObjList.Count == 0)
		{
			return;
		}

		XActor target = GetActorByPos(pos);
		if(target == null)
		{
			return;
		}

		int i = 0;
		for(; i < BackObjList.Count; i++)
		{
			if(BackObjList[i].pos == index)
			{
				target.gameObject.SetActive(true);
				target.ResetByServerEntity(BackObjList[i]);
                target.ShowReplaceEffect();
				BattleMsgMgr.AddSysInfos(LanguageRead.TextById("battle1028", BSFightRound.CurrentRound, target.ColorName));
				break;
			}
		}

		// i equals Count when no entry matched, so nothing is removed.
		if(i < BackObjList.Count)
		{
			BackObjList.RemoveAt(i);
		}

		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercAlternate, new object[0]);
	}

    public void LoadServerBattleInfo(W2C_BATTLE_HEAD msg)
	{
		// Common and elite PVE battles use the server's map. Other battles get a random map from
		// 9001 to 9005, because Random.Range with int arguments excludes its maximum.
		switch((ENUM_BTLTYPE)msg.btype)
		{
            case ENUM_BTLTYPE.BTLTYPE_PVE_COMMON:
            case ENUM_BTLTYPE.BTLTYPE_PVE_ELITE:
			ChangeMap((int)msg.mapId);
			break;

		    default:
			ChangeMap(Random.Range(1, 6) + 9000);
			break;
		}

		// clear
		ClearActors();
		// ClearActors runs first, so m_bOpposite is false before the scan below.
		BackObjList = msg.bakObjArray;

        string action;
        // Only side-1 actors receive this action. Enemies keep whatever ResetByServerEntity
        // leaves.
        if (msg.btype == 1 || msg.btype == 2)
        {
            action = "run";
        }
        else
        {
            action = "idle";
        }

		// actor in battle scene
		int length = msg.objArray.Count;
		// The local player's side must be known before any actor is built, because facing and the
		// log side depend on it.
		for (int i = 0; i < length; ++i)
		{
			INFO_ENTITY info = msg.objArray[i];
			if (info.oType == 1 && info.objId == Singleton<GameData>.Instance.playerData.iAccId)
			{
				if(info.side == 2)
				{
					m_bOpposite = true;
				}
				break;
			}
		}

		for (int i = 0; i < length; ++i)
		{
			INFO_ENTITY info = msg.objArray[i];
            XActor actor = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("Actor").GetComponent<XActor>();
			if (info.side == 1)
			{
				actor.FlipX = m_bOpposite;
				actor.ResetByServerEntity(info);
                actor.SetAction(action, true, false);
				// (pos+1)>>1 maps positions 1, 3 and 5 to slots 1, 2 and 3. Dictionary.Add throws
				// on a duplicate slot.
				m_teamList.Add((info.pos + 1) >> 1, actor);
				if (m_bOpposite)
				{
					// Stats are logged only for the side the local player is not on.
					BattleMsgMgr.AddSysInfos(LanguageRead.TextById("battle1001", info.lv, actor.ColorName, info.hp));
				}
			}
			else
			{
				actor.FlipX = !m_bOpposite;
				actor.ResetByServerEntity(info);
				// pos>>1 maps positions 2, 4 and 6 to slots 1, 2 and 3.
				m_enermyList.Add((info.pos >> 1), actor);
				if (!m_bOpposite)
				{
					BattleMsgMgr.AddSysInfos(LanguageRead.TextById("battle1001", info.lv, actor.ColorName, info.hp));
				}
			}
		}

		UpdateTeamatesPosition();
		UpdateEnermyPosition();
	}
	
	/// <summary>
	/// Built lazily. Keys 1 to 6 are the left formation and 7 to 12 mirror them on the right.
	/// Within each half, the first key is for a lone actor, the next two for a pair and the last
	/// three for a trio.
	/// </summary>
	public Dictionary<int, Vector3> position_list
	{
		get
		{
			if (m_positionList == null)
			{
				m_positionList = new Dictionary<int, Vector3>();
				m_positionList.Add(1, new Vector3(-175, -90, 0));
				m_positionList.Add(2, new Vector3(-200, -140, -5));
				m_positionList.Add(3, new Vector3(-150, -40, 5));
				m_positionList.Add(4, new Vector3(-245, -90, 0));
				m_positionList.Add(5, new Vector3(-150, 0, 5));
				m_positionList.Add(6, new Vector3(-100, -140, -5));
				m_positionList.Add(7, new Vector3(175, -90, 0));
				m_positionList.Add(8, new Vector3(200, -140, -5));
				m_positionList.Add(9, new Vector3(150, -40, 5));
				m_positionList.Add(10, new Vector3(245, -90, 0));
				m_positionList.Add(11, new Vector3(150, 0, 5));
				m_positionList.Add(12, new Vector3(100, -140, -5));
			}
			
			return m_positionList;
		}
	}
	
	public void UpdateTeamatesPosition()
	{
		// Start key = n(n-1)/2 + base. With two teammates and not opposite: 1 + 1 = 2, so the
		// slots get keys 2 and 3. With three: 3 + 1 = 4, giving keys 4 to 6. Only slots 1 to 3 are
		// placed.
		int index = m_teamList.Count * (m_teamList.Count - 1) / 2 + (m_bOpposite ? 7 : 1);
		for (int i = 1; i <= 3; i++)
		{
			if(m_teamList.ContainsKey(i))
			{
				m_teamList[i].StandardPosition = position_list[index++];
				m_teamList[i].transform.localPosition = m_teamList[i].StandardPosition;
			}
		}
	}

	public void UpdateEnermyPosition()
	{
		// Enemies take the right half (base 7) unless the player is on side 2.
		int index = m_enermyList.Count * (m_enermyList.Count - 1) / 2 + (m_bOpposite ? 1 : 7);
		for (int i = 1; i <= 3; i++)
		{
			if(m_enermyList.ContainsKey(i))
			{
				m_enermyList[i].StandardPosition = position_list[index++];
				m_enermyList[i].transform.localPosition = m_enermyList[i].StandardPosition;
			}
		}
	}

	/// <summary>
	/// Example: pos 5 gives team slot 3 and pos 4 gives enemy slot 2. Returns null when the slot is
	/// empty.
	/// </summary>
	public XActor GetActorByPos(int pos)
	{
		if ((pos & 1) == 1)
		{
			int key = (pos + 1) >> 1;
			if (m_teamList.ContainsKey(key))
			{
				return m_teamList[key];
			}
		}
		else
		{
			int key = pos >> 1;
			if(m_enermyList.ContainsKey(key))
			{
				return m_enermyList[key];
			}
		}
		
		return null;
	}
	
	public void ClearActors()
	{
		m_bOpposite = false;
        ClearEnermys();
        ClearTeamates();
	}

	/// <summary>
	/// Actors are hidden and returned to the pool before the dictionary is cleared.
	/// </summary>
	public void ClearTeamates()
	{
		foreach (XActor actor in m_teamList.Values)
		{
			actor.Hide();
			Singleton<GameObjectPool>.Instance.RecycleGameObjectByName("Actor", actor.gameObject);
		}
		m_teamList.Clear();
	}

	public void ClearEnermys()
	{
		foreach (XActor actor in m_enermyList.Values)
		{
			actor.Hide();
			Singleton<GameObjectPool>.Instance.RecycleGameObjectByName("Actor", actor.gameObject);
		}
		m_enermyList.Clear();
	}

	/// <summary>
	/// Living enemies play the flying death and are not recycled here; dead ones are recycled at
	/// once. The dictionary is cleared either way.
	/// </summary>
	public void KillEnermys()
	{
		foreach (XActor actor in m_enermyList.Values)
		{
			if (actor.Hp > 0)
			{
				actor.DieWithFlying(true);
			}
			else
			{
				actor.Hide();
				Singleton<GameObjectPool>.Instance.RecycleGameObjectByName("Actor", actor.gameObject);
			}
		}
		m_enermyList.Clear();
	}
	
	/// <summary>
	/// The player fills slot 1 with placeholder HP and MP of 100. UpdateMercenary then fills slots
	/// 2 and 3 and places the team.
	/// </summary>
	public void CreateTeamInfo() {
		ClearTeamates();
		XActor actor = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("Actor").GetComponent<XActor>();
        PlayerData player = Singleton<GameData>.Instance.playerData;
		actor.FlipX = false;
        actor.SetPlayer(player.iCareer, player.iSex, player.strRoleName, Singleton<GameData>.Instance.wingData.lv, Singleton<GameData>.Instance.m_iSuitMax, player.accInfo.regenerateLv);
        actor.SetAction("run", true, false);
        actor.MaxHp = 100;
		actor.MaxMp = 100;
		m_teamList.Add(1, actor);

		UpdateMercenary();
		UpdateTeamatesPosition();
	}

	/// <summary>
	/// Sort order: slots with a mercenary come before empty ones, in-fight before others, and
	/// in-fight slots by ascending seq. All other pairs compare equal.
	/// </summary>
	private int CompareMercSlot(MercenarySlotInfo slot1, MercenarySlotInfo slot2)
	{
		if(slot1.Ownmercnary == null && slot2.Ownmercnary == null)
		{
			return 0;
		}
		if(slot1.Ownmercnary == null)
		{
			return 1;
		}
		if(slot2.Ownmercnary == null)
		{
			return -1;
		}

		if(slot1.status != ENUM_MERCENARY_FIGHT.MERCENARY_FIGHT_STATE_INFIGHT && slot2.status != ENUM_MERCENARY_FIGHT.MERCENARY_FIGHT_STATE_INFIGHT)
		{
			return 0;
		}
		if(slot1.status != ENUM_MERCENARY_FIGHT.MERCENARY_FIGHT_STATE_INFIGHT)
		{
			return 1;
		}
		if(slot2.status != ENUM_MERCENARY_FIGHT.MERCENARY_FIGHT_STATE_INFIGHT)
		{
			return -1;
		}

		return (int)slot1.seq - (int)slot2.seq;
	}

	public int MercAlternateID
	{
		get
		{
			return m_mercAlternateID;
		}
	}

	/// <summary>
	/// index counts filled team slots, starting with the player. The first two in-fight mercenaries
	/// take slots 2 and 3, reusing existing actors. The third becomes the alternate and any further
	/// ones are ignored.
	/// </summary>
	public void UpdateMercenary()
	{
		int index = 1;
		m_mercAlternateID = 0;
		if(MercenaryData.CurQueueSlot != null)
		{
			BattleStateStatus state = BattleLogic.Instance.CurrentStatus;
			// Mercenaries start running only while battle is Idle or Rush.
			bool triggerFightState = (state == BattleStateStatus.Idle || state == BattleStateStatus.Rush);
			m_mercSlots = new List<MercenarySlotInfo>(MercenaryData.CurQueueSlot.SlotList);
			m_mercSlots.Sort(CompareMercSlot);
			for(int i = 0; i < m_mercSlots.Count; i++)
			{
				MercenarySlotInfo info = m_mercSlots[i];
				if(info.Ownmercnary != null && info.status == ENUM_MERCENARY_FIGHT.MERCENARY_FIGHT_STATE_INFIGHT)
				{
					if(index == 3)
					{
						m_mercAlternateID = info.mercenaryId;
						break;
					}

					index++;
					XActor actor;
					if(!m_teamList.ContainsKey(index))
					{
						actor = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("Actor").GetComponent<XActor>();
						m_teamList.Add(index, actor);
					}
					else
					{
						actor = m_teamList[index];
					}
					
					actor.FlipX = false;
					actor.MercenaryId = info.mercenaryId;
					actor.MaxHp = 100;
					actor.MaxMp = 100;
					if(triggerFightState)
					{
                        actor.SetAction("run", true, false);
					}
				}
			}
		}

		// Frees slots beyond the last filled one. With one mercenary, index is 2, so slot 3 is
		// recycled.
		for(int i = index + 1; i <= 3; i++)
		{
			if(m_teamList.ContainsKey(i))
			{
				XActor actor = m_teamList[i];
				m_teamList.Remove(i);
				actor.Hide();
				Singleton<GameObjectPool>.Instance.RecycleGameObjectByName("Actor", actor.gameObject);
			}
		}
		
		UpdateTeamatesPosition();
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercAlternate, new object[0]);
	}

	/// <summary>
	/// True while more than 10 seconds of the search window remain.
	/// </summary>
	public bool ShowAutoBattle
	{
		get
		{
			return (m_nextSearchTime - Time.realtimeSinceStartup > 10);
		}
	}

	/// <summary>
	/// Total is 1000 plus all enemy HP. If 3 seconds or less remain in the window, the full total
	/// is returned. Otherwise the result is the time since the last call, capped at 3 s, divided by
	/// the remaining time minus 3, times the total. Example: total 1300, 9 s left, 2 s since last
	/// call: ceil(2/6 × 1300) = 434.
	/// </summary>
	public int GetDamage(XActor attacker)
	{
		int total = 1000;
		foreach(XActor actor in m_enermyList.Values)
		{
			total += actor.Hp;
		}

		float timeGap = m_nextSearchTime - Time.realtimeSinceStartup - 3;
		if(timeGap <= 0)
		{
			return total;
		}

		float damageGap = Time.realtimeSinceStartup - m_lastDamageTime;
		// Updated only on the proportional path, not when the full total is returned.
		m_lastDamageTime = Time.realtimeSinceStartup;
		if(damageGap > 3)
		{
			damageGap = 3;
		}

		return (int)Mathf.Ceil(damageGap / timeGap * total);
	}

	/// <summary>
	/// Does nothing when there is no map or the monster list is null, even though only avgTime is
	/// read.
	/// </summary>
	public void ResetSearchTime()
	{
		R2CfgMap map = Singleton<GameData>.Instance.mapdata.CurMap;
		if(map == null || map.monsterList == null)
		{
			return;
		}

		m_nextSearchTime = Time.realtimeSinceStartup + (float)map.avgTime;
	}

	public void CreateRandomEnermys()
	{
		ClearEnermys();
		R2CfgMap map = Singleton<GameData>.Instance.mapdata.CurMap;
		if(map == null || map.monsterList == null)
		{
			return;
		}
		
		// Spawns 1 to 3 enemies, since the maximum is excluded. Each picks a random monster,
		// repeats allowed, and they take slots 1 up to the count.
		int iNum = Random.Range(1, 4);
		for(int i = 1; i <= iNum; i++)
		{
			int index = Random.Range(0, map.monsterList.Count);
			XActor actor = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("Actor").GetComponent<XActor>();
			actor.FlipX = true;
			actor.SetMonster(map.monsterList[index], true);
            actor.SetAction("idle", true, false);
			actor.MaxHp = 100;
			actor.MaxMp = 100;
			m_enermyList.Add(i, actor);
		}

		UpdateEnermyPosition();
	}
}
