/*
 * A shop slot that reuses the base ShopItem but sets its shop type to Guild before the base update
 * runs.
 */
using Assets.Scripts.Common;
using UnityEngine;
using OBRANOR.Config;

public class GuildShopItem: ShopItem
{
    public override void UpdateInfo(LanveTo.INFO_SHOP_ITEM shopItem, short index)
    {
        _shopType = ShopType.Guild;
        base.UpdateInfo(shopItem, index);
    }

    public override void OnBtnClick(GameObject obj)
    {
        base.OnBtnClick(obj);
    }
}
