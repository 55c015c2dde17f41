/*
 * Builds four skill-slot grids (Boss, PVP_Att, PVP_Def and TameFight), each holding four SkillItem
 * instances cloned from one prefab, and keeps them showing the matching slot lists in GameData's
 * skillData. Awake creates and fills all sixteen items once. After that, an UpdateSkillGrid event
 * carrying a grid type, or a SkillUpgradeSuccess event, redraws the four items of one grid. Both
 * handlers are registered in OnEnable and removed in OnDisable and again in OnDestroy, so redraws
 * happen only while the object is active.
 */
using Assets.Scripts.R2Core;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Add skill item.
/// </summary>
public class AddSkillItem : MonoBehaviour
{
    public UIGrid tab1Object;
    public UIGrid tab2Object;
    public UIGrid tab3Object;
    public UIGrid tab4Object;
    public GameObject prefab;

    /// <summary>
    /// Each list is index-aligned with the same-named list in skillData, so entry i draws slot i.
    /// TabAddItems adds exactly four entries per list and nothing removes them, so the refresh
    /// methods index 0 to 3 directly.
    /// </summary>
    private List<SkillItem> BossSkillGridList = new List<SkillItem>();
    private List<SkillItem> PVPAttSkillGridList = new List<SkillItem>();
    private List<SkillItem> PVPDefSkillGridList = new List<SkillItem>();
    private List<SkillItem> TameFigSkillGridList = new List<SkillItem>();


    void Awake()
    {
        TabAddItems();
    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent( EventManager.EventType.UpdateSkillGrid, UpdateSkillGridHandel );
        Singleton<EventManager>.Instance.RegisterEvent( EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuc );
    }
    void Start()
    {
        Singleton<GuideManager>.Instance.BeginGuide( UIManager.WindowID.SkillWindow );
    }

    void OnSkillUpgradeSuc( params object[] par )
    {
        // The event's own arguments are ignored and the grid type currently selected in
        // SkillWindow is passed on instead, so the tab on screen is redrawn after an upgrade.
        UpdateSkillGridHandel( Singleton<UIManager>.Instance.getWindow<SkillWindow>().currGridType );
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent( EventManager.EventType.UpdateSkillGrid, UpdateSkillGridHandel );
        Singleton<EventManager>.Instance.UnRegisterEvent( EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuc );

    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent( EventManager.EventType.UpdateSkillGrid, UpdateSkillGridHandel );
        Singleton<EventManager>.Instance.UnRegisterEvent( EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuc );
    }

    //根据类型刷新相应的技能格子
    void UpdateSkillGridHandel( params object[] par)
    {
        // par[0] is unboxed as byte before the enum cast, so the boxed value must be a byte or an
        // enum whose underlying type is byte; a boxed int would throw InvalidCastException here. A
        // type with no case below redraws nothing.
        SkillGridType type = (SkillGridType)(byte)par[0];
        switch (type)
        {
            case SkillGridType.Boss:
                UpdateAllBoss();
                break;
            case SkillGridType.PVP_Att:
                UpdateAllPVPAtt();
                break;
            case SkillGridType.PVP_Def:
                UpdateAllPVPDef();
                break;
            case SkillGridType.TameFight:
                UpdateAllTameFig();
                break;
        }
    }


    void TabAddItems()
    {

        // Each item is filled right after it joins its list, so its list index equals cnt.
        // skillData's four slot lists must already hold at least four entries when Awake runs, or
        // the indexing throws.
        for ( int cnt = 0; cnt < 4; cnt++ )
        {
            GameObject item = GameObjectTools.InstantiateToPoint(prefab, tab1Object.transform);
            item.name = "Item_" + cnt;
            BossSkillGridList.Add( item.GetComponent<SkillItem>() );
            UpdateBoss( cnt );

            GameObject item2 = GameObjectTools.InstantiateToPoint( prefab, tab2Object.transform );
            item2.name = "Item_" + cnt;
            PVPAttSkillGridList.Add( item2.GetComponent<SkillItem>() );
            UpdatePVPAtt( cnt );


            GameObject item3 = GameObjectTools.InstantiateToPoint( prefab, tab3Object.transform );
            item3.name = "Item_" + cnt;
            PVPDefSkillGridList.Add( item3.GetComponent<SkillItem>() );
            UpdatePVPDef( cnt );


            GameObject item4 = GameObjectTools.InstantiateToPoint( prefab, tab4Object.transform );
            item4.name = "Item_" + cnt;
            TameFigSkillGridList.Add( item4.GetComponent<SkillItem>() );
            UpdateTameFig( cnt );
        }


        // Layout runs once per grid after all children exist, not after each instantiation.
        tab1Object.Reposition();
        tab2Object.Reposition();
        tab3Object.Reposition();
        tab4Object.Reposition();
    }

    //更新四个
    private void UpdateAllBoss()
    {
        for (int i = 0; i < 4; i++)
        {
            UpdateBoss(i);
        }
    }

    //更新单个
    private void UpdateBoss(int i)
    {
        // The grid type tells the item which tab it belongs to, and the data comes from the same
        // index of skillData's Boss list.
        BossSkillGridList[i].UpdateUI(SkillGridType.Boss, Singleton<GameData>.Instance.skillData.BossSkillGridList[i]);
    }

    private void UpdateAllPVPAtt()
    {
        for (int i = 0; i < 4; i++)
        {
            UpdatePVPAtt(i);
        }
    }

    //更新单个
    private void UpdatePVPAtt(int i)
    {
        PVPAttSkillGridList[i].UpdateUI(SkillGridType.PVP_Att, Singleton<GameData>.Instance.skillData.PVPAttSkillGridList[i]);
    }

    private void UpdateAllPVPDef()
    {
        for (int i = 0; i < 4; i++)
        {
            UpdatePVPDef(i);
        }
    }

    //更新单个
    private void UpdatePVPDef(int i)
    {
        PVPDefSkillGridList[i].UpdateUI(SkillGridType.PVP_Def, Singleton<GameData>.Instance.skillData.PVPDefSkillGridList[i]);
    }

    private void UpdateAllTameFig()
    {
        for (int i = 0; i < 4; i++)
        {
            UpdateTameFig(i);
        }
    }

    //更新单个
    private void UpdateTameFig(int i)
    {
        TameFigSkillGridList[i].UpdateUI(SkillGridType.TameFight, Singleton<GameData>.Instance.skillData.TameFightSkillGridList[i]);
    }
}
