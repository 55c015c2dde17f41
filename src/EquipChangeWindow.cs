/*
 * Shows either an empty-state container or a detail card for the equipment piece selected in
 * GameData.itemGuid. The card shows seal state, icon and quality frame, gem slots, level, career,
 * body part, score, name, enhancement level, the main attribute, and up to four secondary stats.
 * All values are read once in Start from the piece's entry in the equipment bag, and children are
 * found by fixed paths under Container2.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipChangeWindow : WindowBase {
	// Use this for initialization
	void Awake () {
	}
	// Use this for initialization
	void Start () {
		GameObject container1 = transform.FindChild("Container1").gameObject;
		GameObject container2 = transform.FindChild("Container2").gameObject;
		// A GUID of 0 means no piece is selected, so only Container1 is shown.
		if (Singleton<GameData>.Instance.itemGuid == 0) {
			container1.SetActive(true);
			container2.SetActive(false);
		}
		else {
			container1.SetActive(false);
			container2.SetActive(true);
			int itemID = Singleton<GameData>.Instance.itemGuid;
			EquipBagData equipData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemID];
			if(null == equipData) {
                return;
			}
			Transform SealFrame = container2.transform.FindChild("ContainBg/SealFrame");
            Transform SealFx = container2.transform.FindChild("ContainBg/SealFx");
            if(null != SealFrame)
                SealFrame.gameObject.SetActive(equipData.IsInSeal);
            if(null != SealFx)
                SealFx.gameObject.SetActive(equipData.IsUnSeal);
            UISprite equipIcon = container2.transform.FindChild("ContainBg/Icon").GetComponent<UISprite>();
			if(equipIcon != null) {
				equipIcon.spriteName = equipData.strIcon;
			}
			UISprite equipIconKuang = container2.transform.FindChild("ContainBg/IconKuang").GetComponent<UISprite>();
			if(equipIconKuang != null) {
				// Quality is 1-based, so quality 1 uses the first frame name and the first font
				// color.
				equipIconKuang.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[equipData.iQuality-1];
			}
			// There are four fixed gem slots. Slots past gems.Count are hidden, and a shown slot's
			// inner sprite appears only when its gem ID is nonzero. For example, two gems [7, 0]
			// show slot 1 with an icon, slot 2 empty, and hide slots 3 and 4.
			for(int i=1; i<=4; i++) {
				UISprite gemImg = container2.transform.FindChild("ContainBg/Gems/Gem"+i).GetComponent<UISprite>();
				if(gemImg != null) {
					if(i <= equipData.gems.Count) {
						gemImg.gameObject.SetActive(true);
						UISprite gemSpriteImg = container2.transform.FindChild("ContainBg/Gems/Gem"+i+"/Sprite").gameObject.GetComponent<UISprite>();
						if(equipData.gems[i-1] != 0) {
							gemSpriteImg.spriteName = equipData.gemIconNames[i-1];
							gemSpriteImg.gameObject.SetActive(true);
						}
						else {
							gemSpriteImg.gameObject.SetActive(false);
						}
					}
					else {
						gemImg.gameObject.SetActive(false);
					}
				}
			}
			UILabel equipLv = container2.transform.FindChild("ContainBg/EquipLv").GetComponent<UILabel>();
			if(null != equipLv) { equipLv.text = LanguageRead.TextById("Basic_302") + equipData.iLv.ToString(); }
			UISprite equipCareerSprite = container2.transform.FindChild("ContainBg/Profession/Sprite").GetComponent<UISprite>();
			// Job type 0 hides the whole profession node (the sprite's parent); any other value
			// indexes the career icon table.
			if(equipData.iJobType == 0) {
				equipCareerSprite.transform.parent.gameObject.SetActive(false);
			}
			else {
				equipCareerSprite.transform.parent.gameObject.SetActive(true);
				equipCareerSprite.spriteName = PlayerData.careerIconName[equipData.iJobType];
			}
			UILabel equipPartType = container2.transform.FindChild("ContainBg/PartBg/PartType").GetComponent<UILabel>();
			if(equipPartType != null) {
				// The text key is offset from 209 by part type; for example, part type 3 reads
				// "Basic_212".
				equipPartType.text = LanguageRead.TextById("Basic_"+(209+equipData.iBodyPartType).ToString());
			}
			UILabel equipGradeBg = container2.transform.FindChild("ContainBg/GradeBg/Name").GetComponent<UILabel>();
			if(equipGradeBg != null) {
				equipGradeBg.text = LanguageRead.TextById("Basic_201");
			}
			UILabel equipGradeValue = container2.transform.FindChild("ContainBg/GradeBg/Value").GetComponent<UILabel>();
			if(equipGradeValue != null) {
				equipGradeValue.text = equipData.iScore.ToString();
			}
			UILabel equipNameLabel = container2.transform.FindChild("ContainBg/EquipName").GetComponent<UILabel>();
			if(null != equipNameLabel) {
				equipNameLabel.text = Singleton<GameData>.Instance.itemQualityFontColor[equipData.iQuality-1] + equipData.strName;
			}
			UILabel equipStrenLevelLabel = container2.transform.FindChild("ContainBg/StrenLv").GetComponent<UILabel>();
			if(null != equipStrenLevelLabel) { equipStrenLevelLabel.text = "+" + equipData.iStrenLv.ToString(); }
			string mainAttrStr = string.Empty;
			string mainAttrValueStr = string.Empty;
			// A positive second main attribute ID switches to range display: the fixed Basic_209
			// label with "[min-max]". Otherwise, the first ID's name is looked up in the attribute
			// dictionary and a single value is shown.
			if(equipData.iMainAttrId2 > 0) {
				mainAttrStr = LanguageRead.TextById("Basic_209");
				mainAttrValueStr = "[" + equipData.iMainAttrId1Val + "-" + equipData.iMainAttrId2Val + "]";
			}
			else {
				Dictionary<int, AttrData> attrDictionary = Singleton<GameData>.Instance.attrDictionary;
				mainAttrStr = LanguageRead.TextById(attrDictionary[equipData.iMainAttrId1].strAttrName);
				mainAttrValueStr = equipData.iMainAttrId1Val.ToString();
			}
			UILabel mainAttrNameLabel = container2.transform.FindChild("ContainBg/MainBg/MainName").GetComponent<UILabel>();
			if(null != mainAttrNameLabel) { mainAttrNameLabel.text = mainAttrStr; }
			UILabel mainAttrValueLabel = container2.transform.FindChild("ContainBg/MainBg/MainValue").GetComponent<UILabel>();
			if(null != mainAttrValueLabel) { mainAttrValueLabel.text = mainAttrValueStr; }
			// Strength, agility, intellect and stamina are checked in that fixed order, and only
			// positive values are kept. This packs them into parallel lists with no gaps.
			List<string> attrNameList = new List<string>();
			attrNameList.Clear();
			List<int> attrValueList = new List<int>();
			attrValueList.Clear();
			int strValue = 0;
			strValue = equipData.iSTRValue;
			if(strValue > 0) {
				attrValueList.Add(strValue);
				attrNameList.Add(LanguageRead.TextById("Basic_1"));
			}
            int agiValue = 0;
			agiValue = equipData.iAGIValue;
			if(agiValue > 0) {
				attrValueList.Add(agiValue);
				attrNameList.Add(LanguageRead.TextById("Basic_2"));
			}
            int intValue = 0;
			intValue = equipData.iINTValue;
			if(intValue > 0) {
				attrValueList.Add(intValue);
				attrNameList.Add(LanguageRead.TextById("Basic_3"));
			}
            int staValue = 0;
			staValue = equipData.iSTAValue;
			if(staValue > 0) {
				attrValueList.Add(staValue);
				attrNameList.Add(LanguageRead.TextById("Basic_4"));
			}
			
			// Rows 1 to 4 take the packed lists in order, and rows beyond the count are hidden.
			// For example, AGI 12 and STA 5 fill Text1/Value1 and Text2/Value2 and hide rows 3 and
			// 4.
			for(int i=1; i<5; i++) {
				UILabel attrNameLabel = container2.transform.FindChild("ContainBg/Text"+i).GetComponent<UILabel>();
				UILabel attrValueLabel = container2.transform.FindChild("ContainBg/Value"+i).GetComponent<UILabel>();
				if(i > attrValueList.Count) {
					attrNameLabel.gameObject.SetActive(false);
					attrValueLabel.gameObject.SetActive(false);
				}
				else {
					// Both name and value are prefixed with the quality font color, so the stats
					// match the item name's color.
					attrNameLabel.text = Singleton<GameData>.Instance.itemQualityFontColor[equipData.iQuality-1] + attrNameList[i-1];
					attrValueLabel.text = Singleton<GameData>.Instance.itemQualityFontColor[equipData.iQuality-1] + "+" + attrValueList[i-1];
				}
			}
		}
	}
}
