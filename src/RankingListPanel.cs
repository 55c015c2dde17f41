/*
 * Shows the list for one ranking type. Show stores the type, opens the connect window, sets the
 * title and description from 1-based lookups, and requests the list. The UpdateRanking event then
 * fills the rows, and events for other types are ignored. The first update creates 50
 * RankingItem_S rows, and later updates reuse them. The player's own position is found by
 * comparing each entry's pid with the account id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RankingListPanel : WindowBase
{
    public GameObject prefab;
    public UIGrid grid;

    public UIButton CloseBtn;
    public UILabel TitleLable;
    public UILabel MyrankLabel;
    public UILabel RankDesLabel;

    public UIScrollView scroll;

    private int mType;

    /// <summary>
    /// The 1-based position of the player in the list, or empty if the player is not found; it is
    /// cleared in each Show.
    /// </summary>
    private string myRank;

    private List<RankingItem_S> RankingItemList = new List<RankingItem_S>();

	/// <summary>
	/// Invoked after each matching update, once the rows and the own-rank label are set.
	/// </summary>
	public Action SetMyRankLabelCallback;

    void Awake()
    {
        EventDelegate.Add(CloseBtn.onClick, OncloseBtnClick);

    }

    void OncloseBtnClick()
    {
        Singleton<UIManager>.Instance.removeWindow(this);
        // Closing also resets the arena window's toggle when that window exists.
        ArenaWindow arenaWindow = Singleton<UIManager>.Instance.getWindow<ArenaWindow>();
        if (arenaWindow != null)
        {
            arenaWindow.ResetToggle();
        }
    }

    public override void doDestroy()
	{
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateRanking, this.OnReciveRankingList);
		base.doDestroy();
	}
	
	void OnEnable()
	{
		// Show activates the object before requesting, so this registration is in place before the
		// list arrives.
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateRanking, this.OnReciveRankingList);
	}

    public void Show(int type)
    {
		gameObject.SetActive(true);
        mType = type;
        myRank = string.Empty;
        Singleton<UIManager>.Instance.ShowConnectWindow();
        // type is 1-based, so type 3 reads the third entry of each list.
        TitleLable.text = LanguageRead.TextById(Singleton<GameData>.Instance.rangkingData.RankTitleList[type - 1]);
        RankDesLabel.text = LanguageRead.TextById(Singleton<GameData>.Instance.rangkingData.RankDesList[type - 1]);

        Singleton<RankingLogic>.Instance.ReqRankingList(mType);
    }

    private void OnReciveRankingList(params object[] par)
    {
        int type = (int)par[0];
        if (type == mType)
        {
            UpdateList();

            if (SetMyRankLabelCallback != null)
            {
                SetMyRankLabelCallback();
            }
        }
    }

    void UpdateList()
    {
        // The first update creates 50 rows; only the rows within the list count are activated and
        // filled.
        if (RankingItemList.Count == 0)
        {
            for (int i = 0; i < 50; i++)
            {
                RankingItem_S item = GameObjectTools.InstantiateToPoint(prefab, grid.transform).GetComponent<RankingItem_S>();
                RankingItemList.Add(item);
                if (i < Singleton<GameData>.Instance.rangkingData.RankingDic[mType].list.Count)
                {
                    item.gameObject.SetActive(true);
                    item.Show(mType, i, Singleton<GameData>.Instance.rangkingData.RankingDic[mType].list[i]);

                    // A pid matching the account id records rank i + 1; for example, list index 4
                    // gives 5.
                    if (Singleton<GameData>.Instance.rangkingData.RankingDic[mType].list[i].pid == Singleton<GameData>.Instance.playerData.iAccId)
                    {
                        myRank = (i + 1).ToString();
                    }
                }
            }

            grid.Reposition();
        }
        else
        {
            // A refresh shows at most the 50 created rows; rows beyond the new count are hidden.
            for (int i = 0; i < RankingItemList.Count; i++)
            {
                if (i >= Singleton<GameData>.Instance.rangkingData.RankingDic[mType].list.Count)
                {
                    RankingItemList[i].gameObject.SetActive(false);
                    continue;
                }

                if (Singleton<GameData>.Instance.rangkingData.RankingDic[mType].list[i].pid == Singleton<GameData>.Instance.playerData.iAccId)
                {
                    myRank = (i + 1).ToString();
                }

                RankingItemList[i].gameObject.SetActive(true);
                RankingItemList[i].Show(mType, i, Singleton<GameData>.Instance.rangkingData.RankingDic[mType].list[i]);

            }
            grid.Reposition();
        }

        // An empty rank shows Leaderboard1023. Otherwise Leaderboard1022 receives the rank as its
        // argument.
        if (string.IsNullOrEmpty(myRank))
        {
            MyrankLabel.text = LanguageRead.TextById("Leaderboard1023");
        }
        else
        {
            MyrankLabel.text = LanguageRead.TextById("Leaderboard1022", myRank);
        }

        // The scroll resets after the grid is repositioned, so the view returns to its start
        // position for the new content.
        scroll.ResetPosition();
    }
}
