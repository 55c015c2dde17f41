/*
 * Draws one shop entry's icon cell and routes taps on it to a detail view. UpdateInfo caches the
 * entry, its slot and shop kind, and looks the item up in the item config. From that config it
 * picks the icon atlas, count text, marker sprite, quality frame and discount badge. OnBtnClick
 * then uses the cached values: activity shops open a per-type preview, stone shops open the target
 * mercenary's detail, and other shops open ShopDetailWindow.
 */
using Assets.Scripts.Common;
using UnityEngine;
using Assets.Scripts.R2Core;
using OBRANOR;
using LanveTo;
using OBRANOR.Config;

public class ShopIconItem : MonoBehaviour
{
    private Transform _Root = null;
    private GameObject _btnObj = null;
    protected R2CfgItem _itemInfo = null;
    private INFO_SHOP_ITEM _shopItem;
    private short index;
    public ShopType _shopType = ShopType.Common;

    /// <summary>
    /// Binds the IconBtn click once; assignment with = replaces any earlier handler on that
    /// listener.
    /// </summary>
    public void Awake()
    {
        _Root = this.transform;
        _btnObj = _Root.Find(("IconBtn")).gameObject;
        UIEventListener.Get(_btnObj).onClick = OnBtnClick;
    }
    public virtual void UpdateInfo(INFO_SHOP_ITEM shopItem, short indexNum, ShopType shopType = ShopType.Common, bool isCanClick = false)
    {
        // UpdateInfo can run before Awake, because Unity calls Awake only once the object is
        // active, so the root lookup and the button binding are repeated here.
        if (_Root == null)
        {
            _Root = this.transform;
        }
        if (_btnObj == null)
        {
            _btnObj = _Root.Find(("IconBtn")).gameObject;
            UIEventListener.Get(_btnObj).onClick = OnBtnClick;
        }

        _shopItem = shopItem;
        index = indexNum;
        short itemID = shopItem.itemId;
        // Config lookup by item ID; everything below reads _itemInfo, so the ID must exist in the
        // item table.
        _itemInfo = R2ConfigBase<int, R2CfgItem>.dataMap.Get(itemID);
        this._shopType = shopType;

        // When clicks are not wanted, the handler is unbound rather than the button hidden; with
        // true, IconBtn is made active and the binding from Awake stays.
        if (isCanClick)
        {
            U3DUtils.SetActive(_Root, "IconBtn", true);
        }
        else
        {
            UIEventListener.Get(_btnObj).onClick -= this.OnBtnClick;
        }
        // Branches are tried in order, so an equipment item always takes the first one and shows a
        // level label instead of a count. Other items show "x" plus the entry's count, e.g. num 5
        // gives "x5".
        if (_itemInfo.typeID == (int)ItemType.ItemType_Equip)
        {
            U3DUtils.ChangeSpriteAtls(_Root, "IconFrame/Icon", AtlasManager.Instance.Equips, _itemInfo.icon);
            U3DUtils.ChangeLabelTex(_Root, "NumValue", (LanguageRead.TextById("Basic_302")) + _itemInfo.lv.ToString());
        }
        else if (_itemInfo.itemID == 10086)
        {
            U3DUtils.ChangeSpriteAtls(_Root, "IconFrame/Icon", AtlasManager.Instance.Pack, _itemInfo.icon);
            U3DUtils.ChangeLabelTex(_Root, "NumValue", ("x" + shopItem.num));
            U3DUtils.SetActive(_Root, "IconFrame/Sprite", true);
            U3DUtils.SetActive(_Root, "IconFrame/quality", false);

        }
        else if (_itemInfo.typeID == (int)ItemType.ItemType_Currency)
        {
            U3DUtils.ChangeSpriteAtls(_Root, "IconFrame/Icon", AtlasManager.Instance.common1, _itemInfo.icon);
            U3DUtils.ChangeLabelTex(_Root, "NumValue", ("x" + shopItem.num.ToString()));
        }
        else if (_itemInfo.typeID == (int)ItemType.ItemType_goods && _itemInfo.subType == 10)
        {
            //角色
            U3DUtils.ChangeSpriteAtls(_Root, "IconFrame/Icon", AtlasManager.Instance.Roles, _itemInfo.icon);
            U3DUtils.ChangeLabelTex(_Root, "NumValue", ("x" + shopItem.num.ToString()));
        }
        else
        {
            U3DUtils.ChangeSpriteAtls(_Root, "IconFrame/Icon", AtlasManager.Instance.Pack, _itemInfo.icon);
            U3DUtils.ChangeLabelTex(_Root, "NumValue", ("x" + shopItem.num.ToString() + ""));
        }
        // The IconFrame/Sprite marker is decided again here for every item: shown for item 10086
        // and for subtypes 9 and 10, hidden otherwise.
        if (_itemInfo.itemID == 10086 || _itemInfo.subType == 9 || _itemInfo.subType == 10)
        {
            U3DUtils.SetActive(_Root, "IconFrame/Sprite", true);
        }
        else
        {
            U3DUtils.SetActive(_Root, "IconFrame/Sprite", false);
        }

        // Qualities 1 to 6 each choose a frame sprite, and higher values keep the B_Kuang_Bai
        // default. Quality 0 or below leaves the frame sprite unchanged.
        if (_itemInfo.quality >= 1)
        {
            string quaName = "B_Kuang_Bai";
            switch (_itemInfo.quality)
            {
                case 1:
                    quaName = "B_Kuang_Bai";
                    break;
                case 2:
                    quaName = "B_Kuang_Lv";
                    break;
                case 3:
                    quaName = "B_Kuang_Lan";
                    break;
                case 4:
                    quaName = "B_Kuang_Zi";
                    break;
                case 5:
                    quaName = "B_Kuang_Cheng";
                    break;
                case 6:
                    quaName = "B_Kuang_Suit";
                    break;
            }
            U3DUtils.ChangeSprite(_Root, "IconFrame/quality", (quaName));
        }

        // Only off values from 1 to 99 show the badge, labelled with 100 minus off: off 80 shows
        // "-20%". A value of 0, or 100 and above, hides it.
        if (shopItem.off < 100 && shopItem.off > 0)
        {
            U3DUtils.SetActive(_Root, "OffIcon", true);
            U3DUtils.ChangeLabelTex(_Root, "OffIcon/Label", ("-" + (100 - shopItem.off).ToString() + "%"));
        }
        else
        {
            U3DUtils.SetActive(_Root, "OffIcon", false);
        }
    }

    public virtual void OnBtnClick(GameObject obj)
    {
        // Activity shops store the item ID in GameData.itemGuid and open a preview for equipment,
        // for goods, or for currency IDs under 1000. Other items open nothing, and the method
        // returns in every case.
        if (_shopType == ShopType.ActivityShop)
        {
            Singleton<GameData>.Instance.itemGuid = this._shopItem.itemId;
            if (_itemInfo.typeID == (int)ItemType.ItemType_Equip)
            {//装备
                Singleton<UIManager>.Instance.openDialogWindow<EquipDetailWindow>((c) =>
                {
                    c.showEquipDetailByType(EquipDetailType.equipPreview, 0, null, this._shopItem.itemId);
                });
            }
            else if (_itemInfo.typeID == (int)ItemType.ItemType_goods)
            {//产出
                Singleton<UIManager>.Instance.openDialogWindow<GoodsDetailWindow>((c) =>
                {
                    c.Init(GoodsStoregePos.ActivityReward, this._shopItem.itemId, this._shopItem.num);
                });
            }
            else if (_itemInfo.typeID == (int)ItemType.ItemType_Currency && this._shopItem.itemId < 1000)
            {//道具
                Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>((c) =>
                {
                    c.ShowUI(ItemType.ItemType_goods, this._shopItem.itemId, Input.mousePosition);
                });
            }
            return;
        }
        // A stone shop entry's ID keys a compose scheme, whose targetID selects the mercenary to
        // show; a missing scheme or mercenary ends the click with nothing opened.
        if (_shopType == ShopType.StoneShop)
        {
            R2CfgComposeMer Scheme = R2ConfigBase<int, R2CfgComposeMer>.dataMap[_shopItem.itemId];
            if (Scheme == null)
            {
                return;
            }
            MercenaryInfo m = Singleton<GameData>.Instance.mercenaryData.FindMercInfo(Scheme.targetID);
            if (m == null)
            {
                return;
            }
            Singleton<UIManager>.Instance.openDialogWindow<UIMercenaryDetail>((c) =>
            {
                c.Show(m);
            });
        }
        else
        {
            // Other shops open the purchase dialog with the values cached by the last UpdateInfo.
            Singleton<UIManager>.Instance.openWindow<ShopDetailWindow>((c) =>
            {
                c.UpdateInfo(_shopItem, _itemInfo, index, this._shopType);
            });
        }
    }
}
