/*
 * Shows the options for refreshing an equipment piece's attributes: a repeat count, a currency of
 * gold or diamond, and a set of attribute toggles limited to maxAttr checked at once. Awake loads
 * the piece chosen through GameData.itemGuid. Start hooks the inspector-set delegates to every
 * toggle and draws the window once. UIShow redraws the cost line, the attribute layout and the
 * covers that block further choices. Confirm checks funds and the attribute choice, sends the
 * refresh request and closes the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeftNumsWindow : WindowBase 
{
	public List<UIToggle> defTimeToggles;
	public List<UIToggle> defTypeToggles;
	public List<UIToggle> defAttrToggles;
	public UIGrid attrGrid;
	public List<GameObject> defAttrCover;
	public int maxAttr;
	
	private int m_equipID;
	private EquipBagData m_equipBagData;
	
	public EventDelegate OnDefTimeChange;
	public EventDelegate OnDefTypeChange;
	public EventDelegate OnDefAttrChange;
	
	public int[] m_attrChoose = new int[4];	
	/// <summary>
	/// The first checked toggle decides: index 0 means gold, index 1 means diamond, and any other
	/// index, or no checked toggle, falls back to gold.
	/// </summary>
	public DefType defType {
		get {
			for(int i=0; i<defTypeToggles.Count; i++) {
				if(defTypeToggles[i].value) {
					switch(i) {
					case 0:
						return DefType.DefType_gold;
					case 1:
						return DefType.DefType_diamond;
					default:
						return DefType.DefType_gold;
					}
				}
			}
			return DefType.DefType_gold;
		}
		set {
			switch(value) {
			case DefType.DefType_gold:
				defTypeToggles[0].Set(true);
				break;
			case DefType.DefType_diamond:
				defTypeToggles[1].Set(true);
				break;
			}
		}
	}
	/// <summary>
	/// Counts the checked attribute toggles; once the count reaches maxAttr, UIShow covers the
	/// unchecked ones.
	/// </summary>
	private bool isAttrMax {
		get {
            int attrCount = defAttrToggles.FindAll( e => {bool b = true; return e.value == b; }).Count; 
			return attrCount >= maxAttr;
		}
	}
	private bool AttrChoose {
		get {
            int attrCount = defAttrToggles.FindAll(e => { bool b = true; return e.value == b; }).Count; 
			return attrCount > 0;
		}
	}
	
	private bool m_bJinbiSign {
		get {
			// Gold cost is equipment level × 1000 × count. For example, level 30 at 50 times costs
			// 1,500,000, and the player's gold must be strictly greater than that.
			return m_equipBagData.iLv*1000*m_defNum < Singleton<GameData>.Instance.playerData.iGold;
		}
	}
	private bool m_bDiamondSign {
		get {
			return 20*m_defNum < Singleton<GameData>.Instance.playerData.iDiamond;
		}
	}
	
	/// <summary>
	/// The first checked time toggle gives 10, 50 or 100 for indexes 0 to 2; any other index, or no
	/// checked toggle, gives 1.
	/// </summary>
	private int m_defNum {
		get {
			for(int i=0; i<defTimeToggles.Count; i++) {
				if(defTimeToggles[i].value) {
					switch(i) {
					case 0:
						return 10;
					case 1:
						return 50;
					case 2:
						return 100;
					default:
						return 1;
					}
				}
			}
			return 1;
		}
	}
	
	void Awake()
	{
		m_equipID = Singleton<GameData>.Instance.itemGuid;
		m_equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[m_equipID];
	}
	
	void Start()
	{
		defTimeToggles.ForEach(e => {
			e.onChange.Add(OnDefTimeChange);
		});
		defTypeToggles.ForEach(e => {
			e.onChange.Add(OnDefTypeChange);
		});
		defAttrToggles.ForEach(e => {
			e.onChange.Add(OnDefAttrChange);
		});
		UIShow();
	}
	
	bool showLock;
	/// <summary>
	/// The lock allows at most one pending redraw. Further changes in the same frame are dropped,
	/// and ResetShowLock redraws once at end of frame and then clears the lock.
	/// </summary>
	public void DefAttrChange()
	{
		if(showLock) {
			return;
		}
		showLock = true;
		StartCoroutine(ResetShowLock());
	}
	public void DefTimeChange()
	{
		if(showLock) {
			return;
		}
		showLock = true;
		StartCoroutine(ResetShowLock());
	}
	public void DefTypeChange()
	{
		if(showLock) {
			return;
		}
		showLock = true;
		StartCoroutine(ResetShowLock());
	}
	
	IEnumerator ResetShowLock()
	{
		yield return new WaitForEndOfFrame();
		UIShow();
		showLock = false;
	}
    /// <summary>
    /// 按键事件处理
    /// </summary>
    /// <param name="go"></param>
	public override void buttonEventBase (GameObject go)
	{
		base.buttonEventBase (go);
        switch (go.name)
        {
            case "Confirm":
            // Funds are checked before attributes, so a player short of currency sees only the
            // funds tip.
            switch (defType) {
                case DefType.DefType_gold:
                    if(!m_bJinbiSign) {
                        Singleton<MsgBoxMgr>.Instance.GoldNotEnouthTips();
                        return;
                    }
                    break;
                case DefType.DefType_diamond:
                    if(!m_bDiamondSign) {
                        Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                        return;
                    }
                    break;
            }
            // Each checked toggle's index is passed to EquipLogic, which adds that attribute's ID
            // to the list.
            List<short> tmpAttrChoose = new List<short>();
            for(int i=0; i<defAttrToggles.Count; i++) {
                if(defAttrToggles[i].value) {
                    Singleton<EquipLogic>.Instance.AddRefreshAttrID(i, tmpAttrChoose);
                }
            }
            if(!AttrChoose) {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipTransform3012"), R2Color.Red);
                return;
            }
            // The count fits in a byte because it is only ever 1, 10, 50 or 100.
            Singleton<EquipLogic>.Instance.SendRefreshAttr(m_equipID, (byte)m_defNum, (byte)defType, tmpAttrChoose);
            Singleton<UIManager>.Instance.removeWindow(this, null);
            break;
        }
	}
	
	public void UIShow()
	{
		string resourceStr = string.Empty;
		string valueStr = string.Empty;
		switch(defType) {
		case DefType.DefType_gold:
			resourceStr = "Gold_s";
			// Builds NGUI colored text "current/needed": red when short, green otherwise. For
			// example, level 20 at 10 times needs 200000, so holding 150000 shows
			// [dd0000]150000[ffffff]/200000.
			int neededJinbi = m_equipBagData.iLv * 1000 * m_defNum;
			long currJinbi = Singleton<GameData>.Instance.playerData.iGold;
			if(neededJinbi > currJinbi) {
				valueStr = "[dd0000]" + currJinbi + "[ffffff]/" + neededJinbi;
			}
			else {
				valueStr = "[00dd1f]" + currJinbi + "[ffffff]/" + neededJinbi;
			}
			break;
		case DefType.DefType_diamond:
			resourceStr = "Diamond_s";
			int neededZhuanshi = 20 * m_defNum;
			long currZhuanshi = Singleton<GameData>.Instance.playerData.iDiamond;
			if(neededZhuanshi > currZhuanshi) {
				valueStr = "[dd0000]" + currZhuanshi + "[ffffff]/" + neededZhuanshi;
			}
			else {
				valueStr = "[00dd1f]" + currZhuanshi + "[ffffff]/" + neededZhuanshi;
			}
			break;
		default:
			break;
		}
		UISprite resourceTyepIcon = transform.FindChild("Type/GoldNumBg/GoldIcon").GetComponent<UISprite>();
		if(null != resourceTyepIcon) { resourceTyepIcon.spriteName = resourceStr; }
		UILabel goldNumLabel = transform.FindChild("Type/GoldNumBg/GoldNum").GetComponent<UILabel>();
		if(null != goldNumLabel) { goldNumLabel.text = valueStr; }
		
		// A toggle is hidden where its m_attrChoose entry is -1. The loop runs over m_attrChoose's
		// four entries, so defAttrToggles needs at least four items.
		for(int i=0; i<m_attrChoose.Length; i++) {
			defAttrToggles[i].gameObject.SetActive(m_attrChoose[i] != -1);
		}
		
		StartCoroutine(ReposAttr());
		
		// At the limit, only unchecked toggles gain a cover, so checked ones can still be
		// unchecked. Below the limit, every cover is removed.
		if(isAttrMax) {
			for(int i=0; i<defAttrToggles.Count; i++) {
				if(!defAttrToggles[i].value) {
					defAttrCover[i].SetActive(true);
				}
			}
		}
		else {
			for(int i=0; i<defAttrToggles.Count; i++) {
				defAttrCover[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Waits until end of frame so the grid lays out after this frame's toggle show and hide
	/// changes.
	/// </summary>
	IEnumerator ReposAttr()
	{
		yield return new WaitForEndOfFrame();
		attrGrid.Reposition();
	}
}
