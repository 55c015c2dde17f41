/*
 * Shop item for the VIP shop. UpdateInfo sets _shopType to VIPShop before the base class fills the
 * item, so the base sees that type.
 */
using Assets.Scripts.Common;
using Assets.Scripts.R2Core;
using LanveTo;
using UnityEngine;
using UnityEngine.UI;

public class VIPTimeShopItem : ShopItem
{
    public VIPTimeShopItem()
    {


    }

    public override void UpdateInfo( INFO_SHOP_ITEM shopItem, short index )
    {
        _shopType = ShopType.VIPShop;
        base.UpdateInfo( shopItem, index );
    }

    public override void OnBtnClick( GameObject obj )
    {
        base.OnBtnClick( obj );
    }
}
