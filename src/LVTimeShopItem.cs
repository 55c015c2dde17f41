/*
 * A shop slot that reuses the base ShopItem but sets its shop type to LVShop before the base
 * update runs.
 */
using Assets.Scripts.Common;
using UnityEngine;
using OBRANOR.Config;

public class LVTimeShopItem : ShopItem 
{
    public override void UpdateInfo(LanveTo.INFO_SHOP_ITEM shopItem, short index)
    {
        _shopType = ShopType.LVShop;
        base.UpdateInfo(shopItem, index);
    }

    public override void OnBtnClick(GameObject obj)
    {
        base.OnBtnClick(obj);
    }
}
