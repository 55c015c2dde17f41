/*
 * Collects the next star's materials as "itemId,count" strings and shows each one in a pooled
 * MaterialItem. The prefab itself serves as the first cell, and cells beyond the entry count are
 * hidden.
 */
using System.Collections.Generic;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// The materials the next star of a mercenary costs (its medals, then the "itemId,count" entries
/// of its upgrade row), one MaterialItem each.
/// </summary>
public class MaterialList : MonoBehaviour
{
    public UIGrid grid;
    public MaterialItem itemPrefab;

    private List<MaterialItem> items = new List<MaterialItem>();

    public void Show(int mercId, int curStar)
    {
        if (items.Count == 0)
            items.Add(itemPrefab);
        // Upgrade rows are keyed by mercenary id times 100 plus the target star, so mercenary 12
        // at star 3 looks up 1204. With no row, res stays empty and every cell is hidden.
        R2CfgMercenaryUpgrade cfg = R2ConfigBase<int, R2CfgMercenaryUpgrade>.dataMap.Get(mercId * 100 + curStar + 1);
        List<string> res = new List<string>();
        if (cfg != null && cfg.medal > 0)
            res.Add(Singleton<GameData>.Instance.medalID + "," + cfg.medal);
        if (cfg != null && cfg.otherRes != null)
            res.AddRange(cfg.otherRes);
        for (int i = 0; i < res.Count; i++)
        {
            if (i >= items.Count)
                items.Add(NGUITools.AddChild(grid.gameObject, itemPrefab.gameObject).GetComponent<MaterialItem>());
            string[] s = res[i].Split(',');
            items[i].Show(int.Parse(s[0]), int.Parse(s[1]));
        }
        for (int i = res.Count; i < items.Count; i++)
            items[i].gameObject.SetActive(false);
        grid.Reposition();
    }
}
