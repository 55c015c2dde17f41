/*
 * Builds a language picker once on Awake and shows or hides it by toggling its GameObject. It
 * takes every key of the R2cfgLantype config, sorts the keys with string.Compare, and clones one
 * LanItem per key under the grid.
 */
using OBRANOR.Config;
using System.Collections.Generic;
using UnityEngine;

public class LanChosePanel : MonoBehaviour 
{
    public LanItem itemPrefab;
    public UIGrid grid;
    public UIButton closeBtn;

	void Awake () {
        InitItem();
        EventDelegate.Add(closeBtn.onClick, OnBtnClick);
	}

    public void Show()
    {
        gameObject.SetActive(true);
    }

    void OnBtnClick()
    {
        close();
    }

    public void close()
    {
        gameObject.SetActive(false);
    }

    void InitItem()
    {
        List<string> list = new List<string>();
       foreach(string key in R2ConfigBase<string, R2cfgLantype>.dataMap.Keys)
       {
           list.Add(key);
       }
       // Sorting gives the list a fixed order whatever order the dictionary enumerates its keys
       // in; for example, "French" and "English" come out as "English", "French".
       list.Sort((x, y) =>
       {
           return string.Compare(x, y);
       });

       for (int i = 0; i < list.Count; i++)
       {
           GameObject go = GameObjectTools.InstantiateToPoint(itemPrefab.gameObject, grid.transform);
           go.SetActive(true);
           LanItem item = go.GetComponent<LanItem>();
           item.Show(list[i]);
       }

       // Reposition runs once, after every clone has been parented to the grid, so the whole list
       // is laid out together.
       grid.Reposition();
    }
}
