/*
 * Fills an equipment card from the item config entry for a given id, using placeholders where the
 * config gives no fixed value. The icon, quality frame, level, quality-colored name, profession
 * icon, body part and main attribute come straight from R2CfgItem. The evaluation score shows ???
 * and the strength level +0. All four stat rows show ??? with the same rdmAttr range. ShowUI can
 * be called again to refresh the same card.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;


public class MakeEquipItem : MonoBehaviour
{
    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {


    }
    public void ShowUI(short theItemID)
    {
        // An id with no config entry returns here, and the card keeps whatever it showed before.
        R2CfgItem data = R2ConfigBase<int, R2CfgItem>.dataMap.Get((int)theItemID);
        if (data == null)
            return;


        // The null checks below only cover a child without the component; a missing child path
        // makes GetComponent throw.
        UISprite tempIcon = transform.FindChild("Equip/Top/Icon").GetComponent<UISprite>();

        if (tempIcon != null)
        {
            tempIcon.spriteName = data.icon;
        }

        UISprite kuangIcon = transform.FindChild("Equip/Top/IconKuang").GetComponent<UISprite>();
        if (kuangIcon != null)
        {
            // quality is 1-based, so quality 1 reads element 0 of both the frame list and the font
            // color list.
            kuangIcon.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[data.quality - 1];
        }

        UILabel tempEquipLv = transform.FindChild("Equip/Top/EquipLv").GetComponent<UILabel>();
        if (tempEquipLv != null)
        {
            tempEquipLv.text = LanguageRead.TextById("Basic_302") + data.lv.ToString();
        }

        UILabel tempEquipName = transform.FindChild("Equip/Top/NameBg/EquipName").GetComponent<UILabel>();
        if (tempEquipName != null)
        {
            tempEquipName.text = Singleton<GameData>.Instance.itemQualityFontColor[data.quality - 1] + LanguageRead.TextById(data.lanNameID);
        }

        UILabel strenthLevel = transform.FindChild("Equip/Top/NameBg/StrengthLv").GetComponent<UILabel>();
        if (strenthLevel != null)
        {
            strenthLevel.text = ("+" + 0);
        }


        // This lookup has no null check, so the Profession/Sprite child must carry a UISprite.
        UISprite tempTypeIcon = transform.FindChild("Equip/Top/Profession/Sprite").GetComponent<UISprite>();
        // jobType 0 hides the whole Profession group; any other value picks its icon from
        // careerIconName by the same number.
        if (data.jobType == 0)
        {
            tempTypeIcon.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            tempTypeIcon.transform.parent.gameObject.SetActive(true);
            tempTypeIcon.spriteName = PlayerData.careerIconName[data.jobType];
        }


        UILabel tempEquipTypeText = transform.FindChild("Equip/Top/PartBg/PartType").GetComponent<UILabel>();
        if (tempEquipTypeText != null)
        {
            // The part caption id is built from an offset, so bodyParts 3 gives Basic_212.
            tempEquipTypeText.text = LanguageRead.TextById("Basic_" + (209 + data.bodyParts));
        }


        UILabel evaluate = transform.FindChild("Equip/Top/GradeBg/Name").GetComponent<UILabel>();
        if (evaluate != null)
        {
            evaluate.text = LanguageRead.TextById("Basic_201");
        }
        UILabel evaluateNum = transform.FindChild("Equip/Top/GradeBg/Value").GetComponent<UILabel>();
        if (evaluateNum != null)
        {
            evaluateNum.text = ("???");
        }

        //主属性

        string mainAttrName = string.Empty;
        string mainAttrVal = string.Empty;
        // Same rule as the equipment tip. A second main attribute id above zero shows the
        // Basic_209 caption with a [val1-val2] range. Otherwise the card shows the first
        // attribute's name from attrDictionary, which throws if missing, and its single value.
        if (data.mainAttrID2 > 0)
        {
            mainAttrName = LanguageRead.TextById("Basic_209");
            mainAttrVal = "[" + data.mainAttrVal1 + "-" + data.mainAttrVal2 + "]";
        }
        else
        {
            Dictionary<int, AttrData> attrDictionary = Singleton<GameData>.Instance.attrDictionary;
            mainAttrName = LanguageRead.TextById(attrDictionary[data.mainAttrID1].strAttrName);
            mainAttrVal = data.mainAttrVal1.ToString();
        }

        UILabel mainAttr = transform.FindChild("Equip/Top/MainName").GetComponent<UILabel>();
        if (mainAttr != null)
        {
            mainAttr.text = mainAttrName;
        }

        UILabel mainAttrValue = transform.FindChild("Equip/Top/MainValue").GetComponent<UILabel>();
        if (mainAttrValue != null)
        {
            mainAttrValue.text = mainAttrVal;
        }

        //===================================================================================


        int minPower = data.rdmAttr[0];
        // rdmAttr must hold at least two entries. Its first two values form the range shown under
        // all four stats, so {5, 12} gives +???(5-12) on each row.
        int maxPower = data.rdmAttr[1];

        UILabel attr1Text = transform.FindChild("Equip/Center/Text1").GetComponent<UILabel>();
        if (attr1Text != null)
        {
            attr1Text.text = LanguageRead.TextById("Basic_1");
        }

        UILabel attr1 = transform.FindChild("Equip/Center/Value1").GetComponent<UILabel>();
        if (attr1 != null)
        {
            attr1.text = "+???(" + minPower + "-" + maxPower + ")";
        }

        UILabel attr2Text = transform.FindChild("Equip/Center/Text2").GetComponent<UILabel>();
        if (attr2Text != null)
        {
            attr2Text.text = LanguageRead.TextById("Basic_2");
        }

        UILabel attr2 = transform.FindChild("Equip/Center/Value2").GetComponent<UILabel>();
        if (attr2 != null)
        {
            attr2.text = "+???(" + minPower + "-" + maxPower + ")";
        }

        UILabel attr3Text = transform.FindChild("Equip/Center/Text3").GetComponent<UILabel>();
        if (attr3Text != null)
        {
            attr3Text.text = LanguageRead.TextById("Basic_3");
        }

        UILabel attr3 = transform.FindChild("Equip/Center/Value3").GetComponent<UILabel>();
        if (attr3 != null)
        {
            attr3.text = "+???(" + minPower + "-" + maxPower + ")";
        }

        UILabel attr4Text = transform.FindChild("Equip/Center/Text4").GetComponent<UILabel>();
        if (attr4Text != null)
        {
            attr4Text.text = LanguageRead.TextById("Basic_4");
        }

        UILabel attr4 = transform.FindChild("Equip/Center/Value4").GetComponent<UILabel>();
        if (attr4 != null)
        {
            attr4.text = "+???(" + minPower + "-" + maxPower + ")";
        }
    }
}
