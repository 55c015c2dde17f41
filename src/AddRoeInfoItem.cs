/*
 * Fills the grid with nine copies of the prefab, passes each its index 1 to 9 through ShowUI, then
 * lays the grid out.
 */
using UnityEngine;

public class AddRoeInfoItem : MonoBehaviour
{
    public UIGrid gridObject;
    public GameObject itemPrefab;

    void Awake()
    {

    }

    void Start()
    {
        TabAddItems();
    }

    public void TabAddItems()
    {
        if (gridObject == null)
            return;
        for (int i = 1; i <= 9; i++)
        {
            GameObject go = GameObjectTools.InstantiateToPoint(itemPrefab, gridObject.transform);
            RoeInfoItem t = go.GetComponent<RoeInfoItem>();
            go.SetActive(true);
            t.ShowUI(i);
        }

        // Repositioning once all children exist places them in a single pass.
        gridObject.Reposition();
    }
}
