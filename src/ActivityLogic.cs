/*
 * Client-side controller for in-game operational activities. The constructor registers handlers
 * with the message dispatcher for the activity list, limited-activity details, limited rewards,
 * the diamond pool log and shake results, and the Send methods post the matching requests.
 * RecvActivityCallback rebuilds the full, top and bottom lists from each reply and records a
 * per-activity flag in bRewardDic. It also requests details for each activity whose config has a
 * nonzero detailTypeId. Those replies reach RecvLimitActivity, which updates shared game data and
 * reruns CheckFestivalRewards for type 7 entries. Results reach the UI through EventManager events
 * and direct window calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LanveTo;

public class ActivityLogic : Singleton<ActivityLogic>
{
	public List<ActivityData> activityDataList = new List<ActivityData> ();
	public List<ActivityData> topActivityDataList = new List<ActivityData> ();
	public List<ActivityData> bottomActivityDataList = new List<ActivityData> ();

	public bool bActivityDataLoaded = false;

	/// <summary>
	/// Per-activity flag keyed by the activity id cast to int. It is never cleared, so entries
	/// survive list refreshes, which is what lets an iAward of 3 keep an earlier value.
	/// </summary>
	public Dictionary<int, bool> bRewardDic = new Dictionary<int, bool>();

	/// <summary>
	/// Recomputed by each RecvActivityCallback and set when any OPActivtity entry has a true flag
	/// in bRewardDic; it decides the ShowFuncTips argument.
	/// </summary>
	public bool _OPActivtityReward = false;
	/// <summary>
	/// 活动高亮标志
	/// </summary>
	public bool bAutoTab=false;

	/// <summary>The rewards of the last shake (W2C_SHAKE_RET).</summary>
	public List<INFO_AWARD> shakeRewardList = new List<INFO_AWARD>();


	/// <summary>
	/// Handlers are registered once, when the singleton is first created, so replies are handled as
	/// soon as the instance exists.
	/// </summary>
	public ActivityLogic ()
	{
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc ((int)EcmdType.CMD_W2C_ACTIVITY_RSP, RecvActivityCallback);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc ((int)EcmdType.CMD_W2C_LIMIT_ACTIVITY_RSP, RecvLimitActivity);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc ((int)EcmdType.CMD_W2C_LIMIT_ACTIVITY_REWARD_RSP, RecvLimitActivityReward);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)LanveTo.EcmdType.CMD_W2C_DIAMOND_POOL_LOG_RSP,RecvDiamondPoolLog);
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(new W2C_SHAKE_RET().GetProtoID(), RecvShake);
	}

	public void Init ()
	{
		
	}
	//运营活动基础数据
	public void SendActivity ()
	{
		C2W_ACTIVITY send = new C2W_ACTIVITY ();
		Network.Instance.GetMsgSender ().Send (send);
	}

	//限时运营活动数据
	public void SendLimitActivity (short activityId)
	{
		C2W_LIMIT_ACTIVITY send = new C2W_LIMIT_ACTIVITY ();
		send.id = activityId;
		Network.Instance.GetMsgSender ().Send (send);
	}
	//运营活动奖励
	public void SendLimitReward (short id, short subId = 0)
	{
		C2W_LIMIT_ACTIVITY_REWARD send = new C2W_LIMIT_ACTIVITY_REWARD ();
		send.id = id;
		send.subTaskId = subId;
		Network.Instance.GetMsgSender ().Send (send);
	}

	//摇一摇
	public void SendShake ()
	{
		Network.Instance.GetMsgSender ().Send (new C2W_SHAKE ());
	}

	//摇一摇次数与宝箱状态
	public void SendShakeGet ()
	{
		Network.Instance.GetMsgSender ().Send (new C2W_SHAKE_GET ());
	}

	//摇一摇奖励回调
	public void RecvShake (ByteArray bytes)
	{
		W2C_SHAKE_RET recv = Network.Instance.GetMsgReciever ().RecvMsg<W2C_SHAKE_RET> (bytes);
		// The list is replaced before ShakeResult fires, so listeners read the rewards of this
		// reply.
		shakeRewardList = recv.award;
		Singleton<EventManager>.Instance.TriggerEvent (EventManager.EventType.ShakeResult);
	}

	//运营活动基础数据回调

	public void RecvActivityCallback (ByteArray bytes)
	{
		if (!bActivityDataLoaded) {
			bActivityDataLoaded = true;
		}
		W2C_ACTIVITY recv = Network.Instance.GetMsgReciever ().RecvMsg<W2C_ACTIVITY> (bytes);
		// Each reply fully replaces the three lists, while bRewardDic is kept.
		activityDataList.Clear ();
		topActivityDataList.Clear ();
		bottomActivityDataList.Clear ();


		Singleton<GameData>.Instance.opActivityData.DeleteExpireActivity ();
		bool opContains = false;
		this._OPActivtityReward = false;
		for (int i = 0; i < recv.activies.Count; i++) {
			ActivityData data = new ActivityData ();
			data.InitData (recv.activies [i]);
			ActivityType dataType = (ActivityType)data.iTypeId;

			activityDataList.Add (data);

			// Mapping of iAward: 1 gives true, 0 gives false, 3 reuses the stored flag (false if
			// none), and any other value gives false.
			bool getAwardEd = false;
			if (data.iAward == 1) {
				getAwardEd = true;
			} else if (data.iAward == 0) {
				getAwardEd = false;
			} else if (data.iAward == 3) {
				if (bRewardDic.ContainsKey ((int)data.iActivityId)) {
					getAwardEd = bRewardDic [(int)data.iActivityId];
				}
			}

			// Insert or overwrite. Example: id 5 arrives with iAward 3 and no entry, so false is
			// stored. CheckFestivalRewards later sets it true, and the next reply with iAward 3
			// keeps true.
			if (!bRewardDic.ContainsKey ((int)data.iActivityId)) {
				bRewardDic.Add ((int)data.iActivityId, getAwardEd);
			} else {
				bRewardDic [(int)data.iActivityId] = getAwardEd;
			}

			if (dataType == ActivityType.OPActivtity && bRewardDic[(int)data.iActivityId]) {
				this._OPActivtityReward =true;
			}

			// Position 1 goes to the top list and 2 or 3 to the bottom list. Any other value
			// leaves the entry only in activityDataList.
			if (data.iPositionType == 1) {
				topActivityDataList.Add (data);
			} else if (data.iPositionType == 2 || data.iPositionType == 3) {
				if (!bottomActivityDataList.Contains (data)) {
					// An OPActivtity entry reaches the bottom list only if no earlier OPActivtity
					// entry, at any position, has been seen in this reply.
					if (dataType == ActivityType.OPActivtity) {
						if (!opContains) {
							bottomActivityDataList.Add (data);
						}
					} else {
						bottomActivityDataList.Add (data);
					}

				}

			}

			// Set after the position check so the current entry is not excluded by its own type.
			if (dataType == ActivityType.OPActivtity) {
				opContains = true;
			}

			//限时运营活动
			if (data.activityCfg != null && data.activityCfg.detailTypeId != 0) {
				SendLimitActivity (data.iActivityId);
			}
			// This fires once per entry with the flag accumulated so far, so the last event
			// carries the value after all entries.
			if(this._OPActivtityReward){
				Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips,funcEnum.Activity,true);
			}
			else{
				Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips,funcEnum.Activity,false);
			}
		}
		// Open windows refresh directly; getWindow yields null when a window is not open.
		Singleton<EventManager>.Instance.TriggerEvent (EventManager.EventType.UpdateActivity);

		MainTownWindow mainTownWindow = Singleton<UIManager>.Instance.getWindow<MainTownWindow>();
		if (mainTownWindow != null) {
			
			mainTownWindow.ShowCurActivitysBtn ();

			}

		ActivityWindow activityWindow = Singleton<UIManager>.Instance.getWindow<ActivityWindow>();
		if (activityWindow != null) {
			
			activityWindow.UpdateTopData ();
			
		}


	}
	//限时运营活动数据回调
	public void RecvLimitActivity (ByteArray bytes)
	{
		W2C_LIMIT_ACTIVITY recv = Network.Instance.GetMsgReciever ().RecvMsg<W2C_LIMIT_ACTIVITY> (bytes);
		// Game data is updated first so the lookup below finds the entry for recv.id.
		Singleton<GameData>.Instance.opActivityData.UpdateOpActivityList (recv);
		Dictionary<short,OPActivityItemData> opDic = Singleton<GameData>.Instance.opActivityData.OpActivityList;

		if(opDic.ContainsKey(recv.id))
		{
			OPActivityItemData optvityItemData = opDic[recv.id];
			if(optvityItemData.cfgData.typeId == 7) //节日充值
			{
				CheckFestivalRewards(optvityItemData);

			}
		}

		Singleton<EventManager>.Instance.TriggerEvent (EventManager.EventType.UpdateActivity);
		Singleton<EventManager>.Instance.TriggerEvent (EventManager.EventType.LimitActivityUpdate, recv.id);
	}
	//限时运营活动领取奖励回调
	public void RecvLimitActivityReward (ByteArray bytes)
	{
		W2C_LIMIT_ACTIVITY_REWARD recv = Network.Instance.GetMsgReciever ().RecvMsg<W2C_LIMIT_ACTIVITY_REWARD> (bytes); 
		//神秘礼物特殊处理
		if (recv.param == 44) {
			// With two or more items, the first two are passed directly and items three to five
			// through ElementAtOrDefault, which supplies the default when missing. Items past the
			// fifth are not passed.
			if (recv.awardItem.Count > 1) {
				Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GetLimitActivityReward,recv.awardItem[0],recv.awardItem[1],recv.awardItem.ElementAtOrDefault(2),recv.awardItem.ElementAtOrDefault(3),recv.awardItem.ElementAtOrDefault(4));
			} else {
				// Assumes at least one award item.
				INFO_ACTIVITY_ITEM itemData = recv.awardItem [0];
				Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GetLimitActivityReward,itemData);
			}
		} else {

			// Only the first award item is forwarded.
			INFO_ACTIVITY_ITEM itemData = recv.awardItem [0];
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GetLimitActivityReward,itemData);
		}
	}

	private void RecvDiamondPoolLog(ByteArray bytes)
	{
		var msg = Network.Instance.GetMsgReciever().RecvMsg<LanveTo.W2C_DIAMOND_POOL_LOG>(bytes);

		// Sorts by ts descending, newest first: timestamps 300, 100, 200 become 300, 200, 100.
		msg.atyLog.Sort ((x, y) => y.ts.CompareTo (x.ts));

		ActivityLogicData.Data.diamondPoolLogInfo = msg;

		Singleton<EventManager>.Instance.TriggerEvent (EventManager.EventType.DiamondPoolLogUpdate);
	}

	/// <summary>
	/// Compares each current count in itemList with the matching item of the first sub-task. The
	/// flag is true only when every count reaches its target, for example counts 50 and 2 against
	/// 30 and 3 give false. Only one to three items are handled; other counts leave the flag false.
	/// Only an existing bRewardDic entry is updated, then the main town activity buttons refresh.
	/// </summary>
	public void CheckFestivalRewards(OPActivityItemData data)
	{

		bool bHas = false;
		if (data.itemList.Count == 1)
		{
			INFO_ACTIVITY_ITEM nowFestivalItem = data.itemList[0];
			INFO_ACTIVITY_ITEM oriRewardItem = data.subList[0].subTaskItem[0];
			if (nowFestivalItem.num >= oriRewardItem.num)
			{
				bHas = true;
			
			}
			else
			{
				bHas = false;
			}
			   
		}
		else if (data.itemList.Count == 2)
		{
			INFO_ACTIVITY_ITEM nowFestivalItem = data.itemList[0];
			INFO_ACTIVITY_ITEM oriRewardItem = data.subList[0].subTaskItem[0];

			INFO_ACTIVITY_ITEM nowFestivalItem2 = data.itemList[1];
			INFO_ACTIVITY_ITEM oriRewardItem2 = data.subList[0].subTaskItem[1];
			if (nowFestivalItem.num >= oriRewardItem.num && nowFestivalItem2.num >= oriRewardItem2.num)
			{
				bHas = true;
			}

		}
		else if (data.itemList.Count == 3) 
		{
			INFO_ACTIVITY_ITEM nowFestivalItem = data.itemList[0];
			INFO_ACTIVITY_ITEM oriRewardItem = data.subList[0].subTaskItem[0];

			INFO_ACTIVITY_ITEM nowFestivalItem2 = data.itemList[1];
			INFO_ACTIVITY_ITEM oriRewardItem2 = data.subList[0].subTaskItem[1];

			INFO_ACTIVITY_ITEM nowFestivalItem3 = data.itemList[2];
			INFO_ACTIVITY_ITEM oriRewardItem3 = data.subList[0].subTaskItem[2];
			if (nowFestivalItem.num >= oriRewardItem.num && nowFestivalItem2.num >= oriRewardItem2.num && nowFestivalItem3.num >= oriRewardItem3.num)
			{
				bHas = true;
			}
		}
		if (bRewardDic.ContainsKey ((int)data.id)) {
			bRewardDic [(int)data.id] = bHas;
		}

		MainTownWindow mainTownWindow = Singleton<UIManager>.Instance.getWindow<MainTownWindow> ();
		if (mainTownWindow != null) {

			mainTownWindow.ShowCurActivitysBtn ();

		}

	}
  
	/// <summary>
	/// Requests fresh details for every type 7 activity. Each reply goes through RecvLimitActivity,
	/// which reruns CheckFestivalRewards.
	/// </summary>
	public void CheckHasFestivalReward ()
	{
		Dictionary<short, OPActivityItemData> opDic = Singleton<GameData>.Instance.opActivityData.OpActivityList;


		foreach (OPActivityItemData optvityItemData in opDic.Values) {

			if (optvityItemData.cfgData.typeId == 7) {
				SendLimitActivity(optvityItemData.id);
			}
		}
	}
}
