/*
 * Fills a grid with one reward item per mercenary id in a draw pool's Preview list, clearing the
 * previous fill first; the close button only hides the panel.
 */
using System.Collections.Generic;
using OBRANOR.Config;
using UnityEngine;

/// <summary>The mercenaries a draw pool can give (its Preview list), shown over the search window until closed.</summary>
public class PreviewPanel : MonoBehaviour
{
    public UILabel nameLabel;
    public UIGrid grid;
    public RewardItem itemPrefab;
    public UIButton closeButton;

    private List<GameObject> items = new List<GameObject>();

    void Awake()
    {
        // The prefab stays in the scene as a hidden template for the copies.
        itemPrefab.gameObject.SetActive(false);
        EventDelegate.Add(closeButton.onClick, () => gameObject.SetActive(false));
    }

    public void Show(R2CfgLotteryType lottery)
    {
        gameObject.SetActive(true);
        nameLabel.text = LanguageRead.TextById(lottery.Name);
        foreach (GameObject old in items)
        {
            // Destroy only takes effect at the end of the frame, so the old items are hidden at
            // once first.
            old.SetActive(false);
            Destroy(old);
        }
        items.Clear();
        if (lottery.Preview != null)
        {
            foreach (int mercId in lottery.Preview)
            {
                GameObject go = GameObjectTools.InstantiateToPoint(itemPrefab.gameObject, grid.transform);
                go.SetActive(true);
                items.Add(go);
                go.GetComponent<RewardItem>().UpdateMercenaryInfo(mercId, 1);
            }
        }
        // Lays out the new items; a null Preview leaves the grid empty.
        grid.Reposition();
    }
}
