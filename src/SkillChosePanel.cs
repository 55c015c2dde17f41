/*
 * Popup for choosing which skills fill the slots of one SkillGridType. Show builds one
 * SkillChoseItem per skillInfoDic entry on first use, then re-shows every row checked or unchecked
 * according to the skills already in that grid. Checkbox changes come back through
 * ChoseSkillCallBack, which updates CheckedItem and UnchekedList, blocks unchecked rows once the
 * opened-slot count is reached, and numbers checked rows in selection order. Confirming passes the
 * checked IDs to SkillLogic, stores them in skillData and triggers UpdateSkillGrid.
 */
using OBRANOR;
using UnityEngine;
using System.Collections.Generic;

public class SkillChosePanel : MonoBehaviour
{
    public UIButton CloseBtn;
    public UIButton EnsureBtn;
    public UILabel DesLable;
    public UILabel CountLable;
    public UIGrid grid;
    public UIScrollView mscroll;
    public GameObject prefab;
    public UILabel TabDesLable;

    private SkillGridType curtype;

    /// <summary>
    /// Row i always shows skillInfoDic[i]. Rows are created only on the first Show, so their count
    /// stays at the size skillInfoDic had at that time.
    /// </summary>
    List<SkillChoseItem> skillList = new List<SkillChoseItem>();
    /// <summary>
    /// The order here is selection order, which becomes both the slot order sent on confirm and the
    /// badge numbers.
    /// </summary>
    List<SkillChoseItem> CheckedItem = new List<SkillChoseItem>();  //记录选中的项
    List<SkillChoseItem> UnchekedList = new List<SkillChoseItem>(); //记录没选中的项，

    void Awake()
    {
        EventDelegate.Add( CloseBtn.onClick, OnClose );
        EventDelegate.Add( EnsureBtn.onClick, OnEnsureChose );
    }

    void OnEnsureChose()
    {
        gameObject.SetActive( false );
        List<short> skillidlist = new List<short>();
        for ( int i = 0; i < CheckedItem.Count; i++ )
        {
            // IDs are narrowed to short for the request and kept in slot order.
            skillidlist.Add( (short)CheckedItem[i].CurskillInfo.skillID );
        }
        Singleton<SkillLogic>.Instance.RequestSkillAdjust( skillidlist, curtype );
        // Local skill data is written right after the request. The event then carries curtype so
        // that the matching slot grid redraws from that data.
        Singleton<GameData>.Instance.skillData.UpdateSkillGrid( curtype, skillidlist );
        Singleton<EventManager>.Instance.TriggerEvent( EventManager.EventType.UpdateSkillGrid, curtype );//刷新界面
    }

    void OnClose()
    {
        gameObject.SetActive( false );
    }

    void CreatItem()
    {
        for ( int i = 0; i < Singleton<GameData>.Instance.skillData.skillInfoDic.Count; i++ )
        {
            GameObject go = GameObjectTools.InstantiateToPoint( prefab, grid.transform );
            go.name = "Item_" + i;
            SkillChoseItem item = go.GetComponent<SkillChoseItem>();
            item.callback = ChoseSkillCallBack;
            item.gameObject.SetActive( true );
            skillList.Add( item );
        }
    }

    void ChoseSkillCallBack( SkillChoseItem item, bool value )
    {
        if ( value )
        {
            CheckedItem.Add( item );
            UnchekedList.Remove( item );
        }
        else
        {
            UnchekedList.Add( item );
            CheckedItem.Remove( item );
        }
        //如果没有选择满了，没选择的可以点击
        if ( CheckedItem.Count < Singleton<GameData>.Instance.skillData.GetOpenedSkillGridCount() )
        {
            foreach ( var uncheckeditem in UnchekedList )
            {
                uncheckeditem.DisableCheckBox( true );
            }
        }
        else
        {
            foreach ( var uncheckeditem in UnchekedList )   //选择满了但是没有选中的不可以选
            {
                uncheckeditem.DisableCheckBox( false );
            }
        }

        //设置选择了的技能显示数量
        for ( int i = 0; i < CheckedItem.Count; i++ )
        {
            CheckedItem[i].DisableCheckBox( true );
            CheckedItem[i].SetIndex( i + 1 );
        }

        //设置提示
        UpdateChoseItemLable();
        Singleton<GuideManager>.Instance.BeginGuide( UIManager.WindowID.SkillWindow );

    }

    void UpdateChoseItemLable()
    {
        CountLable.text = CheckedItem.Count + "/" + Singleton<GameData>.Instance.skillData.GetOpenedSkillGridCount();
    }

    void ChangeTabDes() //类型不一样显示的文字也不一样
    {
        // Enum value 1 reads entry 0 of TabDesIdList.
        int index = (int)curtype - 1;
        TabDesLable.text = LanguageRead.TextById( Singleton<GameData>.Instance.skillData.TabDesIdList[index] );
    }

    public void Show( SkillGridType type )
    {

        // Both lists are emptied and then rebuilt by the Show calls below, because each Check
        // fires onChange and ChoseSkillCallBack re-adds the row. Checked rows are shown first, in
        // grid order, so CheckedItem repeats the grid's slot order.
        CheckedItem.Clear();
        UnchekedList.Clear();
        curtype = type;
        ChangeTabDes();
        mscroll.ResetPosition();
        gameObject.SetActive( true );
        if ( skillList.Count == 0 )
            CreatItem();
        var chosedlsit = Singleton<GameData>.Instance.skillData.GetSkillFromGridList( type );
        List<int> chosedindex = new List<int>();
        for ( int i = 0; i < chosedlsit.Count; i++ )
        {
            for ( int j = 0; j < skillList.Count; j++ )
            {
                // Matching is by skillID; a chosen skill that is absent from skillInfoDic is
                // skipped.
                if ( Singleton<GameData>.Instance.skillData.skillInfoDic[j].skillID == chosedlsit[i].skillID )
                {
                    chosedindex.Add( j );
                    break;
                }
            }
        }
        for ( int i = 0; i < chosedindex.Count; i++ )
        {
            skillList[chosedindex[i]].Show( Singleton<GameData>.Instance.skillData.skillInfoDic[chosedindex[i]], true );
        }
        for ( int i = 0; i < skillList.Count; ++i )
        {
            bool isfind = false;
            for ( int j = 0; j < chosedindex.Count; j++ )
            {
                if ( chosedindex[j] == i )
                {
                    isfind = true;
                    break;
                }
            }
            if ( !isfind )
                skillList[i].Show( Singleton<GameData>.Instance.skillData.skillInfoDic[i], false );
        }
        Singleton<GuideManager>.Instance.BeginGuide( UIManager.WindowID.SkillWindow );
    }

}
