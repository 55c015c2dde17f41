/*
 * Ranking window for the valley battle that lists up to ten entries from ValleyLogic's RankInfo in
 * pooled ValleyRankItem rows. The row template is registered with the pool on awake and released
 * on destroy. Rows are refreshed on enable and on each UpdateValleyRank event while enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using LanveTo;

public class ValleyRank : WindowBase
{
    public GameObject ValleyRankItem;

    public UIGrid ItemGrids;

    private List<ValleyRankItem> m_grids = new List<ValleyRankItem>();

    public override void OnAwake()
    {
        base.OnAwake();
        Singleton<GameObjectPool>.Instance.RegisterTransform(this.ValleyRankItem.transform, null);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<GameObjectPool>.Instance.RemoveGameObjectByName("ValleyRankItem");
    }

    protected override void DoEnable()
    {
        base.DoEnable();
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateValleyRank, new EventManager.Event.EventDelegate(this.UpdateRankInfo));
        this.UpdateRankInfo(new object[0]);
    }

    public override void DoDisable()
    {
        base.DoDisable();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateValleyRank, new EventManager.Event.EventDelegate(this.UpdateRankInfo));
    }

    private void UpdateRankInfo(params object[] param)
    {
        W2C_VALLEY_RANK info = Singleton<ValleyLogic>.Instance.ValleyData.RankInfo;
        // Rows shown are min(entries, 10), or 0 with no data: 7 entries give 7 and 25 give 10.
        // With null info the loops below never touch info.rank.
        int topValue;
        if (info == null)
        {
            topValue = 0;
        }
        else if (info.rank.Count < 10)
        {
            topValue = info.rank.Count;
        }
        else
        {
            topValue = 10;
        }
        // Rows are only added, never removed; surplus rows from a longer earlier list are hidden
        // below.
        for (int j = this.m_grids.Count; j < topValue; j++)
        {
            GameObject obj = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("ValleyRankItem");
            this.m_grids.Add(obj.GetComponent<ValleyRankItem>());
        }
        for (int k = 0; k < topValue; k++)
        {
            this.m_grids[k].gameObject.SetActive(true);
            this.m_grids[k].SetItem(info.rank[k]);
        }
        for (int l = topValue; l < this.m_grids.Count; l++)
        {
            this.m_grids[l].gameObject.SetActive(false);
        }
        this.ItemGrids.Reposition();
    }
}
