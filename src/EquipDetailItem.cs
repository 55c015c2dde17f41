/*
 * Drives one row of an equipment detail panel. Callers fill the row through the set* methods, and
 * each one shows or hides a widget and, when shown, writes its text, sprite or count. Clicks are
 * forwarded to Action callbacks stored by setUnSealBtn and setRefreshBtn. Pressing the tips button
 * builds a level tooltip from the soul record of the body type last passed to setTipsBtn, and
 * releasing it hides the tooltip. The soul record comes from the player's own list when
 * GameData.equipSign is 1 and from friend data when it is 2.
 */
using UnityEngine;
using OBRANOR;
using LitJson;
using OBRANOR.Config;

/// <summary>
/// Public GameObject fields are wired in the editor. Awake dereferences m_oTipsBtn, m_oUnSealBtn,
/// m_oRefreshBtn and m_oUnSealItem, so those four must be assigned before the object wakes.
/// </summary>
public class EquipDetailItem : MonoBehaviour {
	public GameObject m_oTitleLabel;
	public GameObject m_oImg;
	public GameObject m_oText1Label;
	public GameObject m_oText2Label;
	public GameObject m_oText3Label;
	public GameObject m_oText4Label;
	public GameObject m_oValue1Label;
	public GameObject m_oValue2Label;
	public GameObject m_oValue3Label;
	public GameObject m_oValue4Label;
	public GameObject m_oValue5Label;
	public GameObject m_oTipsBtn;
	public GameObject m_oTipBtn2;
	public GameObject m_oUnSealBtn;
	public GameObject m_oRefreshBtn;
	public GameObject m_oUnSealCost;
	public GameObject m_oUnSealItem;
	public GameObject m_oUnSealLabel;
	public GameObject m_oStarGrid;
	public GameObject m_oTips1;
	public GameObject m_oTips2;
	public GameObject m_oTips3;
	
	/// <summary>
	/// Body type used by ShowTips both as the index into the player's soul list and as the hundreds
	/// part of the soul config id. It is set only through setTipsBtn, so that call has to come
	/// before the button is pressed.
	/// </summary>
	byte m_iBodyType = 0;
	System.Action ClickUnSeal;
	System.Action ClickRefresh;
	/// <summary>
	/// Shared by setUnSealBtn and setRefreshBtn, so whichever of the two runs last decides what a
	/// click on the cost icon invokes.
	/// </summary>
	System.Action ClickItem;
	
	void Awake(){
		// onPress fires with true on press and false on release, so the tooltip stays up only
		// while the button is held.
		UIEventListener.Get(m_oTipsBtn).onPress = OnButtonPress;
		UIEventListener.Get(m_oUnSealBtn).onClick = OnClickUnSeal;
		UIEventListener.Get(m_oRefreshBtn).onClick = OnClickRefresh;
		UIEventListener.Get(m_oUnSealItem).onClick = OnClickUnSealItem;
	}
	//点击消耗图标
	private void OnClickUnSealItem(GameObject go){
		// Null when no callback was given or after ResetItemDetails, and then the click does
		// nothing.
		if(null != ClickItem)
			ClickItem();
	}
	//点击
	private void OnClickUnSeal(GameObject go){
		if(null != ClickUnSeal)
			ClickUnSeal();
	}
	
	private void OnClickRefresh(GameObject go){
		if(null != ClickRefresh)
			ClickRefresh();
	}
	
	private void OnButtonPress(GameObject go,bool state){
		if(state){
			ShowTips();
		}
		else{
			HideTips();
		}
	}
	
	/// <summary>
	/// Active state follows showSign, and the text is written only when shown, so a hidden title
	/// keeps its previous text.
	/// </summary>
	public void setTitleLabel(bool showSign,string text){
		m_oTitleLabel.SetActive(showSign);
		if(showSign){
			m_oTitleLabel.GetComponent<UILabel>().text = text;
		}
	}
	
	public void setImg(bool showSign,string spriteName){
		m_oImg.SetActive(showSign);
		if(showSign){
			m_oImg.GetComponent<UISprite>().spriteName = spriteName;
		}
	}
	
	public void setText1Label(bool showSign,string text){
		m_oText1Label.SetActive(showSign);
		if(showSign){
			m_oText1Label.GetComponent<UILabel>().text = text;
		}
	}
	
	public void setText2Label(bool showSign,string text){
		m_oText2Label.SetActive(showSign);
		if(showSign){
			m_oText2Label.GetComponent<UILabel>().text = text;
		}
	}
	
	public void setText3Label(bool showSign,string text){
		m_oText3Label.SetActive(showSign);
		if(showSign){
			m_oText3Label.GetComponent<UILabel>().text = text;
		}
	}
	
	public void setText4Label(bool showSign,string text){
		m_oText4Label.SetActive(showSign);
		if(showSign){
			m_oText4Label.GetComponent<UILabel>().text = text;
		}
	}
	
	public void setValue1Label(bool showSign,string text){
		m_oValue1Label.SetActive(showSign);
			m_oValue1Label.GetComponent<UILabel>().text = text;
	}
	
	public void setValue2Label(bool showSign,string text){
		m_oValue2Label.SetActive(showSign);
		if(showSign){
			m_oValue2Label.GetComponent<UILabel>().text = text;
		}
	}
	
	public void setValue3Label(bool showSign,string text){
		m_oValue3Label.SetActive(showSign);
		if(showSign){
			m_oValue3Label.GetComponent<UILabel>().text = text;
		}
	}
	
	public void setValue4Label(bool showSign,string text){
		m_oValue4Label.SetActive(showSign);
		if(showSign){
			m_oValue4Label.GetComponent<UILabel>().text = text;
		}
	}
	
	public void setValue5Label(bool showSign,string text){
		m_oValue5Label.SetActive(showSign);
		if(showSign){
			// The text lives on a child named Value5Label rather than on m_oValue5Label itself, so
			// renaming that child makes FindChild return null.
			Transform child = m_oValue5Label.transform.FindChild("Value5Label");
			child.gameObject.GetComponent<UILabel>().text = text;
		}
	}
	
	public void setTipsBtn(bool showSign,byte bodyType){
		m_oTipsBtn.SetActive(showSign);
		m_iBodyType = bodyType;
	}
	
	public void setTipsBtn2(bool showSign,int itemnum){
		m_oTipBtn2.SetActive(showSign);
		// The count goes to the WindowTipButton on the child named TipsBtn2, and it is written
		// even when the button is hidden.
		m_oTipBtn2.transform.FindChild("TipsBtn2").gameObject.GetComponent<WindowTipButton>().itemnum = itemnum;
	}
	
	public void setUnSealBtn(bool showSign,System.Action unseal,System.Action showdetail){
		m_oUnSealBtn.SetActive(showSign);
		ClickUnSeal = unseal;
		ClickItem = showdetail;
	}
	
	public void setRefreshBtn(bool showSign,System.Action refresh,System.Action showdetail){
		m_oRefreshBtn.SetActive(showSign);
		ClickRefresh = refresh;
		ClickItem = showdetail;
	}
	
	/// <summary>
	/// Shows owned/required wrapped in NGUI colour tags: green when own reaches cost and red
	/// otherwise. For example, own 3 and cost 5 give "[ff0000]3/5", while own 5 and cost 5 give
	/// "[00ff00]5/5". The label is updated even when showSign is false.
	/// </summary>
	public void setUnSealCost(bool showSign,int cost,int own){
		m_oUnSealCost.SetActive(showSign);
		string costText = own.ToString() + "/" + cost.ToString();
		if(own >= cost)
			costText = "[00ff00]" + costText;
		else
			costText = "[ff0000]" + costText;
		m_oUnSealLabel.GetComponent<UILabel>().text = costText;
	}
	
	public void setStarNum(bool showSign,int num){
		m_oStarGrid.SetActive(showSign);
		if(!showSign)
			return;
		// Passing true includes inactive objects, and index 0 is the grid's own transform, which
		// is why the loop skips it. All descendants are counted, not just direct children. With
		// num 3, entries 1 to 3 are turned on and all later ones off, and num 0 or less hides
		// every star.
		Transform[] trans = m_oStarGrid.GetComponentsInChildren<Transform>(true);
		for (int i = 0;i < trans.Length;i++){
			if(0 == i)
				continue;
			if(i <= num){
				trans[i].gameObject.SetActive(true);
			}
			else{
				trans[i].gameObject.SetActive(false);
			}
		}
	}
	
	void ShowTips(){
		//重置
		m_oTips1.SetActive(false);
		m_oTips2.SetActive(false);
		m_oTips3.SetActive(false);
		EquipSoulData temp_data = null;
		// With equipSign 1 the record is indexed by m_iBodyType in the player's list, and with 2
		// it is looked up by body type in friend data.
		if (Singleton<GameData>.Instance.equipSign == 1) {
			temp_data = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[m_iBodyType];
		} else if (Singleton<GameData>.Instance.equipSign == 2) {
			temp_data = Singleton<GameData>.Instance.friendData.FindEquipSoulData (m_iBodyType);
		}
		
		//当前等级配置
		int cfgId = m_iBodyType*100 + temp_data.lv;
		R2CfgSoul soulData = R2ConfigBase<int, R2CfgSoul>.dataMap.Get(cfgId);
		//结算等级配置
		int cfgId1 = m_iBodyType*100 + temp_data.reallyLv;
		R2CfgSoul soulData1 = R2ConfigBase<int, R2CfgSoul>.dataMap.Get(cfgId1);
		//主属性
		string mainAttr1 = AttrData.GetAttName((AttrEnum)soulData.mainAttrID1);
		string mainAttr2 = AttrData.GetAttName((AttrEnum)soulData.mainAttrID2);
		
		// Three cases pick the frame. reallyLv 0 shows only the current level in Frame1. A
		// reallyLv between 0 and lv shows the settled level on top and the current level below in
		// Frame2. reallyLv at or above lv shows the settled level alone in Frame3. For example, lv
		// 6 with reallyLv 4 takes the middle case.
		if (0 == temp_data.reallyLv) {
			m_oTips1.SetActive(true);
			// Tooltip labels are found by path under the tips button's transform. A renamed child
			// in the prefab makes FindChild return null, and the GetComponent call after it then
			// throws.
			UILabel cap1 = m_oTipsBtn.transform.FindChild("Frame1/Label").GetComponent<UILabel>();
			string temp_text1 = LanguageRead.TextById("soul1015");
			temp_text1 = string.Format(temp_text1,temp_data.lv);
			cap1.text = temp_text1;

			UILabel m_oAttr11Label = m_oTipsBtn.transform.FindChild("Frame1/Atrr1Name").GetComponent<UILabel>() as UILabel;
			m_oAttr11Label.text = mainAttr1;
			string value11 = string.Empty;
			AttrEnum attrId1 = (AttrEnum)soulData.mainAttrID1;
			// The three PEN attributes show the raw difference between value and fixed value.
			// Every other attribute is scaled by 100 and given a percent sign, so 0.5 minus 0.25
			// shows "+25%".
			if (attrId1 == AttrEnum.ATTR_ARM_PEN 
			    || attrId1 == AttrEnum.ATTR_PR_PEN
			    || attrId1 == AttrEnum.ATTR_MR_PEN)
			{
				value11 = "+" + (soulData.mainAttrVal1 - soulData.mainAttrFixedVal1);
			}
			else
			{
				value11 = "+" + (soulData.mainAttrVal1 - soulData.mainAttrFixedVal1) * 100f + "%";
			}
			UILabel m_oAttr12Label = m_oTipsBtn.transform.FindChild("Frame1/Atrr1Value").GetComponent<UILabel>() as UILabel;
			m_oAttr12Label.text = value11;
			
			UILabel m_oAttr21Label = m_oTipsBtn.transform.FindChild("Frame1/Atrr2Name").GetComponent<UILabel>() as UILabel;
			UILabel m_oAttr22Label = m_oTipsBtn.transform.FindChild("Frame1/Atrr2Value").GetComponent<UILabel>() as UILabel;
			// isDoubleAttr 0 hides the second attribute row and 1 shows it, while any other value
			// leaves the row's active state as it was.
			if (0 == temp_data.isDoubleAttr) {
				m_oAttr21Label.gameObject.SetActive(false);
				m_oAttr22Label.gameObject.SetActive(false);
			} else if (1 == temp_data.isDoubleAttr) {
				m_oAttr21Label.gameObject.SetActive(true);
				m_oAttr22Label.gameObject.SetActive(true);
				m_oAttr21Label.text = mainAttr2;
				string value21 = string.Empty;
				AttrEnum attrId2 = (AttrEnum)soulData.mainAttrID2;
				if (attrId2 == AttrEnum.ATTR_ARM_PEN 
				    || attrId2 == AttrEnum.ATTR_PR_PEN
				    || attrId2 == AttrEnum.ATTR_MR_PEN)
				{
					value21 = "+" + (soulData.mainAttrVal2 - soulData.mainAttrFixedVal2);
				}
				else
				{
					value21 = "+" + (soulData.mainAttrVal2 - soulData.mainAttrFixedVal2) * 100f + "%";
				}
				m_oAttr22Label.text = value21;
			}
		} else if (0 < temp_data.reallyLv 
		           && temp_data.reallyLv < temp_data.lv) {
			// The top half reads its values from the reallyLv record and the bottom half from the
			// lv record.
			m_oTips2.SetActive(true);
			UILabel cap21 = m_oTipsBtn.transform.FindChild("Frame2/Top/Label").GetComponent<UILabel>();
			string temp_text21 = LanguageRead.TextById("soul1016");
			temp_text21 = string.Format(temp_text21,temp_data.reallyLv);
			cap21.text = temp_text21;
			
			UILabel m_oAttr211Label = m_oTipsBtn.transform.FindChild("Frame2/Top/Atrr1Name").GetComponent<UILabel>() as UILabel;
			m_oAttr211Label.text = mainAttr1;
			string value211 = string.Empty;
			AttrEnum attrId21 = (AttrEnum)soulData1.mainAttrID1;
			if (attrId21 == AttrEnum.ATTR_ARM_PEN 
			    || attrId21 == AttrEnum.ATTR_PR_PEN
			    || attrId21 == AttrEnum.ATTR_MR_PEN)
			{
				value211 = "+" + (soulData1.mainAttrVal1 - soulData1.mainAttrFixedVal1);
			}
			else
			{
				value211 = "+" + (soulData1.mainAttrVal1 - soulData1.mainAttrFixedVal1) * 100f + "%";
			}
			UILabel m_oAttr212Label = m_oTipsBtn.transform.FindChild("Frame2/Top/Atrr1Value").GetComponent<UILabel>() as UILabel;
			m_oAttr212Label.text = value211;
			
			UILabel m_oAttr221Label = m_oTipsBtn.transform.FindChild("Frame2/Top/Atrr2Name").GetComponent<UILabel>() as UILabel;
			UILabel m_oAttr222Label = m_oTipsBtn.transform.FindChild("Frame2/Top/Atrr2Value").GetComponent<UILabel>() as UILabel;
			if (0 == temp_data.isDoubleAttr) {
				m_oAttr221Label.gameObject.SetActive(false);
				m_oAttr222Label.gameObject.SetActive(false);
			} else if (1 == temp_data.isDoubleAttr) {
				m_oAttr221Label.gameObject.SetActive(true);
				m_oAttr222Label.gameObject.SetActive(true);
				m_oAttr221Label.text = mainAttr2;
				string value221 = string.Empty;
				AttrEnum attrId22 = (AttrEnum)soulData1.mainAttrID2;
				if (attrId22 == AttrEnum.ATTR_ARM_PEN 
				    || attrId22 == AttrEnum.ATTR_PR_PEN
				    || attrId22 == AttrEnum.ATTR_MR_PEN)
				{
					value221 = "+" + (soulData1.mainAttrVal2 - soulData1.mainAttrFixedVal2);
				}
				else
				{
					value221 = "+" + (soulData1.mainAttrVal2 - soulData1.mainAttrFixedVal2) * 100f + "%";
				}
				m_oAttr222Label.text = value221;
			}
			
			UILabel cap22 = m_oTipsBtn.transform.FindChild("Frame2/Bottom/Label").GetComponent<UILabel>();
			string temp_text22 = LanguageRead.TextById("soul1015");
			temp_text22 = string.Format(temp_text22,temp_data.lv);
			cap22.text = temp_text22;
			
			UILabel m_oAttr231Label = m_oTipsBtn.transform.FindChild("Frame2/Bottom/Atrr1Name").GetComponent<UILabel>() as UILabel;
			m_oAttr231Label.text = mainAttr1;
			string value231 = string.Empty;
			AttrEnum attrId23 = (AttrEnum)soulData.mainAttrID1;
			if (attrId23 == AttrEnum.ATTR_ARM_PEN 
			    || attrId23 == AttrEnum.ATTR_PR_PEN
			    || attrId23 == AttrEnum.ATTR_MR_PEN)
			{
				value231 = "+" + (soulData.mainAttrVal1 - soulData.mainAttrFixedVal1);
			}
			else
			{
				value231 = "+" + (soulData.mainAttrVal1 - soulData.mainAttrFixedVal1) * 100f + "%";
			}
			UILabel m_oAttr232Label = m_oTipsBtn.transform.FindChild("Frame2/Bottom/Atrr1Value").GetComponent<UILabel>() as UILabel;
			m_oAttr232Label.text = value231;
			
			UILabel m_oAttr241Label = m_oTipsBtn.transform.FindChild("Frame2/Bottom/Atrr2Name").GetComponent<UILabel>() as UILabel;
			UILabel m_oAttr242Label = m_oTipsBtn.transform.FindChild("Frame2/Bottom/Atrr2Value").GetComponent<UILabel>() as UILabel;
			if (0 == temp_data.isDoubleAttr) {
				m_oAttr241Label.gameObject.SetActive(false);
				m_oAttr242Label.gameObject.SetActive(false);
			} else if (1 == temp_data.isDoubleAttr) {
				m_oAttr241Label.gameObject.SetActive(true);
				m_oAttr242Label.gameObject.SetActive(true);
				m_oAttr241Label.text = mainAttr2;
				string value241 = string.Empty;
				AttrEnum attrId24 = (AttrEnum)soulData.mainAttrID2;
				if (attrId24 == AttrEnum.ATTR_ARM_PEN 
				    || attrId24 == AttrEnum.ATTR_PR_PEN
				    || attrId24 == AttrEnum.ATTR_MR_PEN)
				{
					value241 = "+" + (soulData.mainAttrVal2 - soulData.mainAttrFixedVal2);
				}
				else
				{
					value241 = "+" + (soulData.mainAttrVal2 - soulData.mainAttrFixedVal2) * 100f + "%";
				}
				m_oAttr242Label.text = value241;
			}
		} else if (temp_data.reallyLv >= temp_data.lv) {
			// Values in this frame come from the reallyLv record, since the settled level has
			// reached the current one.
			m_oTips3.SetActive(true);
			UILabel cap2 = m_oTipsBtn.transform.FindChild("Frame3/Label").GetComponent<UILabel>();
			string temp_text2 = LanguageRead.TextById("soul1016");
			temp_text2 = string.Format(temp_text2,temp_data.reallyLv);
			cap2.text = temp_text2;

			UILabel m_oAttr11Label = m_oTipsBtn.transform.FindChild("Frame3/Atrr1Name").GetComponent<UILabel>() as UILabel;
			m_oAttr11Label.text = mainAttr1;
			string value11 = string.Empty;
			AttrEnum attrId1 = (AttrEnum)soulData1.mainAttrID1;
			if (attrId1 == AttrEnum.ATTR_ARM_PEN 
			    || attrId1 == AttrEnum.ATTR_PR_PEN
			    || attrId1 == AttrEnum.ATTR_MR_PEN)
			{
				value11 = "+" + (soulData1.mainAttrVal1 - soulData1.mainAttrFixedVal1);
			}
			else
			{
				value11 = "+" + (soulData1.mainAttrVal1 - soulData1.mainAttrFixedVal1) * 100f + "%";
			}
			UILabel m_oAttr12Label = m_oTipsBtn.transform.FindChild("Frame3/Atrr1Value").GetComponent<UILabel>() as UILabel;
			m_oAttr12Label.text = value11;
			
			UILabel m_oAttr21Label = m_oTipsBtn.transform.FindChild("Frame3/Atrr2Name").GetComponent<UILabel>() as UILabel;
			UILabel m_oAttr22Label = m_oTipsBtn.transform.FindChild("Frame3/Atrr2Value").GetComponent<UILabel>() as UILabel;
			if (0 == temp_data.isDoubleAttr) {
				m_oAttr21Label.gameObject.SetActive(false);
				m_oAttr22Label.gameObject.SetActive(false);
			} else if (1 == temp_data.isDoubleAttr) {
				m_oAttr21Label.gameObject.SetActive(true);
				m_oAttr22Label.gameObject.SetActive(true);
				m_oAttr21Label.text = mainAttr2;
				string value21 = string.Empty;
				AttrEnum attrId2 = (AttrEnum)soulData1.mainAttrID2;
				if (attrId2 == AttrEnum.ATTR_ARM_PEN 
				    || attrId2 == AttrEnum.ATTR_PR_PEN
				    || attrId2 == AttrEnum.ATTR_MR_PEN)
				{
					value21 = "+" + (soulData1.mainAttrVal2 - soulData1.mainAttrFixedVal2);
				}
				else
				{
					value21 = "+" + (soulData1.mainAttrVal2 - soulData1.mainAttrFixedVal2) * 100f + "%";
				}
				m_oAttr22Label.text = value21;
			}
			
			UILabel cap3 = m_oTipsBtn.transform.FindChild("Frame3/Label2").GetComponent<UILabel>();
			string temp_text3 = string.Empty;
			// Compares lv with the entry count of the R2CfgSoulRes table minus one to choose
			// between two texts. With 31 entries, lv 30 gets soul1018 and any other lv gets
			// soul1017.
			int dictLen = R2ConfigBase<int, R2CfgSoulRes>.dataMap.Count - 1;
			if (temp_data.lv == dictLen) {
				temp_text3 = LanguageRead.TextById("soul1018");
			} else {
				temp_text3 = LanguageRead.TextById("soul1017");
			}
			cap3.text = temp_text3;
		}
	}
	
	/// <summary>
	/// Runs on release and hides all three frames without touching their labels, so the next press
	/// rebuilds them.
	/// </summary>
	void HideTips(){
		m_oTips1.SetActive(false);
		m_oTips2.SetActive(false);
		m_oTips3.SetActive(false);
	}
	
	/// <summary>
	/// Hides every widget, and the null arguments to setUnSealBtn and setRefreshBtn clear all three
	/// click callbacks. setTipsBtn also sets the stored body type back to 0, and the cost and
	/// tips-count values are rewritten with zeros even though they stay hidden.
	/// </summary>
	public void ResetItemDetails(){
		setTitleLabel(false,string.Empty);
		setImg(false,string.Empty);
		setText1Label(false,string.Empty);
		setText2Label(false,string.Empty);
		setText3Label(false,string.Empty);
		setText4Label(false,string.Empty);
		setValue1Label(false,string.Empty);
		setValue2Label(false,string.Empty);
		setValue3Label(false,string.Empty);
		setValue4Label(false,string.Empty);
		setValue5Label(false,string.Empty);
		setTipsBtn(false,0);
		setTipsBtn2(false,0);
		setUnSealBtn(false,null,null);
		setRefreshBtn(false,null,null);
		setUnSealCost(false,0,0);
		setStarNum(false,0);
	}
}
