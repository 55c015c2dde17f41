/*
 * Builds a reward-result popup with two layouts, the Type1 and Type2 child panels, and each show
 * method turns one on and the other off. showMeltResultUI fills Type1 with a summary item plus one
 * clone of the Type1 prefab per equipment and per item, while showOpenBagUI fills Type2 with one
 * clone per item. The grid and prefab properties look up their child paths on every access. Each
 * show method ends with Reposition so the grid lays out the clones it just added.
 */
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using LanveTo;
using OBRANOR.Config;
using UnityEngine;
using UnityEngine.UI;

public class GoodsGetWindow : WindowBase {

    /// <summary>
    /// Looked up by path on every get rather than cached, so each use inside the loops below
    /// repeats the search.
    /// </summary>
    public UIGrid rewardGrid1
    {
        get
        {
            return U3DUtils.GetObject(this.transform, "Type1/Contain/Scroll View/Gird").GetComponent<UIGrid>();
        }
    }

    public GameObject rewardItemPrefab1
    {
        get { return U3DUtils.GetObject(this.transform, "Type1/Contain/RewardItemPrefab"); }
    }

    public UIGrid rewardGrid2
    {
        get
        {
            return U3DUtils.GetObject(this.transform, "Type2/Contain/Scroll View/Gird").GetComponent<UIGrid>();
        }
    }

    public GameObject rewardItemPrefab2
    {
        get { return U3DUtils.GetObject(this.transform, "Type2/Contain/RewardItemPrefab"); }
    }

    public void Init()
    {
    }

	// Use this for initialization
	void Start () {
	}
	
	void OnEnable () {
	}

	void OnDisable()
	{
	}

	public override void doDestroy()
	{
		base.doDestroy();
	}

	public override void buttonEventBase(GameObject go)
	{
        base.buttonEventBase(go);
        string str_cmd = go.name;

        switch (str_cmd)
        {

        }
	}

    /// <summary>
    /// 通用物品兑换获得界面
    /// </summary>
    public void showMeltResultUI(int meltVal, List<INFO_EQUIP> updateEquips, List<INFO_ITEM> updateItems)
    {
        GameObject type1Content = transform.FindChild("Type1").gameObject;
        type1Content.SetActive(true);
        GameObject type2Content = transform.FindChild("Type2").gameObject;
        type2Content.SetActive(false);
        // The null check only covers a child without a RewardItem component; a missing
        // Type1/RewardItem child makes GetComponent throw first.
        RewardItem exchangeItem = transform.FindChild("Type1/RewardItem").GetComponent<RewardItem>();
        if (exchangeItem != null)
        {
            exchangeItem.UpdateInfo(4, meltVal, false, false, false);
        }

        // Clones are added to whatever the grid already holds, since nothing here removes earlier
        // children. Equipment entries pass -1 as the count, whereas items below pass their stack.
        for (int i = 0; i < updateEquips.Count; i++)
        {
            int itemID = updateEquips[i].itemId;
            GameObject newObj = Instantiate(rewardItemPrefab1, Vector3.zero, Quaternion.identity) as GameObject;
            // SetParent keeps the world transform, so local position and scale are reset
            // afterwards to put the clone at the grid origin before Reposition arranges them.
            newObj.transform.SetParent(rewardGrid1.transform);
            newObj.SetActive(true);
            newObj.transform.localPosition = Vector3.zero;
            newObj.transform.localScale = Vector3.one;
            RewardItem newItem = newObj.GetComponent<RewardItem>();
            newItem.UpdateInfo(itemID, -1, false, true, false);
        }

        for (int i = 0; i < updateItems.Count; i++)
        {
            int itemID = updateItems[i].itemId;
            GameObject newObj = Instantiate(rewardItemPrefab1, Vector3.zero, Quaternion.identity) as GameObject;
            newObj.transform.SetParent(rewardGrid1.transform);
            newObj.SetActive(true);
            newObj.transform.localPosition = Vector3.zero;
            newObj.transform.localScale = Vector3.one;
            RewardItem newItem = newObj.GetComponent<RewardItem>();
            newItem.UpdateInfo(itemID, updateItems[i].stack, false, true, false);
        }

        rewardGrid1.Reposition();
    }

    /// <summary>
    /// 开启宝箱界面
    /// </summary>
    public void showOpenBagUI(List<INFO_ITEM> updateItems)
    {
        // Same flow as showMeltResultUI, but with Type2 visible, no summary item and only the item
        // list.
        GameObject type1Content = transform.FindChild("Type1").gameObject;
        type1Content.SetActive(false);
        GameObject type2Content = transform.FindChild("Type2").gameObject;
        type2Content.SetActive(true);

        for (int i = 0; i < updateItems.Count; i++)
        {
            int itemID = updateItems[i].itemId;
            GameObject newObj = Instantiate(rewardItemPrefab2, Vector3.zero, Quaternion.identity) as GameObject;
            newObj.transform.SetParent(rewardGrid2.transform);
            newObj.SetActive(true);
            newObj.transform.localPosition = Vector3.zero;
            newObj.transform.localScale = Vector3.one;
            RewardItem newItem = newObj.GetComponent<RewardItem>();
            newItem.UpdateInfo(itemID, updateItems[i].stack, false, true, false);
        }
        rewardGrid2.Reposition();
    }
}
