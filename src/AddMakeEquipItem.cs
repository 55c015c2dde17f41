/*
 * Shows one MakeEquipItem cell per ID of a given list inside a UIGrid. It reuses existing
 * children, hides surplus ones and instantiates new cells from the MakeEquipItem prefab when the
 * list is longer than the grid.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class AddMakeEquipItem : MonoBehaviour
{
    public UIGrid tabObject;
    private bool m_bTabSign;
    private void Awake()
    {
        // Places the grid at half the panel's view width on x, e.g. a view 600 wide puts it at x =
        // 300.
        UIPanel component = base.GetComponent<UIPanel>();
        float x = component.GetViewSize().x;
        this.tabObject.transform.localPosition = new Vector3(x / 2f, 0f, 0f);
    }
    void Start()
    {
        this.m_bTabSign = false;
    }
    void Update()
    {
    }
    public void TabAddMakeEquipItem(List<short> itemIDList)
    {
        // The flag is set only while LoadResource is being called, so a call made from inside that
        // call returns without rebuilding.
        if (this.m_bTabSign)
        {
            return;
        }
        this.m_bTabSign = true;
        Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("Prefabs/MakeEquipItem.prefab", delegate (GameObject thePrefabObject)
        {
            for (int i = 0; i < this.tabObject.transform.childCount; i++)
            {
                GameObject cell = this.tabObject.transform.GetChild(i).gameObject;
                if (i < itemIDList.Count)
                {
                    cell.SetActive(true);
                    MakeEquipItem component = cell.GetComponent<MakeEquipItem>();
                    component.ShowUI(itemIDList[i]);
                }
                else
                {
                    // Extra cells are hidden; reused ones are activated again when the list grows.
                    cell.SetActive(false);
                }
            }
            // New cells are made only for IDs past the current child count: with 3 children and 5
            // IDs, indices 3 and 4 are instantiated.
            for (int j = this.tabObject.transform.childCount; j < itemIDList.Count; j++)
            {
                GameObject newCell = UnityEngine.Object.Instantiate(thePrefabObject);
                newCell.transform.parent = this.tabObject.transform;
                newCell.transform.localScale = new Vector3(1f, 1f, 1f);
                MakeEquipItem component2 = newCell.GetComponent<MakeEquipItem>();
                component2.ShowUI(itemIDList[j]);
            }
            this.tabObject.GetComponent<UIGrid>().Reposition();
        });
        this.m_bTabSign = false;
    }
    public void ScrollViewReposition()
    {
        this.tabObject.GetComponent<UIGrid>().Reposition();
    }
}
