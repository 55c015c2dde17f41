/*
 * Keeps a grid of MercenaryItem views cloned from a child template. CreateItems fills the pool,
 * and UpdateItems binds mercenary ids to it in order. Slots past the end of the id list are
 * hidden, and a shown slot is marked selected when its id is in selectedIds.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using UnityEngine;

#endregion

using Assets.Scripts.R2Core;

public class MercItemGroup : MonoBehaviour
{

    /// <summary>
    /// Both properties search for the child by name on every access, so each pass of the
    /// CreateItems loop repeats both searches.
    /// </summary>
    private GameObject MercItemPrefab
    {
        get
        {
            return U3DUtils.GetObject(transform, "MercItemPrefab");
        }
    }
    private UIGrid itemGrid
    {
        get
        {
            return U3DUtils.GetObject(transform, "Grid").GetComponent<UIGrid>();
        }
    }

    public List<MercenaryItem> mercItems = new List<MercenaryItem>();

    public void CreateItems(int num)
    {
        // Each call appends num more items and keeps the existing ones.
        for (int i = 0; i < num; i++)
        {
            var go = Instantiate(MercItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.SetParent(itemGrid.transform);
            go.SetActive(true);
            go.transform.localScale = Vector3.one;
            MercenaryItem mitem = go.GetComponent<MercenaryItem>();
            mercItems.Add(mitem);
        }
        itemGrid.Reposition();
    }

    public void UpdateItems(List<short> mercIds,List<short> selectedIds)
    {
        for (int i = 0; i < mercItems.Count; i++)
        {
            if( i < mercIds.Count)
            {
                var id = mercIds[i];
                MercenaryInfo info = MercenaryData.FindMercenaryInfo(id);
                // An id with no info skips its slot without changing its active state or content,
                // so the slot keeps what it showed before.
                if (info == null)
                {
                    continue;
                }
                mercItems[i].gameObject.SetActive(true);
                mercItems[i].Show(info, false);
                if(selectedIds.Contains(id))
                {
                    mercItems[i].SetSelectStatus(true);
                }
                else
                {
                    mercItems[i].SetSelectStatus(false);
                }
            }
            else
            {
                mercItems[i].gameObject.SetActive(false);
            }
        }
    }

}
