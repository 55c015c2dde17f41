/*
 * Displays one reward slot in the result window and opens a detail view when its icon is clicked.
 * Show reads the item config, switches the quality frame, level, count and fragment overlay by
 * item type, and stores the id and amount. IconClickCallback later uses them to pick a detail or
 * tips window. SuccessItem is a plain id-and-count pair that EliteSuccess.ShowSuit reads.
 */
using UnityEngine;
using OBRANOR.Config;

public class SuccessItem
{
    public int ItemID;
    public int Count;
}

public class EliteSuccessItem : MonoBehaviour
{
    public UISprite Icon;
    public SpriteSwitch quality;
    public UILabel lv;
    public UILabel Count;
    public GameObject fragment;
    int m_itemId;
    int m_value;

    void Awake()
    {
        UIEventListener.Get(Icon.gameObject).onClick = IconClickCallback;
    }

    /// <summary>
    /// Type 1 shows the quality frame and level with no count. Type 2 shows "x" plus the amount,
    /// with the fragment overlay when subType is 9 or more and the quality frame otherwise. Type 0
    /// only rewrites the count text. An id without config returns before the icon is set, keeping
    /// the previous sprite, though m_itemId and m_value are already updated.
    /// </summary>
    public void Show(int itemid, int value=0)
    {
        m_itemId = itemid;
        m_value = value;
        R2CfgItem items = Singleton<R2ConfigMgr>.Instance.Get<R2CfgItem>(itemid);

        if (items != null)
        {
            if (items.typeID == 1)
            {
                fragment.SetActive(false);
                Count.gameObject.SetActive(false);
                quality.gameObject.SetActive(true);
                quality.ChangeSprite(items.quality);
                lv.gameObject.SetActive(true);
                lv.text = LanguageRead.TextById("Basic_302") + items.lv;
            }
            else if (items.typeID == 2)
            {
                Count.gameObject.SetActive(true);
                lv.gameObject.SetActive(false);
                Count.text = "x" + value;
                if (items.subType >= 9)
                {
                    fragment.SetActive(true);
                    quality.gameObject.SetActive(false);
                }
                else
                {
                    fragment.SetActive(false);
                    quality.gameObject.SetActive(true);
                    quality.ChangeSprite(items.quality);
                }
            }
            else if (items.typeID == 0)
            {
                lv.gameObject.SetActive(false);
                fragment.SetActive(false);
                quality.gameObject.SetActive(false);
                Count.text = "x" + value;
            }
        }
        else
        {
            return;
        }
        Icon.atlas = AtlasManager.Instance.getItemAtlas(itemid);
        Icon.spriteName = items.icon;
    }

    /// <summary>
    /// Writes the stored id to itemGuid, then routes by type. Equipment opens the preview. Soul
    /// stones open the mercenary detail for the compose target. Other goods open the goods detail,
    /// or tips at the pointer when that window is already open. Resources below id 1000 open tips.
    /// </summary>
    private void IconClickCallback(GameObject go)
    {
        R2CfgItem item = R2ConfigMgr.Instance.Get<R2CfgItem>(m_itemId);
        ItemType type = (ItemType)item.typeID;
        ItemSubType subtype = (ItemSubType)item.subType;

        Singleton<GameData>.Instance.itemGuid = m_itemId;

        if (type == ItemType.ItemType_equip)
        {
            Singleton<UIManager>.Instance.openDialogWindow<EquipDetailWindow>((c) =>
           {
               c.showEquipDetailByType(EquipDetailType.equipPreview, 0, null, m_itemId, null);
           });
        }
        else if (type == ItemType.ItemType_goods)
        {
            if (subtype == ItemSubType.ItemSubType_soulStone)
            {
                int merId = Singleton<R2ConfigMgr>.Instance.Get<R2CfgComposeMer>(item.itemID).targetID;
                Singleton<UIManager>.Instance.openDialogWindow<UIMercenaryDetail>((c) =>
                {
                    c.Show(merId);
                });
            }
            else
            {
                if (Singleton<UIManager>.Instance.getWindow<GoodsDetailWindow>() != null)
                {
                    Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>((c) =>
                    {
                        c.ShowUI(ItemType.ItemType_goods, m_itemId, Input.mousePosition);
                    });
                }
                else
                {
                    Singleton<UIManager>.Instance.openDialogWindow<GoodsDetailWindow>((c) =>
                    {
                        c.Init(GoodsStoregePos.ActivityReward, m_itemId, m_value);
                    });
                }
            }
        }
        else if (type == ItemType.ItemType_resource && m_itemId < 1000)
        {
            Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>((c) =>
           {
               c.ShowUI(ItemType.ItemType_goods, m_itemId, Input.mousePosition);
           });
        }
    }
}
