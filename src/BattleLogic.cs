/*
 * Runs the battle scene: it owns the single current battle state, turns server battle, map and
 * elite messages into game-data updates, windows or state changes, and sends the matching
 * requests. Start sets the static instance and registers the message handlers. Over the next two
 * frames it finds the camera and layer children, builds the SceneMgr and registers the pooled
 * prefabs. Update runs the current IBattleState each frame until it reports complete, then
 * AutoFight moves back to auto-fight. A battle arrives as a head, then rounds, then a tail, all
 * collected into one OneBattleInfo. Map changes that arrive while a fight is running are stored
 * and applied through DoWhenBattleEnds once ExcuteCallback runs.
 */
using OBRANOR.Util;
using UnityEngine;
using OBRANOR;
using System.Collections;
using System.Collections.Generic;
using LanveTo;
using OBRANOR.Config;

public class BattleLogic : MonoBehaviour
{
	/// <summary>
	/// Start overwrites any inspector value with the "BattleCamera" child, so that child must exist
	/// under this object.
	/// </summary>
	public GameObject BattleCamera;
	public Camera BattleViewCamera;
	/// <summary>
	/// Start copies the saved speed into settingData.BattleSpeed, not into this static field.
	/// </summary>
	public static float BattleSpeed = 1.0f;

	/// <summary>
	/// Stays null until the third step of Start, two frames after the object starts; any call that
	/// uses it before then has no scene manager.
	/// </summary>
	SceneMgr m_sceneMgr;
	public SceneMgr SceneMgr
	{
		get
		{
			return m_sceneMgr;
		}
	}

	/// <summary>
	/// Created by each battle head message, then filled by the round and tail handlers that follow
	/// it.
	/// </summary>
	OneBattleInfo m_oneBattleInfo;

	/// <summary>
	/// Set on the first line of Start, so it is null until a BattleLogic has started; a later
	/// instance that starts replaces it.
	/// </summary>
	public static BattleLogic Instance
	{
		get
		{
			return m_instance;
		}
	}

	static BattleLogic m_instance;
	Transform m_actorLayer;
	Transform m_topLayer;
	Transform m_bottomLayer;

	
	/// <summary>
	/// A coroutine: each yield resumes on the next frame, which spreads the lookups over three
	/// frames. The message handlers are registered in the first frame, before m_sceneMgr exists.
	/// </summary>
	IEnumerator Start()
	{
		m_instance = this;
		RegeditMsg();
		BattleCamera = transform.FindChild("BattleCamera").gameObject;
		BattleViewCamera = BattleCamera.GetComponent<Camera>();
		
		yield return false;

		m_actorLayer = transform.FindChild("ActorLayer");
		m_topLayer = transform.FindChild("TopLayer");
		m_bottomLayer = transform.FindChild("BottomLayer");

		yield return false;

		m_sceneMgr = new SceneMgr();
		m_sceneMgr.SceneAnimation = GetComponentInChildren<UVAnimation>();
		m_sceneMgr.SceneTexture = transform.FindChild("Scene/BG").GetComponent<UISprite>();
		m_sceneMgr.SceneTexture1 = transform.FindChild("Scene/BG/BG1").GetComponent<UISprite>();
		// Needs at least two SkeletonAnimation components under "Scene"; the first two found
		// become SceneFX1 and SceneFX2.
		SkeletonAnimation[] fxs = transform.FindChild("Scene").GetComponentsInChildren<SkeletonAnimation>();
		m_sceneMgr.SceneFX1 = fxs[0];
		m_sceneMgr.SceneFX2 = fxs[1];
		m_sceneMgr.Rush_1 = m_topLayer.FindChild("RUSH_1").gameObject;
		// Both rush objects start hidden.
		m_sceneMgr.Rush_1.SetActive(false);
		m_sceneMgr.Rush_3 = m_topLayer.FindChild("RUSH_3").gameObject;
		m_sceneMgr.Rush_3.SetActive(false);

		// These registrations use the child names as pool keys; CopyABC and CreateActor later
		// fetch "DropItem", "Hp_Mp_Bar" and "Shadow" by the same strings.
		Singleton<GameObjectPool>.Instance.RegisterTransform(m_topLayer.FindChild("DropItem"));
		Singleton<GameObjectPool>.Instance.RegisterTransform(m_topLayer.FindChild("Hp_Mp_Bar"));
		Singleton<GameObjectPool>.Instance.RegisterTransform(m_topLayer.FindChild("Boss_Hp_Mp_Bar"));
		Singleton<GameObjectPool>.Instance.RegisterTransform(m_bottomLayer.FindChild("Shadow"));
		Singleton<GameObjectPool>.Instance.RegisterTransform(m_topLayer.FindChild("HurtNumTips"));
		Singleton<GameObjectPool>.Instance.RegisterTransform(m_actorLayer.FindChild("Actor"));

		Singleton<GameObjectPool>.Instance.RegisterTransform(m_topLayer.FindChild("SkillNameTips"));
		// Without a saved key, settingData keeps whatever speed it already has.
		if (PlayerPrefs.HasKey("BattleSpeed"))
		{
			Singleton<GameData>.Instance.settingData.BattleSpeed = PlayerPrefs.GetFloat("BattleSpeed");
		}
	}

	[System.Obsolete()]
	void CreateActor(GameObject go)
	{
		// Takes pooled bar and shadow objects, adds a new component to each, links it to the
		// actor, and stores it back on the actor.
		XActor actor = go.GetComponent<XActor>();

		//血条挂载
		HpMpBar bar = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("Hp_Mp_Bar").AddComponent<HpMpBar>();
		bar.Attachment = "overheadhit";
		bar.Actor = actor;
		bar.UseScale = true;
		actor.HpMpBar = bar;

		//组建挂载
		XActorAttachment attachment = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("Shadow").AddComponent<XActorAttachment>();
		attachment.Actor = actor;
		attachment.Attachment = "root";
		attachment.UseScale = true;
		actor.Shadow = attachment;
	}

	/// <summary>
	/// The pooled object may already carry an ItemDropCurve, so it is reused and only added when
	/// missing. The start point and the destination both get the chest bone offset of TeamList[1].
	/// For example, position (100,0,0), actor at (0,0,0) and bone offset (0,50,0) give a start at
	/// (100,50,0) and a destination of (0,50,0).
	/// </summary>
	public GameObject CopyABC(Vector3 position)
	{
		GameObject go = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("DropItem");
		ItemDropCurve curve = go.GetComponent<ItemDropCurve>();

		if (curve == null)
		{
			curve = go.AddComponent<ItemDropCurve>();
		}	

		XActor actor = m_sceneMgr.TeamList[1];
		Vector3 bonePos = actor.GetBonePositionWithFlipX("chesthit");
		curve.DestPosition = actor.transform.localPosition  + bonePos;
		go.transform.localPosition = position + bonePos;
		return go;
	}

	public Transform TopLayer
	{
		get
		{
			return m_topLayer;
		}
	}
	public Transform ActorLayer
	{
		get
		{
			return m_actorLayer;
		}
	}

	public void UpdateMercenary()
	{
		// While a fight plays, mercenaries are not refreshed.
		if (CurrentStatus != BattleStateStatus.Fight)
		{
			m_sceneMgr.UpdateMercenary();
		}
	}

	public void InitMap()
	{
		m_sceneMgr.UpdateMapData();
		// Map data is refreshed before the auto-fight state starts, so that state begins on the
		// new map.
		ChangeBattleState<BattleStateAutoFight>();
	}

	/// <summary>
	/// Maps each numeric message id to its handler; every handler reads its payload as the one
	/// response type it expects.
	/// </summary>
	void RegeditMsg()
	{
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4025, ErrorHandel);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4011, OnResChangeMap);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4013, OnNoticeIdleOffline);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4012, OnNoticeIdleOnline);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4032, OnResBattleHead);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4031, OnResBattleRound);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4033, OnResBattleTail);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4056, OnResRushPointInfo);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4082, OnEliteLose);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4081, OnEliteWin);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4083, OnEliteInfo);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4103, OnResDialogInfo);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4131, OnReCommonBossResult);
	}

	void OnReCommonBossResult(ByteArray bytes)
	{
		W2C_COMMON_BOSS_WIN info = Network.Instance.GetMsgReciever().RecvMsg<W2C_COMMON_BOSS_WIN>(bytes);
		// Any result other than 1 opens the fail window for an ordinary battle.
		if (info.result == 1)
		{
			Singleton<UIManager>.Instance.openDialogWindow<EliteSuccess>((c) =>
			{
				c.ShowCommon(info);
			});
		}
		else
		{
			Singleton<UIManager>.Instance.openDialogWindow<EliteFail>((c) =>
			{
				c.Show((int)info.mapId, BattleTypeEnum.ordinary);
			});
		}
	}

	/// <summary>
	/// Returns true only when it has started a dialog, and callers send their request right away on
	/// false. A dialog starts only when the global flag is on, the map is not in DialogInfo yet,
	/// and the map config has dialogs. The map id is then added locally and sent to the server, so
	/// a second call for the same map returns false. The callback is kept until DialogEnds.
	/// </summary>
	public bool ReqShowDialog(short mapID, System.Action callback)
	{
		if(!GameManager.Instance.m_isShowDialog) return false;
		List<short> dialoginfo = Singleton<GameData>.Instance.mapdata.DialogInfo;
		if (dialoginfo != null)
		{
			if (dialoginfo.Contains(mapID))
			{
				return false;
			}
		}
		R2CfgMap cfg = R2ConfigBase<int, R2CfgMap>.dataMap.Get((int)mapID);
		if (cfg == null || cfg.Dialogs == null)
		{
			return false;
		}
		m_dialogCallback = callback;
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowDialog, mapID);
		if (dialoginfo == null)
		{
			// A missing list is created and stored back into mapdata, so the Add below is kept.
			dialoginfo = new List<short>();
			Singleton<GameData>.Instance.mapdata.DialogInfo = dialoginfo;
		}
		dialoginfo.Add(mapID);
		C2W_DRAMA_UPDATE msg = new C2W_DRAMA_UPDATE();
		msg.mapId = mapID;
		Network.Instance.GetMsgSender().Send(msg);
		return true;
	}

	System.Action m_dialogCallback;
	/// <summary>
	/// Runs the saved callback; it is not cleared, so calling this again runs it again.
	/// </summary>
	public void DialogEnds()
	{
		if (m_dialogCallback != null)
		{
			m_dialogCallback();
		}
	}

	void OnResDialogInfo(ByteArray bytes)
	{
		W2C_DRAMA_INFO info = Network.Instance.GetMsgReciever().RecvMsg<W2C_DRAMA_INFO>(bytes);
		// The server list replaces the local one as a whole, including ids added by ReqShowDialog.
		Singleton<GameData>.Instance.mapdata.DialogInfo = info.mapArr;
	}

	void OnEliteInfo(ByteArray bytes)
	{
		W2C_ELITE_INFOS info = Network.Instance.GetMsgReciever().RecvMsg<W2C_ELITE_INFOS>(bytes);
		Singleton<GameData>.Instance.mapdata.Info = info;
	}

	void OnEliteWin(ByteArray bytes)
	{
		W2C_ELITE_CHALLENGE_WIN info = Network.Instance.GetMsgReciever().RecvMsg<W2C_ELITE_CHALLENGE_WIN>(bytes);
		// Remaining attempts and the win payload are saved before the success window and the map
		// events read them.
		Singleton<GameData>.Instance.mapdata.EliteTimes = info.restTime;
		Singleton<GameData>.Instance.mapdata.EliteWin = info;
		Singleton<UIManager>.Instance.openDialogWindow<EliteSuccess>((c) =>
		{
			c.ShowElite(info);
		});
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ChangeMap, MapType.Elite);
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateFuncEnable);
	}

	void OnEliteLose(ByteArray bytes)
	{
		// Unlike a win, a loss only updates the remaining attempts and does not fire
		// UpdateFuncEnable.
		W2C_ELITE_CHALLENGE_LOSE info = Network.Instance.GetMsgReciever().RecvMsg<W2C_ELITE_CHALLENGE_LOSE>(bytes);
		
		Singleton<UIManager>.Instance.openDialogWindow<EliteFail>((c) =>
		{
			c.Show((int)info.mapid, BattleTypeEnum.Elite);
		});
		Singleton<GameData>.Instance.mapdata.EliteTimes = info.restTime;
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ChangeMap, MapType.Elite);
	}

	public void RequestAddTimes(int type)
	{
		// The int is narrowed to a byte; ReqAddEliteChallengeTime sends 1 for the item path and 2
		// for the diamond path.
		C2W_ELITE_ADD_TIMES info = new C2W_ELITE_ADD_TIMES()
		{
			addType = (byte)type
		};

		Network.Instance.GetMsgSender().Send(info);
	}

	/// <summary>
	/// The story dialog is offered only for the latest elite map. If it starts, the challenge is
	/// sent from the dialog callback. Otherwise, and for every other map, it is sent at once.
	/// </summary>
	public void ReqChallenge(short mapid)
	{
		if (mapid == Singleton<GameData>.Instance.mapdata.LatestEliteMap.mapId)
		{
			if (ReqShowDialog(mapid, delegate()
				{
					C2W_ELITE_CHALLENGE req = new C2W_ELITE_CHALLENGE()
					{
						mapId = mapid
					};
					Network.Instance.GetMsgSender().Send(req);
				}))
			{
				return;
			}
		}
		C2W_ELITE_CHALLENGE req1 = new C2W_ELITE_CHALLENGE()
		{
			mapId = mapid
		};
		Network.Instance.GetMsgSender().Send(req1);
	}

	public static void ReqAddEliteChallengeTime()
	{
		// Owning item 10021 takes priority and leads to a confirm box that spends one; the diamond
		// path is only used when none is held.
		if (Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10021) > 0)
		{
			Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Elitecopy1004"), LanguageRead.TextById("Elitecopy1005"), (ok) =>
			{
				if (ok)
				{
					Instance.RequestAddTimes(1);
				}
			}, 10021, "x" + 1);
		}
		else
		{
			// The buy limit is read from the "Elite01" common config on each call; int.Parse
			// throws if that value is not an integer.
			int maxBuyTime = int.Parse(R2ConfigBase<string, R2cfgCommon>.dataMap.Get("Elite01").value);
			if (Singleton<GameData>.Instance.mapdata.BuyTimes >= maxBuyTime)
			{
				TipsManager.Instance.ShowTips(LanguageRead.TextById("err3006"), R2Color.yellow);
				return;
			}

			// Fills the "Basic_311" text with the VIP level, the purchases made so far and the VIP
			// limit for elite purchases.
			string buyStr = string.Format(LanguageRead.TextById("Basic_311"), Singleton<GameData>.Instance.playerData.iVipLv, Singleton<GameData>.Instance.mapdata.BuyTimes, Singleton<VipLogic>.Instance.GetVipRightValue(CommEnum.ENUM_VIPFUNC.VIPFUNC_MAX_ELITE));
			Singleton<MsgBoxMgr>.Instance.ShowIconBoxVip(LanguageRead.TextById("Elitecopy1004"), LanguageRead.TextById("Elitecopy1005"), (ok) =>
				{
					if (ok)
					{
						Instance.RequestAddTimes(2);
					}
				}, "Diamond_s", "x" + Singleton<GameData>.Instance.mapdata.price, buyStr);
		}
	}

	/// <summary>
	/// With attempts left, the challenge goes straight to ReqChallenge. Otherwise the same item or
	/// diamond confirm boxes as ReqAddEliteChallengeTime are shown, and confirming sends the
	/// challenge itself rather than a separate add-times request.
	/// </summary>
	public static void ReqChallengeElite(short mapid)
	{
		if (Singleton<GameData>.Instance.mapdata.EliteTimes > 0)
		{
			Instance.ReqChallenge(mapid);
		}
		else
		{

			if (Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10021) > 0)
			{
				Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Elitecopy1004"), LanguageRead.TextById("Elitecopy1005"), (ok) =>
				{
					if (ok)
					{
						Instance.ReqChallenge(mapid);
					}
				}, 10021, "x" + 1);
			}
			else
			{
				int maxBuyTime = int.Parse(R2ConfigBase<string, R2cfgCommon>.dataMap.Get("Elite01").value);
				if (Singleton<GameData>.Instance.mapdata.BuyTimes >= maxBuyTime)
				{
					TipsManager.Instance.ShowTips(LanguageRead.TextById("err3006"), R2Color.yellow);
					return;
				}

				string buyStr = string.Format(LanguageRead.TextById("Basic_311"), Singleton<GameData>.Instance.playerData.iVipLv, Singleton<GameData>.Instance.mapdata.BuyTimes, Singleton<VipLogic>.Instance.GetVipRightValue(CommEnum.ENUM_VIPFUNC.VIPFUNC_MAX_ELITE));
				Singleton<MsgBoxMgr>.Instance.ShowIconBoxVip(LanguageRead.TextById("Elitecopy1004"), LanguageRead.TextById("Elitecopy1005"), (ok) =>
				{

					// This check runs when the box closes, whatever was chosen, so the tip appears
					// even on cancel once purchases reach the VIP limit.
					if (Singleton<GameData>.Instance.mapdata.BuyTimes >= Singleton<VipLogic>.Instance.GetVipRightValue(CommEnum.ENUM_VIPFUNC.VIPFUNC_MAX_ELITE))
					{
						TipsManager.Instance.ShowTips(LanguageRead.TextById("Basic_312"), R2Color.yellow);
					}
					else if (ok)
					{
						Instance.ReqChallenge(mapid);
					}
				}, "Diamond_s", "x" + Singleton<GameData>.Instance.mapdata.price, buyStr);
			}
		}
	}

	void ErrorHandel(ByteArray bytes)
	{
		W2C_SERVER_ERROR msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SERVER_ERROR>(bytes);
		// The tip text is looked up as "err" plus the code and is logged before anything is shown.
		string tip = LanguageRead.TextById("err" + msg.errcode.ToString());
		LoggerHelper.Info(string.Format("服务器错误码：type, {0}; errCode, {1};  errTips:{2}", msg.etype, msg.errcode, tip));

		// With no TipsManager the error is only logged.
		if (TipsManager.Instance != null)
		{
			if (msg.errcode == 1003)
			{
				MsgBoxMgr.Instance.GoldNotEnouthTips();
			}
			if (msg.errcode == 1004)
			{
				MsgBoxMgr.Instance.DiamondNotEnouthTips();
			}
			string txt = LanguageRead.TextById("err" + msg.errcode);

			// "!" is appended for every language except Spanish.
			if (Singleton<GameData>.Instance.settingData.CurLanguageType != SystemLanguage.Spanish)
			{
				txt += "!";
			}

			// etype 1 gives a yellow tip; any other value gives a red one.
			if (msg.etype == 1)
			{
				TipsManager.Instance.ShowTips(txt, R2Color.yellow);
			}
			else
			{
				TipsManager.Instance.ShowTips(txt, R2Color.red);
			}
		}
	}

	public void ReqBossFight()
	{
		// Targets the map after the latest one when LatestMap is set, otherwise the current map.
		short nMapID = (short)(Singleton<GameData>.Instance.mapdata.LatestMap == null ? Singleton<GameData>.Instance.mapdata.CurMapID :
			Singleton<GameData>.Instance.mapdata.LatestMap.nextId);
		// The fight request is sent exactly once: from the dialog callback if a dialog started, or
		// directly here if it did not.
		if (!ReqShowDialog(nMapID, delegate()
			{
				ConfirmReqBossFight(nMapID);
			}))
		{
			ConfirmReqBossFight(nMapID);
		}
	}

	// 请求战斗.
	void ConfirmReqBossFight(short nMapID)
	{
		C2W_BOSS_FIGHT req = new C2W_BOSS_FIGHT();
		req.mapId = nMapID;

		Network.Instance.GetMsgSender().Send(req);
	}

	// 请求扫荡.
	/// <summary>C2W_IDLE_RUSH.rtype: a stored free rush or one bought with diamonds.</summary>
	public static class RushType { public const byte RT_Free = 0, RT_Paid = 1; }

	/// <summary>
	/// type takes the RushType values.
	/// </summary>
	public void ReqRush(byte type)
	{
		Debug.Log("请求rush.");
		C2W_IDLE_RUSH req = new C2W_IDLE_RUSH();
		req.rtype = type;
		Network.Instance.GetMsgSender().Send(req);
	}

	public void ReqOpenChest()
	{
		C2W_BUY_CHEST req = new C2W_BUY_CHEST();
		Network.Instance.GetMsgSender().Send(req);
	}

	// 请求切换地图.
	public void ReqChangeMap(short nMapID)
	{
		// Map changes are refused during a fight; the player gets the "tips2001" tip instead.
		if (CurrentStatus != BattleStateStatus.Fight)
		{
			C2W_CHANGE_MAP req = new C2W_CHANGE_MAP();
			req.mapId = nMapID;
			Network.Instance.GetMsgSender().Send(req);
		}
		else
		{
			TipsManager.Instance.ShowTips(LanguageRead.TextById("tips2001"), R2Color.yellow);
		}
	}

	// 获取rush进度信息.
	void OnResRushPointInfo(ByteArray bytes)
	{
		// Stores the rush count, points and purchase numbers before firing UpdateRushProgress, so
		// listeners read the new values.
		W2C_RUSH_POINT_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_RUSH_POINT_INFO>(bytes);
		Singleton<GameData>.Instance.mapdata.RushCnt = msg.rushCnt;
		Singleton<GameData>.Instance.mapdata.RushPoint = msg.rushPoint;
		Singleton<GameData>.Instance.mapdata.RushBuy = msg.rushBuy;
		Singleton<GameData>.Instance.mapdata.vipBuy = msg.rushBuyMax;
		// 刷新进度条.
		Debug.Log(string.Format("receive rush info, cnt:{0}, point:{1}, buy:{2}.",
			msg.rushCnt, msg.rushPoint, msg.rushBuy));
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateRushProgress);
	}

	/// <summary>
	/// Holds a map change that arrived during a battle until DoChangeMap(null) applies it.
	/// </summary>
	class TempMapData
	{
		public int CurMapID;
		public int LatestMapID;
		/// <summary>
		/// Stores the time the stay began, not its length.
		/// </summary>
		public int TimeStamp;
	}

	/// <summary>
	/// With a message, the new map data is applied at once. With null, the map change stored by
	/// OnResChangeMap is applied and then dropped; if none is stored, no map data changes. In both
	/// cases the map events still fire.
	/// </summary>
	public void DoChangeMap(W2C_MAP_CHANGE msg = null)
	{
		int oldMap = Singleton<GameData>.Instance.mapdata.CurMapID;
		if (msg != null)
		{
			Singleton<GameData>.Instance.mapdata.CurMapID = msg.curMapId;
			Singleton<GameData>.Instance.mapdata.LatestMapID = msg.maxMapId;
			Singleton<GameData>.Instance.mapdata.SetMaxStay(msg.maxStay);
			m_sceneMgr.UpdateMapData();
		}
		else
		{
			if (m_lastMapData != null)
			{
				Singleton<GameData>.Instance.mapdata.CurMapID = m_lastMapData.CurMapID;
				Singleton<GameData>.Instance.mapdata.LatestMapID = m_lastMapData.LatestMapID;
				// The stored TimeStamp is when the stay began, so this turns it back into the time
				// stayed. For example, maxStay 60 received at 1000 gives 940, and replaying at
				// 1020 gives 80.
				Singleton<GameData>.Instance.mapdata.SetMaxStay(TimeKit.currentTimestamp() - m_lastMapData.TimeStamp);
				m_lastMapData = null;
				m_sceneMgr.UpdateMapData();
			}
		}
		// oldMap 0 means no map was set before this call, so the first map load fires no change
		// events.
		if (oldMap != 0)
		{
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ChangeMap, MapType.ordinary);
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateFuncEnable);
		}

		// Tracking calls are wrapped so an SDK failure is logged and does not interrupt the map
		// change.
		try
		{
			PlatformSdkLogin.SdkTrackEvent(PlatformSdkLogin.SdkTrackEventType.adjust_mapID, Singleton<GameData>.Instance.mapdata.LatestMapID);
            GoogleAnalyticsObject.Instance.DungeonFirstPassEvent(Singleton<GameData>.Instance.mapdata.LatestMapID.ToString());
        }
		catch (System.Exception e)
		{
			Debug.LogError(e.Message + "\n" + e.StackTrace);
		}
	}

	/// <summary>
	/// Set only by OnResChangeMap while a state other than AutoFight or None is active.
	/// </summary>
	TempMapData m_lastMapData;

	// 服务器返回，进入地图.
	void OnResChangeMap(ByteArray bytes)
	{
		W2C_MAP_CHANGE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAP_CHANGE>(bytes);
		// In AutoFight or with no state, the change is applied and auto-fight restarts at once. In
		// any other state the message is stored, and a second message before the battle ends
		// overwrites the first.
		switch (CurrentStatus)
		{
			case BattleStateStatus.AutoFight:
			case BattleStateStatus.None:
				DoChangeMap(msg);
				ChangeBattleState<BattleStateAutoFight>();
				break;
			default:
				if (m_lastMapData == null)
				{
					m_lastMapData = new TempMapData();
				}
				m_lastMapData.CurMapID = msg.curMapId;
				m_lastMapData.LatestMapID = msg.maxMapId;
				m_lastMapData.TimeStamp = TimeKit.currentTimestamp() - msg.maxStay;
				// Queued only while the status is Fight; in other states, such as rush,
				// DoChangeMap(null) runs right away.
				DoWhenBattleEnds(() =>
				{
					DoChangeMap(null);
				});
				break;
		}
	}

	// 服务器通知进入离线战斗状态.
	void OnNoticeIdleOffline(ByteArray bytes)
	{
		W2C_IDLE_OFFLINE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_IDLE_OFFLINE>(bytes);
		LoggerHelper.Debug("离线战斗数据显示！");
		// The report is stored before either window or state opens, so both can read it.
		Singleton<GameData>.Instance.windowData.ReportData = msg;
		// itype 2 starts the rush state and 3 opens the report window; any other value only stores
		// the report.
		if (msg.itype == 2)
		{
			ChangeBattleState<BattleStateRush>();
		}
		else if (msg.itype == 3)
		{
			Singleton<UIManager>.Instance.openDialogWindow<ReportWindow>();
		}
	}

	// 服务器通知进入在线状态.
	void OnNoticeIdleOnline(ByteArray bytes)
	{
		LoggerHelper.Debug("在线数据显示！");
		// Resets the scene manager's search time before asking an active auto-fight state to meet
		// enemies.
		m_sceneMgr.ResetSearchTime();
		if (m_currentState is BattleStateAutoFight)
		{
			(m_currentState as BattleStateAutoFight).MeetEnermys();
		}
	}

	public	void ReplayBattle(OneBattleInfo info)
	{
		// The new fight state gets the info right after it is entered, so it must not need it in
		// StateEnter.
		ChangeBattleState<BattleStateFight>();
		(m_currentState as BattleStateFight).SetBattleInfo(info);
	}

	// 服务器返回 战斗开始包头
	void OnResBattleHead(ByteArray bytes)
	{
		LoggerHelper.Debug("战斗包头");
		W2C_BATTLE_HEAD msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_BATTLE_HEAD>(bytes);
		// Each head starts a new battle record, and later rounds and the tail attach to it.
		m_oneBattleInfo = new OneBattleInfo();
		m_oneBattleInfo.Battle_Head = msg;
		CommEnum.ENUM_BTLTYPE battleType = (CommEnum.ENUM_BTLTYPE)msg.btype;
		// Valley PvP battles are handed to ValleyLogic and are not played here.
		if (battleType == CommEnum.ENUM_BTLTYPE.BTLTYPE_PVP_VALLEY)
		{
			Singleton<ValleyLogic>.Instance.ValleyData.AddBattleRoundInfo(m_oneBattleInfo);
		}
		else
		{
			ChangeBattleState<BattleStateFight>();
			(m_currentState as BattleStateFight).SetBattleInfo(m_oneBattleInfo);
			Singleton<UIManager>.Instance.openWindow<BattleWindow>((c) =>
				{
					c.ShowBattleMsg();
				});
		}

	}

	// 服务器返回 战斗回合包
	void OnResBattleRound(ByteArray bytes)
	{
		LoggerHelper.Debug("战斗回合");
		W2C_BATTLE_ROUND msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_BATTLE_ROUND>(bytes);
		// Rounds are appended in arrival order to the record started by the latest head.
		m_oneBattleInfo.Battle_Round.Add(msg);
	}

	// 服务器返回 战斗结尾包
	void OnResBattleTail(ByteArray bytes)
	{
		LoggerHelper.Debug("战斗结果");
		W2C_BATTLE_TAIL msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_BATTLE_TAIL>(bytes);		
		// A tail that arrives with no record is read and dropped.
		if (m_oneBattleInfo != null)
		{
			m_oneBattleInfo.Battle_Tail = msg;	
		}
	}

	#region  战斗逻辑.
	/// <summary>
	/// At most one state is active; null means CurrentStatus reports None.
	/// </summary>
	IBattleState m_currentState;

	public BattleStateStatus CurrentStatus
	{
		get
		{
			if (m_currentState == null)
			{
				return BattleStateStatus.None;
			}
			return m_currentState.StateStatus;
		}
	}

	/// <summary>
	/// StateExit errors are logged so the switch still goes ahead. After a fight with AutoBattle
	/// on, no new state is created: the state stays null and the next boss fight is requested. In
	/// every case ParseBattleData carries the old status.
	/// </summary>
	public void ChangeBattleState<T>() where T : IBattleState, new()
	{
		BattleStateStatus oldStatus;
		if (m_currentState != null)
		{
			try
			{
				m_currentState.StateExit();
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.Message + "\n" + e.StackTrace);
			}
			oldStatus = m_currentState.StateStatus;
			m_currentState = null;
		}
		else
		{
			oldStatus = BattleStateStatus.None;
		}

		if (oldStatus == BattleStateStatus.Fight && AutoBattle)
		{
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ParseBattleData, oldStatus);
			ReqBossFight();
		}
		else
		{
			m_currentState = new T();
			m_currentState.StateEnter();
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ParseBattleData, oldStatus);
		}
	}

	void Update()
	{
		// Only when the value is below 1 does the camera get a centered viewport of that width.
		// For example, height 1000 and width 1124 give about 0.5, so the rect starts at x 0.25 and
		// has width 0.5.
		float curAspect = 0.5622189f * Screen.height / Screen.width;
		if (curAspect < 1 && m_lastAspect != curAspect)
		{
			m_lastAspect = curAspect;
			BattleViewCamera.rect = new Rect(0.5f - curAspect / 2, 0, curAspect, 1);
		}
		if (m_currentState != null)
		{
			try
			{
				// A state that reports complete is replaced by auto-fight in the same frame, and
				// its StateExcute is not called again.
				if (m_currentState.bComplete)
				{
					AutoFight();
				}
				else
				{
					m_currentState.StateExcute();
				}
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.Message + "\n" + e.StackTrace);
				// A state that throws is dropped, so Update does nothing more until a new state is
				// set.
				m_currentState = null;
			}
		}
	}

	/// <summary>
	/// Read by ChangeBattleState when a fight ends, to chain straight into the next boss fight.
	/// </summary>
	public bool AutoBattle;
	float m_lastAspect = 0;

	public void AutoFight()
	{
		// Already auto-fighting, so the state is not restarted.
		if (m_currentState is BattleStateAutoFight)
		{
			return;
		}
		ChangeBattleState<BattleStateAutoFight>();
		// Enemies are met right away only when the scene manager shows auto battle.
		if (m_sceneMgr.ShowAutoBattle)
		{
			(m_currentState as BattleStateAutoFight).MeetEnermys();
		}
	}

	/// <summary>
	/// Holds actions queued by DoWhenBattleEnds during a fight, combined into one delegate in queue
	/// order.
	/// </summary>
	System.Action m_battleEndCallback;

	public void DoWhenBattleEnds(System.Action action)
	{
		// Outside a fight the action runs at once instead of waiting.
		if (CurrentStatus == BattleStateStatus.Fight)
		{
			m_battleEndCallback += action;
		}
		else
		{
			action();
		}
	}

	/// <summary>
	/// Runs and clears the queued actions first, then flushes the network messages held back and
	/// clears the enemies.
	/// </summary>
	public void ExcuteCallback()
	{
		if (m_battleEndCallback != null)
		{
			m_battleEndCallback();
			m_battleEndCallback = null;
		}
		Network.Instance.GetMsgReciever().FlushDelayedMessage();
		m_sceneMgr.ClearEnermys();
	}

	#endregion

	public void AbortBattle()
	{
		// Drops the state without calling StateExit and removes the scene's actors; queued
		// battle-end actions stay queued.
		m_currentState = null;
		m_sceneMgr.ClearActors();
	}
	
}
