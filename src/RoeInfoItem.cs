/*
 * Shows one resource icon with the player's amount of it. ShowUI sets the atlas and, if the id is
 * configured, the icon sprite, then reads the amount from player data by CoinEnum. Clicking opens
 * an item tips window for the stored id at the mouse position.
 */
using UnityEngine;
using OBRANOR;
using OBRANOR.Config;
public class RoeInfoItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel numLabel;
    private int m_iItemId;
    private long m_iNum;
    // Use this for initialization
    void Awake()
    {
        UIEventListener.Get(icon.gameObject).onClick = IconClickCallback;
    }

    void Start()
    {
    }

    public void ShowUI(int itemID)
    {
        m_iItemId = itemID;
        icon.atlas = AtlasManager.Instance.getItemAtlas(itemID);
        // Ids missing from the item config keep whatever sprite name the icon already had.
        if (R2ConfigBase<int, R2CfgItem>.dataMap.ContainsKey(itemID))
        {
            R2CfgItem tmpdata = R2ConfigBase<int, R2CfgItem>.dataMap.Get(itemID);
            icon.spriteName = tmpdata.icon;
        }
        m_iNum = GetNumByItemID(itemID);
        // The amount is formatted by Utils.NumConvert and prefixed with "x".
        numLabel.text = "x" + Utils.NumConvert(m_iNum);
    }

    void IconClickCallback(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>(
            (win) =>
            {
                // The mouse position is read when the tips window finishes opening, not when the
                // icon is clicked.
                win.ShowUI(ItemType.ItemType_goods, m_iItemId, Input.mousePosition);
            });
    }

    long GetNumByItemID(int itemID)
    {
        PlayerData playerInfo = Singleton<GameData>.Instance.playerData;
        // Without player data, every amount is 0.
        if (playerInfo == null)
            return 0;
        long num = 0;
        switch (itemID)
        {
            case (int)CoinEnum.Coin:
                num = playerInfo.iGold;
                break;
            case (int)CoinEnum.Diamond:
                num = playerInfo.iDiamond;
                break;
            case (int)CoinEnum.Honor:
                num = playerInfo.iHonor;
                break;
            case (int)CoinEnum.Yellow:
                num = playerInfo.iMelt;
                break;
            case (int)CoinEnum.Prestige:
                num = playerInfo.iPrestige;
                break;
            case (int)CoinEnum.Coupon:
                num = playerInfo.iGuideGold;
                break;
            case (int)CoinEnum.Exp:
                num = playerInfo.iExpr;
                break;
            case (int)CoinEnum.VIPExp:
                num = playerInfo.iVipExp;
                break;
            case (int)CoinEnum.SkillExp:
                num = playerInfo.SkillExp;
                break;
            // Ids that match no CoinEnum value also yield 0.
            default:
                break;
        }
        return num;
    }
}
