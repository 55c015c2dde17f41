/*
 * Fills a UIGrid with consume-item bag cells from the PackConsumeItem prefab, reusing the grid's
 * children and instantiating more up to a padded slot count. Awake keeps a reference to GameData's
 * consume key list, so every rebuild reads its current contents. A rebuild runs on Start, on each
 * UpdatePackConsume event while enabled, and from Tab2Choose. Each rebuild ends by laying out the
 * grid and resetting the scroll view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class AddConsumeItem : MonoBehaviour
{
    public UIGrid tab2Object;
    private Dictionary<int, ConsumeItemBagData> consumeItemBagList;
    private List<int> consumeItemBagKeyList;
    private int m_iSum;
    private bool m_bTab2Sign;
    private void Awake()
    {
        this.consumeItemBagList = Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData;
        this.consumeItemBagKeyList = Singleton<GameData>.Instance.consumeItemBagKeyList;
    }
    void Start()
    {
        this.m_bTab2Sign = false;
        this.TabAddItems();
    }
    void Update()
    {
    }
    private void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackConsume, this.UpdateConsumeItemHandel);
    }
    private void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackConsume, this.UpdateConsumeItemHandel);
    }
    private void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackConsume, this.UpdateConsumeItemHandel);
    }
    private void UpdateConsumeItemHandel(params object[] par)
    {
        this.TabAddPackConsumeItem();
    }
    private void TabAddItems()
    {
        this.TabAddPackConsumeItem();
    }
    public void TabAddPackConsumeItem()
    {
        if (this.tab2Object == null)
        {
            return;
        }
        // m_bTab2Sign is raised only for the span of the LoadResource call and lowered once that
        // call returns, so a rebuild requested from inside the call is skipped.
        if (this.m_bTab2Sign)
        {
            return;
        }
        this.m_bTab2Sign = true;
        Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("UI/PackConsumeItem.prefab", delegate (GameObject thePrefabObject)
        {
            // Unity's overloaded == makes a destroyed component compare equal to null, so a load
            // that completes after this window is gone changes nothing.
            if (this == null || this.gameObject == null || this.consumeItemBagKeyList == null)
            {
                return;
            }
            int itemCount = this.consumeItemBagKeyList.Count;
            // The slot count is one more row of five than the items need, with a floor of 40. For
            // 12 items, 12/5+1 = 3 rows gives 15 slots, which is raised to 40. For 43 items it is
            // 9 rows, 45 slots. For 40 items it is also 45, because integer division always adds a
            // row.
            this.m_iSum = itemCount / 5 + 1;
            this.m_iSum *= 5;
            if (this.m_iSum < 40)
            {
                this.m_iSum = 40;
            }
            // Existing children are reused first and never removed, so a grid that once held more
            // slots keeps them, and every index at or past itemCount shows as an empty slot.
            for (int i = 0; i < this.tab2Object.transform.childCount; i++)
            {
                GameObject cell = this.tab2Object.transform.GetChild(i).gameObject;
                PackConsumeItem component = cell.GetComponent<PackConsumeItem>();
                if (i < itemCount)
                {
                    component.bPackSign = true;
                    component.iPackUId = this.consumeItemBagKeyList[i];
                    component.eGoodsType = PackType.PackType_consumeItem;
                }
                else
                {
                    component.bPackSign = false;
                }
                component.ShowUI();
            }
            for (int j = this.tab2Object.transform.childCount; j < this.m_iSum; j++)
            {
                GameObject newCell = UnityEngine.Object.Instantiate(thePrefabObject);
                newCell.transform.parent = this.tab2Object.transform;
                newCell.transform.localScale = new Vector3(1f, 1f, 1f);
                PackConsumeItem component2 = newCell.GetComponent<PackConsumeItem>();
                if (j < itemCount)
                {
                    component2.bPackSign = true;
                    component2.iPackUId = this.consumeItemBagKeyList[j];
                    component2.eGoodsType = PackType.PackType_consumeItem;
                }
                else
                {
                    component2.bPackSign = false;
                }
                component2.ShowUI();
            }
            this.ScrollViewReposition();
        });
        this.m_bTab2Sign = false;
    }
    public void ScrollViewReposition()
    {
        this.tab2Object.GetComponent<UIGrid>().Reposition();
        UIScrollView component = base.GetComponent<UIScrollView>();
        component.ResetPosition();
    }
    public void Tab2Choose()
    {
        this.TabAddPackConsumeItem();
    }
}
