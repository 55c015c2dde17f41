/*
 * Stone shop row that adds to ShopItem's display a mercenary's star count, a frame chosen by that
 * count, a sold-out mask and a diamond price from the stone shop config.
 */
using Assets.Scripts.R2Core;
using UnityEngine;
using OBRANOR;
using OBRANOR.Config;
using LanveTo;

public class StoneShopItem : ShopItem
{
	public Stars stonestars;
    public UISprite stoneFx;
    public GameObject soldMask;

    public override void UpdateInfo(INFO_SHOP_ITEM shopItem, short index)
    {
        base.UpdateInfo(shopItem, index);
        //显示几星宠物
        R2CfgComposeMer Scheme = R2ConfigBase<int, R2CfgComposeMer>.dataMap[shopItem.itemId];
        if (Scheme != null)
        {
            MercenaryInfo m = Singleton<GameData>.Instance.mercenaryData.FindMercInfo(Scheme.targetID);
            if (m != null)
            {
				// Fewer than 3 stars use B_Kuang_Lan, exactly 3 uses B_Kuang_Zi, and more use
				// B_Kuang_Cheng.
				stonestars.Show(m.mercBase.oriStar,StarType.StarLV1);
                //调节图片
                if (m.mercBase.oriStar < 3)
                {
                    stoneFx.spriteName = "B_Kuang_Lan";
                }
                else if (m.mercBase.oriStar == 3)
                {
                    stoneFx.spriteName = "B_Kuang_Zi";
                }
                else
                {
                    stoneFx.spriteName = "B_Kuang_Cheng";
                }
            }
        }
        // A buyTimes of zero or less marks the entry as sold.
        if (shopItem.buyTimes <= 0)
        {
            soldMask.SetActive(true);
        }
        else
        {
            soldMask.SetActive(false);
        }
        //获取价格
        _cost = R2ConfigBase<int, R2CfgStoneShop>.dataMap[shopItem.itemId].diamond * shopItem.num;
        U3DUtils.ChangeLabelTex(_Root, "CoinNumLab", ("x" + Utils.NumConvert(_cost, 0)));
     }

    public override void OnBtnClick(GameObject obj)
    {
         base.OnBtnClick(obj);
    }
}
