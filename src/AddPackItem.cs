/*
 * Fills a UIGrid with equipment bag cells from the PackEquipItem prefab, sized to the bag capacity
 * held in GameData. Awake keeps a reference to GameData's equipment key list, so every rebuild
 * reads its current contents. A rebuild runs on Start and on each UpdatePackEquip event while
 * enabled. While enabled, the component also relays the panel's clip movement as an UpdateClipMove
 * event carrying the panel, so other listeners can follow scrolling.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class AddPackItem : MonoBehaviour
{
    public UIGrid tab1Object;
    private Dictionary<int, EquipBagData> equipBagList;
    private List<int> equipBagKeyList;
    private int m_iSum;
    private bool m_bTab1Sign;
    private void Awake()
    {
        this.equipBagList = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData;
        this.equipBagKeyList = Singleton<GameData>.Instance.equipBagKeyList;
    }
    void Start()
    {
        this.m_bTab1Sign = false;
        this.TabAddItems();
    }
    void Update()
    {
    }
    private void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackEquip, this.UpdateEquipItemHandel);
        UIPanel component = base.GetComponent<UIPanel>();
        // Subscribed here and removed in both OnDisable and OnDestroy. Removing with a fresh
        // delegate works because C# delegates compare equal when their target and method match.
        component.onClipMove += new UIPanel.OnClippingMoved(this.panelClipMove);
    }
    private void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, this.UpdateEquipItemHandel);
        UIPanel component = base.GetComponent<UIPanel>();
        component.onClipMove -= new UIPanel.OnClippingMoved(this.panelClipMove);
    }
    private void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, this.UpdateEquipItemHandel);
        UIPanel component = base.GetComponent<UIPanel>();
        component.onClipMove -= new UIPanel.OnClippingMoved(this.panelClipMove);
    }
    private void UpdateEquipItemHandel(params object[] par)
    {
        this.TabAddEquipItem();
    }
    private void TabAddItems()
    {
        this.TabAddEquipItem();
    }
    public void TabAddEquipItem()
    {
        if (this.m_bTab1Sign)
        {
            return;
        }
        this.m_bTab1Sign = true;
        Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("UI/PackEquipItem.prefab", delegate (GameObject thePrefabObject)
        {
            // A destroyed component compares equal to null under Unity's ==, so a late load result
            // is ignored.
            if (this == null || this.gameObject == null || this.equipBagKeyList == null)
            {
                return;
            }
            int itemCount = this.equipBagKeyList.Count;
            // The slot count is the bag capacity, not derived from itemCount: with capacity 60 and
            // 25 items, slots 25 to 59 show as empty.
            this.m_iSum = Singleton<GameData>.Instance.capcity;
            // Existing children are reused and never removed, so if capacity drops, surplus
            // children remain and show as empty.
            for (int i = 0; i < this.tab1Object.transform.childCount; i++)
            {
                GameObject cell = this.tab1Object.transform.GetChild(i).gameObject;
                PackEquipItem component = cell.GetComponent<PackEquipItem>();
                if (i < itemCount)
                {
                    component.bPackSign = true;
                    component.iPackUId = this.equipBagKeyList[i];
                    component.eGoodsType = PackType.PackType_equip;
                }
                else
                {
                    component.bPackSign = false;
                }
                component.ShowUI();
            }
            // Creates only the slots still missing up to capacity, and none when childCount
            // already meets it.
            for (int j = this.tab1Object.transform.childCount; j < this.m_iSum; j++)
            {
                GameObject newCell = UnityEngine.Object.Instantiate(thePrefabObject);
                newCell.transform.parent = this.tab1Object.transform;
                newCell.transform.localScale = new Vector3(1f, 1f, 1f);
                PackEquipItem component2 = newCell.GetComponent<PackEquipItem>();
                if (j < itemCount)
                {
                    component2.bPackSign = true;
                    component2.iPackUId = this.equipBagKeyList[j];
                    component2.eGoodsType = PackType.PackType_equip;
                }
                else
                {
                    component2.bPackSign = false;
                }
                component2.ShowUI();
            }
            this.ScrollViewReposition();
        });
        this.m_bTab1Sign = false;
    }
    public void ScrollViewReposition()
    {
        this.tab1Object.GetComponent<UIGrid>().Reposition();
        UIScrollView component = base.GetComponent<UIScrollView>();
        component.ResetPosition();
    }
    /// <summary>
    /// Unlike a rebuild, this only re-lays out the grid and resets the scroll view.
    /// </summary>
    public void Tab1Choose()
    {
        this.ScrollViewReposition();
    }
    private void panelClipMove(UIPanel panel)
    {
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateClipMove, new object[]
        {
            panel
        });
    }
}
