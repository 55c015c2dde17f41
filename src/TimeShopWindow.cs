/*
 * Shop window for the level shop and the VIP shop, driven by the _type set in Init. Update runs
 * every frame and rewrites the Tips label from the shop's cooldown in shopData, so the text
 * follows that value as it changes. UpdateTips shows the DataTips label with either the luck value
 * or a max-level text. The BuyAll button sends a buy-all request only while the current shop's
 * cooldown is positive and otherwise shows a tip. Any other shop type falls through every switch
 * and changes nothing.
 */
using Assets.Scripts.Common;
using Assets.Scripts.R2Core;
using LanveTo;
using OBRANOR;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class TimeShopWindow : ShopWindow
{
    public TimeShopWindow()
    {


    }


    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void Init( ShopType type )
    {
        base.Init( type );
    }

    public void Update()
    {
        switch ( _type )
        {
            case ShopType.LVShop:
                //显示冷却
                int et = Singleton<GameData>.Instance.shopData.lvcdTime;
                // A positive cooldown is formatted with Utils.SecondToTime; zero or a negative
                // value shows the fixed text 00:00.
                if ( et > 0 )
                {
                    _Root.ChangeLabelTex( "Tips", LanguageRead.TextById( "shops1002", Utils.SecondToTime( et ) ) );

                }
                else
                {
                    _Root.ChangeLabelTex( "Tips", LanguageRead.TextById( "shops1002", "00:00" ) );
                }

                break;
            case ShopType.VIPShop:
                //显示冷却
                int vet = Singleton<GameData>.Instance.shopData.vipcdTime;
                if ( vet > 0 )
                {
                    _Root.ChangeLabelTex( "Tips", LanguageRead.TextById( "shops1003", Utils.SecondToTime( vet ) ) );
                }
                else if ( Singleton<GameData>.Instance.shopData.vipMaxLV )
                {
                    _Root.ChangeLabelTex( "DataTips", LanguageRead.TextById( "shops1008" ) );
                }
                break;
        }
    }

    public void UpdateTips()
    {
        // DataTips is made visible first. tginfo supplies the luck value shown when the shop is
        // not at max level.
        U3DUtils.SetActive( _Root, "DataTips", true );
        ShopTypeInfo tginfo = Singleton<GameData>.Instance.shopData.GetShopInfoByType( _type );
        switch ( _type )
        {
            case ShopType.LVShop:
                if ( Singleton<GameData>.Instance.shopData.lvMaxLV )
                {
                    _Root.ChangeLabelTex( "DataTips", LanguageRead.TextById( "shops1008" ) );
                }
                else
                {
                    _Root.ChangeLabelTex( "DataTips", LanguageRead.TextById( "shops1006", tginfo.luck ) );
                }
                break;
            case ShopType.VIPShop:
                if ( Singleton<GameData>.Instance.shopData.vipMaxLV )
                {
                    _Root.ChangeLabelTex( "DataTips", LanguageRead.TextById( "shops1008" ) );
                }
                else
                {
                    _Root.ChangeLabelTex( "DataTips", LanguageRead.TextById( "shops1007", tginfo.luck ) );
                }
                break;
        }
    }

    private void OnEnable()
    {

    }

    private void OnDisable()
    {

    }

    public override void doDestroy()
    {
        base.doDestroy();
    }

    public override void buttonEventBase( GameObject go )
    {
        base.buttonEventBase( go );
        if ( go != null )
        {

            string goName = go.name;
            switch ( goName )
            {
                case "BuyAll":
                    // ir stays 0 for any other shop type, which leads to the tip branch.
                    int ir = 0;
                    switch ( _type )
                    {
                        case ShopType.LVShop:
                            ir = Singleton<GameData>.Instance.shopData.lvcdTime;
                            break;
                        case ShopType.VIPShop:
                            ir = Singleton<GameData>.Instance.shopData.vipcdTime;
                            break;
                    }
                    //发送消息
                    if ( ir > 0 )
                    {
                        Singleton<ShopLogic>.Instance.SendBuyAll( _type );
                    }
                    else
                    {
                        TipsManager.Instance.ShowTips( LanguageRead.TextById( "shops1008" ) );
                    }
                    break;
            }
        }
    }
}
