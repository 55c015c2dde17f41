/*
 * Common-shop entry that sets _shopType before base UpdateInfo draws it and passes clicks straight
 * to the base handler.
 */
using Assets.Scripts.Common;
using UnityEngine;

public class CommonShopItem : ShopItem
{
    public override void UpdateInfo(LanveTo.INFO_SHOP_ITEM shopItem,short index)
    {
        _shopType = ShopType.Common;
        base.UpdateInfo(shopItem, index);
    }
	
	public override void OnBtnClick (GameObject obj)
	{
        base.OnBtnClick(obj);
	}

}
