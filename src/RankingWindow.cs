/*
 * Shows the overview ranking. OnAwake registers for UpdateRanking, OnStart requests the total
 * ranking, and each event of type 8 rebuilds one RankingItem_M row per entry in the type 8 list.
 * Each row's more button calls back into this window, which opens a RankingListPanel for that
 * row's ranking type.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankingWindow : WindowBase
{
    public GameObject prefab;
    public UIGrid grid;

    List<RankingItem_M> RankingItemList = new List<RankingItem_M>();

    public override void OnAwake()
    {
        base.OnAwake();
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateRanking, this.OnReciveRankingList);
    }

	public override void doDestroy()
	{
		base.doDestroy();
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateRanking, this.OnReciveRankingList);
	}

	public override void  OnStart()
	{
        base.OnStart();
        Singleton<RankingLogic>.Instance.ReqRankingList((int)CommEnum.ENUM_RANK.RANK_ID_TOTAL);
	}

    private void OnReciveRankingList(params object[] par)
    {
        int type = (int)par[0];
        if (type == 8)
        {
            UpdateList();
        }
    }

    void UpdateList()
    {
        // Each event removes earlier rows and creates new ones from the current type 8 data.
        for (int j = 0; j < RankingItemList.Count; j++)
        {
            // Destroy only completes at the end of the frame. Detaching first takes the row out of
            // the grid at once, so the Reposition below sees only the new rows.
            RankingItemList[j].transform.parent = null;
            Destroy(RankingItemList[j].gameObject);
        }
        RankingItemList.Clear();
        for (int i = 0; i < Singleton<GameData>.Instance.rangkingData.RankingDic[8].list.Count; i++)
        {
            RankingItem_M item = GameObjectTools.InstantiateToPoint(prefab, grid.transform).GetComponent<RankingItem_M>();
            item.callback = Calllback;
            item.gameObject.SetActive(true);
            item.Show(Singleton<GameData>.Instance.rangkingData.RankingDic[8].list[i]);

            RankingItemList.Add(item);
        }

        grid.Reposition();



    }

    void Calllback(int obj)
    {
        Singleton<UIManager>.Instance.openDialogWindow<RankingListPanel>((c) =>
            {
                c.Show(obj);
            });
    }
}
