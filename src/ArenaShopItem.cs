/*
 * Honor shop row: it sets the shop type before the base update, then swaps the coin icon to the
 * gold_3 sprite, and clicks go straight to ShopItem.
 */
using UnityEngine;
using OBRANOR;

public class ArenaShopItem : ShopItem
{
    public override void UpdateInfo(LanveTo.INFO_SHOP_ITEM shopItem, short index)
    {
        _shopType = Assets.Scripts.Common.ShopType.Honor;
        base.UpdateInfo(shopItem, index);

        Assets.Scripts.R2Core.U3DUtils.ChangeSprite(_Root, "CoinTypeIcon", "gold_3");
    }

    /// <summary>
    /// 购买
    /// </summary>
    public override void OnBtnClick(GameObject obj)
    {
        base.OnBtnClick(obj);
    }
}
