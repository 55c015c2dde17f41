/*
 * Rank window with three tabs: overall ranking, reward tiers and daily ranking. Start requests the
 * overall list, and the UpdateRanking event sends each reply by list type to UpdateList or
 * UpDayRankList. Those methods draw only when their tab is the current _nowToggleType. The reward
 * tab builds from the activity's sub tasks without a request. DoUpdate shows the time left in the
 * day label and closes the window when the activity ends, but only after a list method has loaded
 * _curActivityInfo using the id given to Init.
 */
using System;
using System.Linq;
using Assets.Scripts.R2Core;
using OBRANOR.Config;
using LanveTo;
using UnityEngine;

public class LuckyNineShopRank : WindowBase
{
	private Transform _Root;

	public GameObject rankItemPrefab;

	public GameObject rewardItemPrefab;

	public GameObject dayRewardItemPrefab;

	public GameObject rewardIcon;

	public GameObject rewardScrollView;

	private UIGrid _Grid;

	public UIToggle[] _toggles = new UIToggle[3];

	private short _id;

	private OPActivityItemData _curActivityInfo;

	/// <summary>
	/// 1 is the overall tab, 2 the reward tab and 3 the daily tab. Ranking replies for a tab that
	/// is not current are ignored.
	/// </summary>
	private int _nowToggleType = 1;

	/// <summary>
	/// Counts OnChangeToggle calls; the first two return before any tab logic or request.
	/// </summary>
	private int toggleChangeCount;

	private void Awake()
	{
		this._Root = base.transform;
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateRanking, new EventManager.Event.EventDelegate(this.OnReciveRankingList));
		Transform tabWidget = this._Root.Find("TabWidget");
		this._Grid = this._Root.Find("ScrollView/Grid").GetComponent<UIGrid>();
		// The three-slot starting array is replaced by whatever toggles sit under TabWidget, and
		// each toggle's onChange calls OnChangeToggle.
		this._toggles = tabWidget.GetComponentsInChildren<UIToggle>();
		for (int i = 0; i < this._toggles.Count<UIToggle>(); i++)
		{
			UIToggle uIToggle = this._toggles[i];
			EventDelegate.Add(uIToggle.onChange, delegate
			{
				this.OnChangeToggle();
			});
		}
		this._nowToggleType = 1;
	}

	private void Start()
	{
		this._nowToggleType = 1;
		Singleton<RankingLogic>.Instance.ReqRankingList((int)CommEnum.ENUM_RANK.RANK_ID_LUCKNINE);
	}

	public void Init(short id)
	{
		this._id = id;
	}

	public void ResetToggle()
	{
		for (int i = 0; i < this._toggles.Count<UIToggle>(); i++)
		{
			UIToggle uIToggle = this._toggles[i];
			if (i == 0)
			{
				uIToggle.value = true;
			}
			else
			{
				uIToggle.value = false;
			}
		}
	}

	private void OnChangeToggle()
	{
		string tabName = string.Empty;
		for (int i = 0; i < this._toggles.Count<UIToggle>(); i++)
		{
			UIToggle uIToggle = this._toggles[i];
			if (uIToggle.value)
			{
				// The name is taken from UIToggle.current, the toggle that raised the event, once
				// any toggle is on. If none is on, tabName stays empty, no branch matches and only
				// the scroll reset runs.
				tabName = UIToggle.current.gameObject.name;
				break;
			}
		}
		this.toggleChangeCount++;
		if (this.toggleChangeCount <= 2)
		{
			return;
		}
		if (tabName != null)
		{
			if (!(tabName == "RankTab"))
			{
				if (!(tabName == "RewardTab"))
				{
					if (tabName == "DayRankTab")
					{
						this._nowToggleType = 3;
						Singleton<RankingLogic>.Instance.ReqRankingList((int)CommEnum.ENUM_RANK.RANK_ID_LUCKNINE_PER_DAY);
					}
				}
				else
				{
					this._nowToggleType = 2;
					this.UpdateRewardList();
				}
			}
			else
			{
				this._nowToggleType = 1;
				Singleton<RankingLogic>.Instance.ReqRankingList((int)CommEnum.ENUM_RANK.RANK_ID_LUCKNINE);
			}
		}
		// Every counted tab change springs the reward scroll view back to the same position.
		SpringPanel.Begin(this.rewardScrollView, new Vector3(0f, -88f, 0f), 8f);
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	public override void doDestroy()
	{
		base.doDestroy();
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateRanking, new EventManager.Event.EventDelegate(this.OnReciveRankingList));
	}

	public override void buttonEventBase(GameObject go)
	{
		base.buttonEventBase(go);
	}

	private void OnReciveRankingList(params object[] par)
	{
		// par[0] must be a boxed int holding the rank list id.
		int listType = (int)par[0];
		if (listType == (int)CommEnum.ENUM_RANK.RANK_ID_LUCKNINE)
		{
			this.UpdateList();
		}
		else if (listType == (int)CommEnum.ENUM_RANK.RANK_ID_LUCKNINE_PER_DAY)
		{
			this.UpDayRankList();
		}
	}

	private void UpdateList()
	{
		if (this._nowToggleType == 1)
		{
			U3DUtils.SetActive(this._Root, "AccuPoint", true);
			// Activity info is read again here for the point label. If it is missing, the method
			// returns before any row is drawn.
			this._curActivityInfo = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(this._id);
			if (this._curActivityInfo == null)
			{
				return;
			}
			U3DUtils.ChangeLabelTex(this._Root, "AccuPoint", LanguageRead.TextById("coo_1_115", new object[]
			{
				this._curActivityInfo.curProgress.ToString()
			}));
			U3DUtils.SetActive(this._Root, "DayLabel", false);
			// This tab uses grid y 330 and 50-unit rows; the other two tabs use y 292 and 120-unit
			// rows.
			this._Grid.transform.localPosition = new Vector3(0f, 330f, 0f);
			U3DUtils.RemoveAllChild(this._Grid.transform);
			for (int i = 0; i < Singleton<GameData>.Instance.rangkingData.RankingDic[(int)CommEnum.ENUM_RANK.RANK_ID_LUCKNINE].list.Count; i++)
			{
				INFO_RANK_ITEM info_RANK_ITEM = Singleton<GameData>.Instance.rangkingData.RankingDic[(int)CommEnum.ENUM_RANK.RANK_ID_LUCKNINE].list[i];
				GameObject row = UnityEngine.Object.Instantiate<GameObject>(this.rankItemPrefab);
				row.transform.parent = this._Grid.transform;
				row.transform.localScale = Vector3.one;
				row.name = i.ToString();
				row.SetActive(true);
				U3DUtils.ChangeLabelTex(row.transform, "name", info_RANK_ITEM.name);
				// The first three rows swap the cup sprite. From the fourth row the cup is hidden
				// and the 1-based rank is shown, so i 3 shows "4".
				if (i == 0)
				{
					U3DUtils.ChangeSprite(row.transform, "GoldCup", "GoldCup");
				}
				else if (i == 1)
				{
					U3DUtils.ChangeSprite(row.transform, "GoldCup", "SilverCup");
				}
				else if (i == 2)
				{
					U3DUtils.ChangeSprite(row.transform, "GoldCup", "BronzeTrophy");
				}
				else
				{
					U3DUtils.SetActive(row.transform, "GoldCup", false);
					U3DUtils.SetActive(row.transform, "rank", true);
					U3DUtils.ChangeLabelTex(row.transform, "rank", (i + 1).ToString());
				}
				U3DUtils.ChangeLabelTex(row.transform, "Point", info_RANK_ITEM.mainVal.ToString());
			}
			this._Grid.cellHeight = 50f;
			this._Grid.Reposition();
		}
	}

	public void UpdateRewardList()
	{
		if (this._nowToggleType == 2)
		{
			if (this._curActivityInfo == null)
			{
				// Loads activity info only if not yet cached. This also gives DoUpdate what it
				// needs to start running.
				this._curActivityInfo = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(this._id);
				if (this._curActivityInfo == null)
				{
					return;
				}
			}
			U3DUtils.SetActive(this._Root, "AccuPoint", false);
			U3DUtils.SetActive(this._Root, "DayLabel", false);
			this._Grid.transform.localPosition = new Vector3(0f, 292f, 0f);
			U3DUtils.RemoveAllChild(this._Grid.transform);
			// Sorts the shared sub-task list in place by subTaskVal, ascending.
			this._curActivityInfo.subList.Sort((INFO_ACTIVITY_SUB_TASK info1, INFO_ACTIVITY_SUB_TASK info2) => info1.subTaskVal.CompareTo(info2.subTaskVal));
			for (int i = 0; i < this._curActivityInfo.subList.Count; i++)
			{
				INFO_ACTIVITY_SUB_TASK iNFO_ACTIVITY_SUB_TASK = this._curActivityInfo.subList[i];
				GameObject row = UnityEngine.Object.Instantiate<GameObject>(this.rewardItemPrefab);
				RankRewardItem rankRewardItem = row.AddComponent<RankRewardItem>();
				string rank = iNFO_ACTIVITY_SUB_TASK.subTaskVal.ToString();
				// The first tier shows its own value, middle tiers show the previous value plus
				// one to their own, and the last always shows "50~". Values 1, 3, 10, 20 give "1",
				// "2~3", "4~10", "50~". A single tier is also the last, so it shows "50~".
				if (i != 0 && i != this._curActivityInfo.subList.Count - 1)
				{
					INFO_ACTIVITY_SUB_TASK iNFO_ACTIVITY_SUB_TASK2 = this._curActivityInfo.subList[i - 1];
					rank = iNFO_ACTIVITY_SUB_TASK2.subTaskVal + 1 + "~" + iNFO_ACTIVITY_SUB_TASK.subTaskVal;
				}
				if (i == this._curActivityInfo.subList.Count - 1)
				{
					rank = "50~";
				}
				row.transform.parent = this._Grid.transform;
				row.transform.localScale = Vector3.one;
				row.name = i.ToString();
				row.SetActive(true);
				rankRewardItem.UpdateInfo(rank, iNFO_ACTIVITY_SUB_TASK, this.rewardIcon, i == 0);
			}
			this._Grid.cellHeight = 120f;
			this._Grid.Reposition();
		}
	}

	private void UpDayRankList()
	{
		if (this._nowToggleType == 3)
		{
			U3DUtils.SetActive(this._Root, "AccuPoint", false);
			U3DUtils.SetActive(this._Root, "DayLabel", true);
			// The daily count comes from the first entry's lv, so the list needs at least one
			// entry.
			U3DUtils.ChangeLabelTex(this._Root.FindChild("DayLabel").transform, "DayUseNum", Singleton<GameData>.Instance.rangkingData.RankingDic[(int)CommEnum.ENUM_RANK.RANK_ID_LUCKNINE_PER_DAY].list[0].lv.ToString());
			this._Grid.transform.localPosition = new Vector3(0f, 292f, 0f);
			U3DUtils.RemoveAllChild(this._Grid.transform);
			for (int i = 0; i < Singleton<GameData>.Instance.rangkingData.RankingDic[(int)CommEnum.ENUM_RANK.RANK_ID_LUCKNINE_PER_DAY].list.Count; i++)
			{
				INFO_RANK_ITEM info_RANK_ITEM = Singleton<GameData>.Instance.rangkingData.RankingDic[(int)CommEnum.ENUM_RANK.RANK_ID_LUCKNINE_PER_DAY].list[i];
				GameObject row = UnityEngine.Object.Instantiate<GameObject>(this.dayRewardItemPrefab);
				row.transform.parent = this._Grid.transform;
				row.transform.localScale = Vector3.one;
				row.name = i.ToString();
				row.SetActive(true);
				U3DUtils.ChangeLabelTex(row.transform, "name", info_RANK_ITEM.name);
				if (i == 0)
				{
					U3DUtils.ChangeSprite(row.transform, "GoldCup", "GoldCup");
				}
				else if (i == 1)
				{
					U3DUtils.ChangeSprite(row.transform, "GoldCup", "SilverCup");
				}
				else if (i == 2)
				{
					U3DUtils.ChangeSprite(row.transform, "GoldCup", "BronzeTrophy");
				}
				else
				{
					U3DUtils.SetActive(row.transform, "GoldCup", false);
					U3DUtils.SetActive(row.transform, "rank", true);
					U3DUtils.ChangeLabelTex(row.transform, "rank", (i + 1).ToString());
				}
				// Config row i+1 holds the minimum and the daily rewards for rank i+1.
				R2CfgLuckNine r2CfgLuckNine = R2ConfigBase<int, R2CfgLuckNine>.dataMap.Get(i + 1);
				// A row with no player name shows a placeholder formatted with the config minimum
				// and hides the diamond count.
				if (!string.IsNullOrEmpty(info_RANK_ITEM.name))
				{
					U3DUtils.ChangeLabelTex(row.transform, "name", info_RANK_ITEM.name);
					U3DUtils.SetActive(row.transform, "Diamond", true);
					U3DUtils.SetActive(row.transform, "DiamondNum", true);
					U3DUtils.ChangeLabelTex(row.transform, "DiamondNum", info_RANK_ITEM.mainVal.ToString());
				}
				else
				{
					string text = string.Format(LanguageRead.TextById("coo_1_137", new object[0]), r2CfgLuckNine.minimums);
					U3DUtils.ChangeLabelTex(row.transform, "name", text);
					U3DUtils.SetActive(row.transform, "Diamond", false);
					U3DUtils.SetActive(row.transform, "DiamondNum", false);
				}
				string[] dayRewards = new string[]
				{
					r2CfgLuckNine.day1[0],
					r2CfgLuckNine.day2[0],
					r2CfgLuckNine.day3[0],
					r2CfgLuckNine.day4[0],
					r2CfgLuckNine.day5[0],
					r2CfgLuckNine.day6[0],
					r2CfgLuckNine.day7[0]
				};
				// sex picks the day: 3 reads day3[0]. That string splits on commas into item id
				// and count, so "2001,10" gives item 2001 with count 10.
				string[] rewardParts = dayRewards[(int)(info_RANK_ITEM.sex - 1)].Split(new char[]
				{
					','
				});
				RewardItem component = row.transform.FindChild("RewardItem").GetComponent<RewardItem>();
				component.UpdateInfo(int.Parse(rewardParts[0]), int.Parse(rewardParts[1]), false, true, false);
			}
			this._Grid.cellHeight = 120f;
			this._Grid.Reposition();
		}
	}

	public override void DoUpdate()
	{
		base.DoUpdate();
		if (this._curActivityInfo == null)
		{
			return;
		}
		// Once the time runs out, the window asks to be removed and the countdown shows zero.
		int secondsLeft = this._curActivityInfo.datasource.endTime - Singleton<TimeManager>.Instance.GetServerTime_UTC();
		if (secondsLeft <= 0)
		{
			secondsLeft = 0;
			Singleton<UIManager>.Instance.removeWindowByName(base.gameObject.name, null);
		}
		// Keeps only the time within the current day, so 90000 seconds becomes 3600 and shows as
		// one hour.
		secondsLeft %= 86400;
		TimeSpan t = TimeSpan.FromSeconds((double)secondsLeft);
		string text = string.Format(LanguageRead.TextById("coo_1_139", new object[0]), Singleton<TimeManager>.Instance.FormatTimeSpan3(t));
		U3DUtils.ChangeLabelTex(this._Root.FindChild("DayLabel").transform, "DayTime", text);
	}
}
