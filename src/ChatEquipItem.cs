/*
 * Shows an equipment item linked in chat and opens its detail dialog when clicked. Show must run
 * first: it stores the item for the click handler, then fills the icon, quality frame, level,
 * strengthen level, up to four gem slots and seal markers from the item config. Seal state comes
 * from an EquipBagData parsed from the same item. With no config entry for the item id, only the
 * stored item changes and the visuals keep their earlier contents.
 */
using System;
using UnityEngine;
using LanveTo;
using OBRANOR.Config;
public class ChatEquipItem:MonoBehaviour
{

    public SpriteSwitch equipKuangSprite;
    public UISprite equipIconSprite;
    public UILabel equipLv;
    public UILabel strenthLv;
    public UISprite[] gems;

    public INFO_EQUIP mequip;

    public GameObject eff;
	// Use this for initialization
	void Awake () {
        UIEventListener.Get(this.gameObject).onClick = Onclick;
	}

    private void Onclick(GameObject go)
    {
        // Reads mequip at click time, so the dialog shows whatever item the last Show call stored.
        Singleton<UIManager>.Instance.openDialogWindow<EquipDetailWindow>((c) =>
        {
            c.showEquipDetailByType(EquipDetailType.equipChat, 0, mequip, 0, null);

        });
    }

    public void Show(INFO_EQUIP equip)
    {
        mequip = equip;
        GameObject cover = transform.FindChild("Cover").gameObject;

        GameObject sealFrame = cover.transform.FindChild("SealFrame").gameObject;

        GameObject sealFx = cover.transform.FindChild("SealFx").gameObject;

        OBRANOR.Config.R2CfgItem cfgItem = R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get((int)equip.itemId);
        EquipBagData tmpEquipItem = new EquipBagData();
        tmpEquipItem.DataParse(equip);

        if (cfgItem != null)
        {


            equipIconSprite.spriteName = cfgItem.icon;
            equipKuangSprite.ChangeSprite(cfgItem.quality);
            // Only quality 6 turns the extra effect on; any other quality turns it off, so a
            // reused item keeps no stale effect.
            if (cfgItem.quality == 6)
            {
                eff.SetActive(true);
            }
            else
            {
                eff.SetActive(false);
            }
            equipLv.text = LanguageRead.TextById("Basic_302") + cfgItem.lv;
            strenthLv.text = "+" + equip.strenLv;
            for (int i = 0; i < 4; i++) //最大宝石孔数
            {
                GameObject gemsbgobj = gems[i].transform.parent.gameObject;

                if (gemsbgobj != null)
                {
                    // Slots past the item's gem count hide their whole background; inside the
                    // count, a gem id of 0 keeps the background but hides the icon. For example,
                    // gem = [id, 0] shows slot 0 with its icon and slot 1 empty, and hides slots 2
                    // and 3.
                    if (i < equip.gem.Count)
                    {
                        gemsbgobj.gameObject.SetActive(true);
                        UISprite northChip = gems[i];
                        if (equip.gem[i] != 0)
                        {
                            //将装备上的宝石显示
                            OBRANOR.Config.R2CfgItem gemCfg = R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get((int)equip.gem[i]);
                            northChip.spriteName = gemCfg.icon;
                            northChip.gameObject.SetActive(true);
                        }
                        else
                        {
                            northChip.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        gemsbgobj.gameObject.SetActive(false);
                    }
                }
            }

            if (sealFrame != null)
            {
                sealFrame.SetActive(tmpEquipItem.IsInSeal);
            }

            if (sealFx != null)
            {
                sealFx.SetActive(tmpEquipItem.IsUnSeal);
            }

        }
    }
}
