/*
 * Window for the Common shop. Awake asks ShopLogic to initialise that shop, finds the item grid at
 * ScrollView/Grid and hooks the two goods icons to item-tip popups. The top bar (gold, diamonds,
 * level and VIP) refreshes on enable and on each UpdatePlayerBaseData event. The public
 * UpdateItems writes the luck text and syncs a growing pool of item objects with the shop's item
 * list. The buttons confirm and send a refresh, open the gold purchase window, or return to the
 * main town.
 */
using Assets.Scripts.Common;
using Assets.Scripts.R2Core;
using LanveTo;
using System.Collections.Generic;
using UnityEngine;

public class WorldShopWindow : WindowBase
{
    Transform _Root;


    UIGrid _Grid;



    public GameObject ItemNode = null;
    public UnityEngine.GameObject Goods1GO;
    public UnityEngine.GameObject Goods2GO;
    /// <summary>
    /// Item object pool in which object k shows list entry k + 1. The pool only grows: surplus
    /// objects are hidden and never destroyed.
    /// </summary>
    List<GameObject> _itemObjs = new List<GameObject>();

    string _ArenaItemPath = "Prefabs/Arena/ArenaShopItem.prefab";

    void Awake()
    {
        Singleton<ShopLogic>.Instance.SendInitShop( ShopType.Common );
        _Root = this.transform;
        // _Grid stays null when this path is missing.
        if ( _Root.Find( "ScrollView/Grid" ) != null )
        {
            GameObject o = _Root.Find( "ScrollView/Grid" ).gameObject;
            if ( o != null )
            {
                _Grid = o.GetComponent<UIGrid>();
            }
        }
        if ( Goods1GO != null )
        {
            UIEventListener.Get( Goods1GO ).onClick = Goods1GOClick;
        }
        if ( Goods2GO != null )
        {
            UIEventListener.Get( Goods2GO ).onClick = Goods2GOClick;

        }
    }

    void OnEnable()
    {
        // The handler is added each time the window is enabled and removed only in doDestroy. The
        // immediate call fills the bar without waiting for an event.
        Singleton<EventManager>.Instance.RegisterEvent( EventManager.EventType.UpdatePlayerBaseData, UpdateTopInfo );
        UpdateTopInfo();

    }

    void OnDisable()
    {

    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent( EventManager.EventType.UpdatePlayerBaseData, UpdateTopInfo );

    }

    #region ButtonEvent

    public override void buttonEventBase( GameObject go )
    {
        base.buttonEventBase( go );
        switch ( go.name )
        {
            case "RefreshBtn":

                // The cost is read before the dialog opens and shown as "x" plus the amount next
                // to the gold_2 icon. The refresh request is sent only if the player confirms.
                int cost = Singleton<GameData>.Instance.shopData.GetRefreshCost( ShopType.Common );
                string txt = LanguageRead.TextById( "shop1010" );//刷新确认
                string t = LanguageRead.TextById( "shop1009" );
                Singleton<MsgBoxMgr>.Instance.ShowIconBox( txt, t, ( bool ok ) =>
                {
                    if ( ok )
                    {
                        Singleton<ShopLogic>.Instance.SendRefreshShop( ShopType.Common );
                    }
                }, "gold_2", "x" + cost );
                break;
            case "BuyBtn":
                Singleton<UIManager>.Instance.openDialogWindow<BuyGoldWindow>();
                break;
            case "BackBtn":
                // The town window is opened before this window is removed.
                Singleton<UIManager>.Instance.openDialogWindow<MainTownWindow>();
                Singleton<UIManager>.Instance.removeWindow( this );
                break;
        }
    }
    #endregion

    void UpdateTopInfo( params object[] par )
    {
        _Root.ChangeLabelTex( "TopLabels/LuckTips", LanguageRead.TextById( "shop1001" ) );
        _Root.ChangeLabelTex( "TopLabels/LuckTips1", LanguageRead.TextById( "shop1002" ) );
        _Root.ChangeLabelTex( "CoinValue", Utils.NumConvert( Singleton<GameData>.Instance.playerData.iGold ) );
        _Root.ChangeLabelTex( "GemValue", Utils.NumConvert( Singleton<GameData>.Instance.playerData.iDiamond ) );
        _Root.ChangeLabelTex( "LVValue", Singleton<GameData>.Instance.playerData.iLv.ToString() );
        int vip = Singleton<GameData>.Instance.playerData.iVipLv;
        // At VIP level 0, both the VIP label and its value are hidden.
        if ( vip > 0 )
        {
            _Root.SetActive( "TopLabels/VIP", true );
            _Root.ChangeLabelTex( "VipValue", vip.ToString() );
        }
        else
        {
            _Root.SetActive( "TopLabels/VIP", false );
            _Root.SetActive( "VipValue", false );
        }
    }


    /// <summary>
    /// Counts pooled objects that are active in the hierarchy, which also requires their parents to
    /// be active; for example, 3 active out of 5 returns 3.
    /// </summary>
    int GetCurActivItems()
    {
        int i = 0;
        for ( int cnt = 0; cnt < _itemObjs.Count; cnt++ )
        {
            GameObject go = _itemObjs[cnt];
            if ( go.activeInHierarchy == true )
            {
                i++;
            }
        }
        return i;
    }

    void CreateItems()
    {
        if ( ItemNode == null )
        {
            UnityEngine.Debug.Log( "----------------------   ItemNode is null   ------------------------" );
            return;
        }
        List<INFO_SHOP_ITEM> l = Singleton<GameData>.Instance.shopData.GetItemsByType( ShopType.Common );
        int vIndex = 0;
        // Entry 0 of the list is never displayed, so vIndex is the number of items to show: 5
        // entries give 4, and 0 or 1 entries give 0.
        if ( l.Count > 1 )
        {
            vIndex = l.Count - 1;
        }
        int cIndex = GetCurActivItems();
        // When more objects are active than needed, every pooled object from the last one down to
        // index vIndex is hidden; a pool of 6 with vIndex 4 hides indices 5 and 4.
        if ( cIndex > vIndex )
        {
            if ( _itemObjs.Count - 1 >= 0 )
            {
                for ( int i = _itemObjs.Count - 1; i >= vIndex; i-- )
                {
                    GameObject o = _itemObjs[i];
                    if ( o != null )
                    {
                        o.SetActive( false );
                    }
                }
            }
        }

        // Entry cnt uses pool object cnt - 1, and a new object is made when cnt exceeds the pool
        // size. With 3 pooled objects and 6 entries, cnt 1 to 3 reuse objects 0 to 2, while cnt 4
        // and 5 create new ones.
        for ( short cnt = 1; cnt < l.Count; cnt++ )
        {
            INFO_SHOP_ITEM s = l[cnt];
            if ( cnt > _itemObjs.Count )
            {
                GameObject go = GameObject.Instantiate( ItemNode ) as GameObject;
                go.transform.parent = _Grid.transform;
                go.transform.localScale = Vector3.one;
                go.name = cnt.ToString();
                ShopItem item = null;
                // New objects get CommonShopItem added at runtime; reused objects find it with
                // GetComponent.
                item = go.AddComponent<CommonShopItem>();
                item.UpdateInfo( s, cnt );
                go.SetActive( true );
                _itemObjs.Add( go );
            }
            else
            {
                GameObject go = _itemObjs[cnt - 1];
                if ( go != null )
                {
                    ShopItem item = null;
                    go.SetActive( true );
                    item = go.GetComponent<CommonShopItem>();
                    item.UpdateInfo( s, cnt );
                }
            }
        }
        _Grid.Reposition();
    }

    public void UpdateItems()
    {
        ShopTypeInfo stinfo = Singleton<GameData>.Instance.shopData.GetShopInfoByType( ShopType.Common );
        _Root.ChangeLabelTex( "LuckValue", LanguageRead.TextById( "shop1001", stinfo.luck.ToString() + "%" ) );
        CreateItems();
    }
    void Goods1GOClick( GameObject go )
    {
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>( ( c ) =>
        {

            // Shows goods id 1, anchored at the current mouse position.
            c.ShowUI( ItemType.ItemType_goods, 1, UnityEngine.Input.mousePosition );
        } );
    }
    void Goods2GOClick( GameObject go )
    {
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>( ( c ) =>
        {

            c.ShowUI( ItemType.ItemType_goods, 2, UnityEngine.Input.mousePosition );
        } );
    }
}
