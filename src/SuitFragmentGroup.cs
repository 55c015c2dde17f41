/*
 * Panel for one job's shards that keeps a pool of SuitFragment cells, starting with the template
 * cell and growing it on demand.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;

public class SuitFragmentGroup : MonoBehaviour
{
    public GameObject Prefab;
    public UIGrid grid;
    public UISprite bg;
    public SpriteSwitch careerss;
    public List<SuitFragment> list = new List<SuitFragment>();

    void Awake()
    {
        list.Add(Prefab.GetComponent<SuitFragment>());
    }

    public void Show(List<R2CfgItem> warriorSuitFList)
    {
        gameObject.SetActive(true);
        // The career icon comes from the first item's job type, so the list must not be empty;
        // FriendSuitFragment calls this only with a non-empty list.
        careerss.ChangeSprite(warriorSuitFList[0].jobType);
        for (int i = 0; i < warriorSuitFList.Count; i++)
        {
            // Cells are reused and created only when the list is longer than the pool. With 3
            // cells and 5 items, two are added, and a later call with 2 items hides cells 2 to 4.
            if (i >= list.Count)
            {
                var go = GameObjectTools.InstantiateToPoint(Prefab, grid.transform).GetComponent<SuitFragment>();
                list.Add(go);
            }
            list[i].gameObject.SetActive(true);
            list[i].Show(warriorSuitFList[i]);
        }

        for (int i = warriorSuitFList.Count; i < list.Count; i++)
        {
            list[i].gameObject.SetActive(false);
        }

        grid.Reposition();
        // The background height is the grid's content height plus 80 units of padding, measured
        // after Reposition has placed the cells.
        bg.height = (int)NGUIMath.CalculateRelativeWidgetBounds(grid.transform).size.y + 80;
    }

    public void OnDestroy()
    {
        Debug.Log("s");
    }
}
