/*
 * Renders one reward slot in the UI from an item config id and a count, and opens the matching
 * detail window when the slot is tapped. UpdateInfo or UpdateMercenaryInfo must run first:
 * assigning _id loads the config row that mainType and subType read, and UpdateMercenaryInfo sets
 * bMercenary, which OnRewardClick checks before anything else. UpdateInfo picks the icon atlas and
 * quality frame by item type and sub-type, formats the count label, and can attach a click
 * listener that routes to OnRewardClick. RewardSource, when set beforehand, adds seal state to
 * equipment icons and is passed on to the equipment detail window.
 */
using UnityEngine;
using OBRANOR;
using OBRANOR.Config;
using Assets.Scripts.R2Core;
using System;

public class RewardItem : MonoBehaviour
{
    /// <summary>
    /// Count from the last UpdateInfo call, handed to the goods detail window on tap.
    /// </summary>
    private int _iNum;
    /// <summary>
    /// Set only by UpdateMercenaryInfo and not reset in this class, so once set every later tap on
    /// this slot opens the mercenary detail window.
    /// </summary>
    private bool bMercenary;
    private LanveTo.INFO_ACTIVITY_ITEM rewardSource;

    /// <summary>
    /// When set, a tap on a non-mercenary slot calls this instead of opening any item detail
    /// window.
    /// </summary>
    public Action RewardClickCallback = null;
    /// <summary>Where the goods detail window opened on tap takes the item from.</summary>
    public GoodsStoregePos toGoodsDetailWindowType = GoodsStoregePos.ActivityReward;
    protected Transform _Root
    {
        get
        { return transform; }
    }
    /// <summary>
    /// Stays -1 until UpdateInfo or UpdateMercenaryInfo assigns an id.
    /// </summary>
    private int _mid = -1;
    /// <summary>
    /// Setting the id also reloads itemInfo from the item config table, so mainType and subType
    /// follow the latest id; writing _mid directly would leave them reading the old row.
    /// </summary>
    private int _id
    {
        get
        {
            return _mid;
        }
        set
        {
            this._mid = value;
            itemInfo = R2ConfigBase<int, R2CfgItem>.dataMap.Get(_mid);
        }
    }
    private R2CfgItem itemInfo { get; set; }
    private ItemType mainType { get { return (ItemType)itemInfo.typeID; } }
    private ItemSubType subType { get { return (ItemSubType)itemInfo.subType; } }

    public LanveTo.INFO_ACTIVITY_ITEM RewardSource
    {
        get { return rewardSource; }
        set { rewardSource = value; }
    }

    /// <summary>
    /// showName puts the localized item name in the count label instead of the count; bShowDetail
    /// attaches the tap handler; bEffect1 shrinks the quality 6 effect.
    /// </summary>
    public virtual void UpdateInfo(int id, int num,bool showName = false, bool bShowDetail = false, bool bEffect1 = false)
    {
        _id = id;
        _iNum = num;

        // Gold uses the common atlas with no quality frame, equipment the equipment atlas, and
        // goods an atlas chosen by sub-type; other types keep whatever icon is already there.
        if (mainType == ItemType.ItemType_gold)
        {
            U3DUtils.ChangeSpriteAtls(_Root, "Icon",AtlasManager.Instance.common1, itemInfo.icon);
            U3DUtils.SetActive(_Root, "quality", false);
        }
        else if (mainType == ItemType.ItemType_equip)
        {
            U3DUtils.ChangeSpriteAtls(_Root, "Icon",AtlasManager.Instance.Equips, itemInfo.icon);
            U3DUtils.SetActive(_Root, "quality", true);
            if (rewardSource != null)
            {
                EquipBagData equipBagData = new EquipBagData();
                // The seal id combines the reward's item id and seal id in base 100, for example
                // item 52 with seal 3 gives 5203; Init then works out IsUnSeal, which toggles the
                // SealFx marker.
                equipBagData.iSealId = rewardSource.itemID * 100 + rewardSource.sealId;
                equipBagData.Init(id);
                U3DUtils.SetActive(_Root, "SealFx", equipBagData.IsUnSeal);
            }
            
        }
        else if (mainType == ItemType.ItemType_goods)
        {
            U3DUtils.SetActive(_Root, "quality", true);
            if (subType == ItemSubType.ItemSubType_festivalProp)
            {
                U3DUtils.ChangeSpriteAtls(_Root, "Icon", AtlasManager.Instance.Pack, itemInfo.icon);
            }
            else if (subType == ItemSubType.ItemSubType_equipFrag)
            {
                U3DUtils.ChangeSpriteAtls(_Root, "Icon", AtlasManager.Instance.Equips, itemInfo.icon);
                U3DUtils.SetActive(_Root, "quality", false);
            }
            else if (subType == ItemSubType.ItemSubType_soulStone)
            {
                U3DUtils.ChangeSpriteAtls(_Root, "Icon", AtlasManager.Instance.Roles, itemInfo.icon);
                U3DUtils.SetActive(_Root, "quality", false);
            }
            else
            {
                U3DUtils.ChangeSpriteAtls(_Root, "Icon", AtlasManager.Instance.Pack, itemInfo.icon);
            }
            // Hidden first so a slot reused for another item does not keep the marker; it is shown
            // again only for the listed item id or sub-types 9 and 10.
            U3DUtils.SetActive(_Root, "Sprite", false);
            if (itemInfo.itemID == 10086||itemInfo.subType==9|| itemInfo.subType == 10)
            {
                U3DUtils.SetActive(_Root, "Sprite", true);
            }
        }
        if (showName)
        {
            U3DUtils.ChangeLabelTex(_Root, "NumValue", LanguageRead.TextById(itemInfo.lanNameID));
        }
        else if (_iNum >= 1)
        {
            string numStr = _iNum.ToString();
            // Integer division makes the short form start at 2000: 1999 shows x1999, 2000 shows
            // x2k and 2999 also shows x2k.
            if (_iNum / 1000 > 1)
            {
                numStr = (_iNum / 1000).ToString() + "k";
            }
            U3DUtils.ChangeLabelTex(_Root, "NumValue", "x" + numStr);
        }
        else if (_iNum == 0)
        {
            U3DUtils.ChangeLabelTex(_Root, "NumValue", "x" + 0);
        }
        else
        {
            // Negative counts clear the label.
            U3DUtils.ChangeLabelTex(_Root, "NumValue", String.Empty);
        }
        // Quality 1 or less hides the frame; 2 to 6 pick a colored frame, and any higher value
        // keeps the default frame sprite set just below.
        if (itemInfo.quality > 1)
        {
            string quality = "B_Kuang_Bai"; switch (itemInfo.quality)
            {
                case 2:
                    quality = "B_Kuang_Lv";
                    break;
                case 3:
                    quality = "B_Kuang_Lan";
                    break;
                case 4:
                    quality = "B_Kuang_Zi";
                    break;
                case 5:
                    quality = "B_Kuang_Cheng";
                    break;
                case 6:
                    quality = "B_Kuang_Suit";
                    U3DUtils.SetActive(_Root, "Effect1", true);
                    // Quality 6 also shows the Effect1 child, scaled to 0.6 only when bEffect1 is
                    // set; otherwise its scale is left as it was.
                    if (null != _Root && null != _Root.Find("Effect1"))
                    {
                        Transform effectTrans = _Root.Find("Effect1").transform;
                        if (bEffect1)
                        {
                            effectTrans.localScale = new Vector3(0.6f, 0.6f, 0);
                        }
                    }
                    break;
            }
            U3DUtils.ChangeSprite(_Root, "quality", quality);
        }
        else
        {
            U3DUtils.SetActive(_Root, "quality", false);
        }
        if (bShowDetail)
        {
            UIEventListener uie = this.gameObject.GetComponent<UIEventListener>();
            // The listener is added only when none exists, so repeated updates do not register
            // OnRewardClick twice; a slot that already carries a listener gets no handler from
            // here.
            if (null == uie)
            {
                this.gameObject.AddComponent<UIEventListener>().onClick += this.OnRewardClick;
            }
        }
    }
    /// <summary>
    /// Shows the name of the item from the last update; does nothing before a config row has been
    /// loaded.
    /// </summary>
    public void UpdateName()
    {
        if (itemInfo == null)
            return;
        U3DUtils.ChangeLabelTex(_Root, "ItemName", LanguageRead.TextById(itemInfo.lanNameID));
    }

    public void UpdateSpriteName(UIAtlas atlas,string spriteName)
    {
        U3DUtils.ChangeSpriteAtls(_Root, "Icon", atlas, spriteName);
    }

    /// <summary>
    /// Shows a mercenary portrait from its model's avatar, the count only when above 1, and lit
    /// stars up to five; OnRewardClick is added to the listener on each call.
    /// </summary>
    public virtual void UpdateMercenaryInfo(int id, int num)
    {
        this._id = id;
        R2CfgMercenary merItem = R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(id);
        if (merItem != null)
        {
            U3DUtils.ChangeSpriteAtls(_Root, "Icon",AtlasManager.Instance.Roles, R2ConfigBase<int, R2CfgModel>.dataMap.Get(merItem.modelID).avatar);
        }
        
        string numStr = num.ToString();
        if (num > 1)
        {
            U3DUtils.ChangeLabelTex(_Root, "NumValue", "x" + numStr);
        }
        UIEventListener.Get(this.gameObject).onClick += this.OnRewardClick;
        U3DUtils.ChangeSprite(_Root, "Frame", "Icon5");
        U3DUtils.SetActive(_Root, "quality", false);
        U3DUtils.SetActive(_Root, "Star", true);
        // Stars 0 to 4 are lit while their index is below oriStar, so oriStar 3 lights Star0 to
        // Star2 and hides Star3 and Star4.
        for (int i = 0; i < 5; i++)
        {
            if (i < merItem.oriStar)
                U3DUtils.SetActive(_Root, "Star/Star" + i, true);
            else
                U3DUtils.SetActive(_Root, "Star/Star" + i, false);
        }
        bMercenary = true;
    }

    /// <summary>
    /// Checks in a fixed order: mercenary slots first, then a caller-supplied callback, then the
    /// item type; only the type branches record the id in GameData.itemGuid.
    /// </summary>
    public void OnRewardClick(GameObject obj)
    {
        if (bMercenary)
        {
            Singleton<UIManager>.Instance.openDialogWindow<UIMercenaryDetail>((ui) =>
                {
                    ui.Show(this._id);
                });
            return;
        }
        if(null!=this.RewardClickCallback)
        {
            RewardClickCallback();
            return;
        }
        Singleton<GameData>.Instance.itemGuid = this._id;
        if (mainType == ItemType.ItemType_equip)
        {
            Singleton<UIManager>.Instance.openDialogWindow<EquipDetailWindow>((ui) =>
                {
                    if(RewardSource!=null)
                        ui.showEquipDetailByType(EquipDetailType.equipPreview, 0, null, this._id, RewardSource);
                    else
                        ui.showEquipDetailByType(EquipDetailType.equipPreview, 0, null, this._id, null);
                });
        }
        else if (mainType == ItemType.ItemType_goods)
        {
            // Soul stones open the detail of the mercenary they compose into, found through the
            // compose table keyed by item id.
            if (subType == ItemSubType.ItemSubType_soulStone)
            {
                int merId = R2ConfigBase<int, R2CfgComposeMer>.dataMap.Get(itemInfo.itemID).targetID;
                Singleton<UIManager>.Instance.openDialogWindow<UIMercenaryDetail>((ui) =>
                {
                    ui.Show(merId);
                });
                return;
            }
            // If a goods detail window is already open, a small tips window at the pointer is
            // shown instead of a second detail window.
            if (null!=Singleton<UIManager>.Instance.getWindow<GoodsDetailWindow>())
            {
                Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>((ui) =>
                    {
                        ui.ShowUI(ItemType.ItemType_goods, this._id, Input.mousePosition);
                    });
            }
            else
            {
                Singleton<UIManager>.Instance.openDialogWindow<GoodsDetailWindow>((ui) =>
                    {
                        ui.Init(toGoodsDetailWindowType, this._id, this._iNum);
                    });
            }
        }
        else if (mainType == ItemType.ItemType_gold && this._id < 1000)
        {
            Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>((ui) =>
                {
                    ui.ShowUI(ItemType.ItemType_goods, this._id, Input.mousePosition);
                });
        }
    }
}
