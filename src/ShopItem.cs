/*
 * Base row for a shop list: it caches one entry's price data and shows the entry's name, cost,
 * currency sprite and VIP badge. A tap on BuyBtn checks the player's balance before asking
 * ShopLogic to buy, and a child ShopIconItem draws the icon. Subclasses override UpdateInfo to add
 * their own display and may overwrite _cost after calling the base. That changes the price
 * OnBtnClick checks.
 */
using Assets.Scripts.Common;
using UnityEngine;
using OBRANOR;
using LanveTo;
using Assets.Scripts.R2Core;
using OBRANOR.Config;

public class ShopItem : MonoBehaviour
{
    protected Transform _Root = null;
    /// <summary>
    /// Copies of the entry taken by UpdateInfo; OnBtnClick reads only these, so it acts on the last
    /// entry shown.
    /// </summary>
    protected short _id;
    protected short _index;
    protected ShopLogic.MoneyType _costType;
    protected int _cost;
    protected short _discount;
    protected R2CfgItem _itemInfo = null;
    protected GameObject _btnObj = null;
    public ShopType _shopType = ShopType.Common;

    public void Awake()
    {
        _Root = this.transform;
        _btnObj = _Root.Find(("BuyBtn")).gameObject;
        UIEventListener.Get(_btnObj).onClick = OnBtnClick;
    }

    public virtual void UpdateInfo(INFO_SHOP_ITEM shopItem, short index)
    {
        // Repeats the setup from Awake, because UpdateInfo can be called before the component has
        // been awakened.
        if (_Root == null)
        {
            _Root = this.transform;
        }
        if (_btnObj == null)
        {
            _btnObj = _Root.Find(("BuyBtn")).gameObject;
            UIEventListener.Get(_btnObj).onClick = OnBtnClick;
        }

        _id = shopItem.itemId;
        _index = index;
        _costType = (ShopLogic.MoneyType)shopItem.moneyType;
        _cost = shopItem.money;
        _discount = shopItem.off;

        _itemInfo = R2ConfigBase<int, R2CfgItem>.dataMap.Get((int)_id);

        // Passing true keeps the icon tappable, so tapping it opens a detail view for the entry.
        ShopIconItem SII = _Root.FindChild("ShopIconItem").GetComponent<ShopIconItem>();
        if (SII != null)
        {
            SII.UpdateInfo(shopItem, index, this._shopType, true);
        }

        if (_itemInfo != null)
        {
            U3DUtils.ChangeLabelTex(_Root, "NameLab", (LanguageRead.TextById(_itemInfo.lanNameID)));
            U3DUtils.ChangeLabelTex(_Root, "CoinNumLab", ("x" + Utils.NumConvert(_cost, 0)));
        }

        string cointypeIcon = string.Empty;
        // Currency sprite by money type; a type matching none of the cases leaves the sprite name
        // empty.
        switch (_costType)
        {
            case ShopLogic.MoneyType.ID_HONOR:
                cointypeIcon = "gold_4";
                break;
            case ShopLogic.MoneyType.ID_DIAMOND:
                cointypeIcon = "gold_2";
                break;
            case ShopLogic.MoneyType.ID_GOLD:
                cointypeIcon = "Gold_s";
                break;
            case ShopLogic.MoneyType.ID_GUILDGOLD:
                cointypeIcon = "gold_6";
                break;
            default:
                break;
        }

        if (shopItem.vip == 1)
        {
            U3DUtils.SetActive(_Root, "VIP", true);
        }
        else
        {
            U3DUtils.SetActive(_Root, "VIP", false);
        }
        U3DUtils.ChangeSprite(_Root, "CoinTypeIcon", cointypeIcon);
    }



    public virtual void OnBtnClick(GameObject obj)
    {
        // Diamond and gold shortfalls open a MsgBoxMgr prompt before the toast, while an honor
        // shortfall only shows the toast. Other money types are not checked.
        ConsumeType consumeType = (ConsumeType)_costType;
        switch (consumeType)
        {
            case ConsumeType.ID_HONOR:
                if (Singleton<GameData>.Instance.playerData.iHonor < _cost)
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("err1010"), R2Color.R2White);
                    return;
                }
                break;
            case ConsumeType.ID_DIAMOND:
                if (Singleton<GameData>.Instance.playerData.iDiamond < _cost)
                {
                    Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("err1004"), R2Color.R2White);
                    return;
                }
                break;
            case ConsumeType.ID_GOLD:
                if (Singleton<GameData>.Instance.playerData.iGold < _cost)
                {
                     Singleton<MsgBoxMgr>.Instance.GoldNotEnouthTips();
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("err1003"), R2Color.R2White);
                    return;
                }
                break;
        }

        // Sends the one-based slot, e.g. the third row (index 2) is sent as 3; the row's display
        // is not changed here.
        Singleton<ShopLogic>.Instance.SendBuyItem((short)(_index + 1), _shopType);

    }
}
