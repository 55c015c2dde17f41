/*
 * Smelting confirmation dialog. ShowUI adds up the configured lvExpr for every equipped soul's
 * level and shows 70% and 100% of the total, and it refreshes on UpdateSoul while enabled. The
 * confirm button sends reset mode 0 when Tab1 is on, or mode 1 when it is off and the player has
 * enough diamonds, then closes the window.
 */
using System.Collections.Generic;
using UnityEngine;
using OBRANOR;

public class SoulResetWindow : WindowBase {
    public UILabel m_oLabel1;           // 镕炼消耗紫晶显示
    public UILabel m_oLabel2;           // 镕炼消返回紫晶显示
    private int m_iSumNum = 0;

    private void Awake() {

    }

    // Use this for initialization
    void Start() {
        this.ShowUI();
    }

    void OnEnable() {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);
    }

    void OnDisable() {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);
    }

    public override void doDestroy() {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);
    }

    private void UpdateSoulUIHandel(params object[] par) {
        this.ShowUI();
    }

    void ShowUI() {
        // Cleared first so each refresh recomputes the total instead of adding to the last one;
        // the confirm button reads this value.
        m_iSumNum = 0;
        Dictionary<int, OBRANOR.Config.R2CfgSoulRes> dataMap = OBRANOR.Config.R2CfgSoulRes.dataMap;
        //已激活的
        Dictionary<byte, EquipSoulData> dictEquipSoulData = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData;
        foreach (var equipSoulData in dictEquipSoulData.Values) {
            byte newLv = equipSoulData.lv;
            int costNum = dataMap.Get((int)newLv).lvExpr;
            //镕炼返回的紫晶数
            m_iSumNum += costNum;
        }
        // The 70% figure rounds up: a total of 15 gives 10.5, shown as 11.
        m_oLabel1.text = ((int)Mathf.Ceil(m_iSumNum * 0.7f)).ToString() + "(70%)";
        m_oLabel2.text = m_iSumNum.ToString() + "(100%)";
    }

    public override void buttonEventBase(GameObject go) {
        base.buttonEventBase(go);
        string buttonName = go.name;
        if (buttonName == "ConfirmBtn") {
            // With nothing to smelt, a tip is shown and the window closes without sending a
            // request.
            if (m_iSumNum == 0) {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("tips1004"), R2Color.red);
                Singleton<UIManager>.Instance.removeWindowByName(this.gameObject.name);
                return;
            }
            UIToggle toggle = this.transform.FindChild("Tab1").GetComponent<UIToggle>();
            bool tab1State = toggle.value;
            if (tab1State) {
                //只镕炼勾选状态下未升级的            
                Singleton<EquipLogic>.Instance.SendSoulReset(0);
                Singleton<UIManager>.Instance.removeWindowByName(this.gameObject.name);
            }
            else {
                //全部镕炼勾选状态下的魂器
                if (Singleton<GameData>.Instance.playerData.iDiamond >= GameData.soulResetNeedNum) {
                    Singleton<EquipLogic>.Instance.SendSoulReset(1);
                    Singleton<UIManager>.Instance.removeWindowByName(this.gameObject.name);
                }
                else
                    Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
            }
        }
    }
}
