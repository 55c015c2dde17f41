using System.Collections.Generic;
using System.Linq;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// The diamond store: one RechargeProductNode per pay row. A mask blocks taps while an order is
/// open; after the first purchase the first-purchase bonus marks go away.
/// </summary>
public class RechargeWindow : WindowBase
{
    public UIGrid grid;
    public RechargeProductNode nodePrefab;
    public GameObject mask;
    public GameObject doubleMarks;

    private List<RechargeProductNode> nodes = new List<RechargeProductNode>();

    public override void OnAwake()
    {
        base.OnAwake();
        nodePrefab.gameObject.SetActive(false);
        SetMarsk(false);
        UnenableDouble();
        UpdateItems();
    }

    public void UpdateItems()
    {
        // The store's diamond products (payType 1); offers such as the demon deal are products of their own windows.
        List<R2CfgPay> pays = R2ConfigBase<int, R2CfgPay>.dataMap.Values.Where(p => p.payType == 1).OrderBy(p => p.price).ToList();
        for (int i = 0; i < pays.Count; i++)
        {
            if (i >= nodes.Count)
                nodes.Add(NGUITools.AddChild(grid.gameObject, nodePrefab.gameObject).GetComponent<RechargeProductNode>());
            nodes[i].gameObject.SetActive(true);
            nodes[i].InitNode(pays[i], i + 1);
        }
        grid.Reposition();
    }

    public void SetMarsk(bool show)
    {
        mask.SetActive(show);
    }

    /// <summary>Hides the first-purchase bonus marks once the player has paid before.</summary>
    public void UnenableDouble()
    {
        doubleMarks.SetActive(Singleton<GameData>.Instance.playerData.iChargedDiamond == 0);
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "VIPBtn":
                Singleton<UIManager>.Instance.openWindow<VIPWindow>();
                break;
            case "CloseBtn":
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
        }
    }
}
