/*
 * Builds the list of equipment that can be chosen for smelting and shows one EquipChooseItem per
 * choice in a UIGrid. Awake keeps only bag entries whose iLocked and iRoleId are both 0 and
 * records each kept key's bSmeltSign in GameData's smeltChooseDictionary. It then snapshots
 * equipSmeltKeyList into equipSmeltKeyListCopy and starts the grid build. TabUpdateItems only
 * refreshes each cell's toggle and does not rebuild.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class AddSmeltChooseItem : MonoBehaviour
{
    public UIGrid tabObject;
    private List<int> smeltChooseKeyList = new List<int>();
    private void Awake()
    {
       List<int> list = Singleton<GameData>.Instance.equipBagKeyList;
        this.smeltChooseKeyList.Clear();
        // Cleared before filling because Dictionary.Add throws on a key already present. A key
        // repeated within the bag list would still throw here.
        Singleton<GameData>.Instance.smeltChooseDictionary.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            // Indexing the dictionary throws KeyNotFoundException if a listed key has no bag
            // entry.
            EquipBagData equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[list[i]];
            if (equipBagData.iLocked == 0 && equipBagData.iRoleId == 0)
            {
                this.smeltChooseKeyList.Add(list[i]);
                Singleton<GameData>.Instance.smeltChooseDictionary.Add(list[i], equipBagData.bSmeltSign);
            }
        }
        Singleton<GameData>.Instance.equipSmeltKeyListCopy.Clear();
        for (int j = 0; j < Singleton<GameData>.Instance.equipSmeltKeyList.Count; j++)
        {
            Singleton<GameData>.Instance.equipSmeltKeyListCopy.Add(Singleton<GameData>.Instance.equipSmeltKeyList[j]);
        }
        this.TabAddItems();
    }
    void Start()
    {
    }
    void Update()
    {
    }
    private void TabAddItems()
    {
        Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("Prefabs/EquipChooseItem.prefab", delegate (GameObject thePrefabObject)
        {
            int count = this.smeltChooseKeyList.Count;
            for (int i = 0; i < this.tabObject.transform.childCount; i++)
            {
                GameObject cell = this.tabObject.transform.GetChild(i).gameObject;
                // Object.Destroy is deferred to the end of the frame, so childCount stays fixed
                // while this loop runs and each old child is visited.
                UnityEngine.Object.Destroy(cell);
            }
            // Walks the keys backwards, so the last key's cell is created first.
            for (int j = count - 1; j >= 0; j--)
            {
                GameObject newCell = UnityEngine.Object.Instantiate(thePrefabObject);
                newCell.transform.parent = this.tabObject.transform;
                newCell.transform.localScale = new Vector3(1f, 1f, 1f);
                EquipChooseItem component = newCell.GetComponent<EquipChooseItem>();
                component.iEquipId = this.smeltChooseKeyList[j];
                component.type = EquipChooseItemType.EquipChooseItemType_smeltChoose;
            }
            UIScrollView component2 = base.GetComponent<UIScrollView>();
            component2.ResetPosition();
            this.tabObject.GetComponent<UIGrid>().Reposition();
        });
    }
    public void TabUpdateItems()
    {
        for (int i = 0; i < this.tabObject.transform.childCount; i++)
        {
            GameObject cell = this.tabObject.transform.GetChild(i).gameObject;
            EquipChooseItem component = cell.GetComponent<EquipChooseItem>();
            component.ChooseToggleUpdate();
        }
    }
}
