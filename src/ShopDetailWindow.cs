/*
 * Shows a purchase dialog for one shop entry and sends the buy request when its buy button is
 * pressed. ShopIconItem's click handler calls UpdateInfo with the entry, its item config, the slot
 * index and the shop type. UpdateInfo fills the name, price, currency sprite, VIP badge and either
 * attribute or description text, and reuses ShopIconItem to draw the icon. buttonEventBase reads
 * the stored entry, index and type, so UpdateInfo must run before the buy button is used.
 */
using Assets.Scripts.Common;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.R2Core;
using OBRANOR;
using OBRANOR.Config;
using LanveTo;


public class ShopDetailWindow : WindowBase
{
    private Transform _Root = null;
    /// <summary>
    /// Entry, slot and shop kind saved by UpdateInfo for the later purchase request; the slot stays
    /// -1 until UpdateInfo sets it.
    /// </summary>
    private INFO_SHOP_ITEM _shopItem = null;
    private ShopType _shopType = ShopType.Common;
    private short _indexNum = -1;
    void Awake()
    {
        _Root = this.transform;
    }
    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    public override void doDestroy()
    {
        base.doDestroy();
    }

    public void UpdateInfo(INFO_SHOP_ITEM shopItem, R2CfgItem itemInfo, short indexNum, ShopType shopType)
    {
        this._shopItem = shopItem;
        this._indexNum = indexNum;
        this._shopType = shopType;

        if (itemInfo != null)
        {
            U3DUtils.ChangeLabelTex(_Root, "NameLab", (LanguageRead.TextById(itemInfo.lanNameID)));
            U3DUtils.ChangeLabelTex(_Root, "CoinNumLab", (shopItem.money.ToString()));

        }
        // Passes true, so the nested icon activates IconBtn and keeps its click handler bound.
        ShopIconItem SII = _Root.FindChild("ShopIconItem").GetComponent<ShopIconItem>();
        if (SII != null)
        {
            SII.UpdateInfo(shopItem, indexNum, this._shopType, true);
        }

        string cointypeIcon = string.Empty;
        // Maps the entry's numeric money type to a currency sprite name; a value matching none of
        // the four cases leaves the name empty.
        ShopLogic.MoneyType moneyType = (ShopLogic.MoneyType)shopItem.moneyType;
        switch (moneyType)
        {
            case ShopLogic.MoneyType.ID_HONOR:
                cointypeIcon = "gold_3";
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
        U3DUtils.ChangeSprite(_Root, "TypeIcon", cointypeIcon);

        // Equipment shows its main attribute and the AttrNum line; every other type hides AttrNum
        // and shows the item's description text instead.
        if (itemInfo.typeID == (int)ItemType.ItemType_Equip)
        {
            string name = string.Empty;
            string val = string.Empty;
            // A non-zero second attribute ID switches to a range display under the Basic_209
            // label: values 10 and 20 give "[10-20]".
            if (itemInfo.mainAttrID2 > 0)
            {
                name = LanguageRead.TextById("Basic_209");
                val = "[" + itemInfo.mainAttrVal1 + "-" + itemInfo.mainAttrVal2 + "]";
            }
            else
            {
                // The attribute name comes from the global attribute table keyed by mainAttrID1;
                // the key must be present, since the Dictionary indexer throws
                // KeyNotFoundException otherwise.
                Dictionary<int, AttrData> dic = Singleton<GameData>.Instance.attrDictionary;
                name = LanguageRead.TextById(dic[itemInfo.mainAttrID1].strAttrName);
                val = itemInfo.mainAttrVal1.ToString();
            }

            U3DUtils.ChangeLabelTex(_Root, "Details", name + "+" + val);
            // Formats shop1018 with quality minus one, so quality 4 supplies 3.
            U3DUtils.ChangeLabelTex(_Root, "AttrNum", LanguageRead.TextById("shop1018", new object[] { (itemInfo.quality - 1) }));

        }
        else
        {
            U3DUtils.SetActive(_Root, "AttrNum", false);
            U3DUtils.ChangeLabelTex(_Root, "Details", LanguageRead.TextById(itemInfo.lanDescID));
        }

    }




    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        string name = go.name;
        if (name == "BuyBtn")
        {
            // The cast to ConsumeType goes by numeric value, and each branch compares the matching
            // player balance with the price. A value that fits none of the three cases skips the
            // check and goes straight to the purchase.
            ConsumeType consumeType = (ConsumeType)_shopItem.moneyType;
            switch (consumeType)
            {
                case ConsumeType.ID_HONOR:
                    if (Singleton<GameData>.Instance.playerData.iHonor < _shopItem.money)
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("err1010"), R2Color.R2White);
                        return;
                    }
                    break;
                case ConsumeType.ID_DIAMOND:
                    if (Singleton<GameData>.Instance.playerData.iDiamond < _shopItem.money)
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("err1004"), R2Color.R2White);
                        return;
                    }
                    break;
                case ConsumeType.ID_GOLD:
                    if (Singleton<GameData>.Instance.playerData.iGold < _shopItem.money)
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("err1003"), R2Color.R2White);
                        return;
                    }
                    break;
            }

            // The server receives a one-based slot, so index 0 is sent as 1; the dialog closes
            // right after sending, without waiting for a reply.
            Singleton<ShopLogic>.Instance.SendBuyItem((short)(_indexNum + 1), _shopType);
            Singleton<UIManager>.Instance.removeWindow(this);

        }
    }
}
