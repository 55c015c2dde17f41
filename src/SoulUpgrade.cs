/*
 * Soul slot for one body part. partType picks both the player's soul data and the icon config, and
 * ShowUI draws the icon, lock overlay and stars from them. UpdateSoul events redraw the slot while
 * it is enabled, and clicking it opens SoulActiveUpWindow set to this part.
 */
using System;
using UnityEngine;
using OBRANOR;

public class SoulUpgrade : MonoBehaviour {
    public ItemBodyPartType partType;                   // 部位类型
    public UISprite icon;               // ICON
    public GameObject lockBg;           // 未激活背景
    public UISprite star;               // 星星
    public UILabel starNum;             // 星星数量    

    void Awake() {
        UIEventListener.Get(this.gameObject).onClick = ClickCallback;
    }

    // Use this for initialization
    void Start() {
        ShowUI();
    }

    // Update is called once per frame
    void Update() {

    }

    void ClickCallback(GameObject go) {
        Singleton<UIManager>.Instance.openDialogWindow<SoulActiveUpWindow>((c) => {
            c.SetPartType(partType);
        });
    }

    void OnEnable() {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);
    }

    void OnDisable() {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);
    }

    void OnDestroy() {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);
    }

    private void UpdateSoulUIHandel(params object[] par) {
        this.ShowUI();
    }

    void ShowUI() {
        EquipSoulData equipSoulData =null;
        //1 获取魂器数据
        if (Singleton<GameData>.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)partType)) {
            equipSoulData = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[(byte)partType];
        }
        //2 是否激活当前部位魂器
        bool isActive = false;
        // A part counts as active only when it has data and a level above 0; level 0 is treated
        // the same as no data.
        if (equipSoulData == null) {
            isActive = false;
        }
        else {
            if (equipSoulData.lv == 0) {
                isActive = false;
            }
            else {
                isActive = true;
            }
        }
                
        //3 icon加载
        OBRANOR.Config.R2CfgSoulIcon soulIconCfg = OBRANOR.Config.R2CfgSoulIcon.dataMap.Get((int)partType);
        string iconName = String.Empty;        
        if (!isActive) {
            // Inactive parts use icon index 2, while active ones are indexed by isDoubleAttr, so
            // soulIcon needs at least three entries.
            iconName = soulIconCfg.soulIcon[2];
        }
        else {
            iconName = soulIconCfg.soulIcon[(int)equipSoulData.isDoubleAttr];
        }        
        icon.spriteName = iconName;

        //4 遮罩物显隐
        lockBg.SetActive(!isActive);

        //星星和星星数量
        if (isActive) {
            star.gameObject.SetActive(true);
            // Only the values 0 and 1 set a sprite; any other value keeps whatever star sprite was
            // shown before.
            if (equipSoulData.isDoubleAttr == 0) {
                star.spriteName = "Star1";
            }
            else if (equipSoulData.isDoubleAttr == 1) {
                star.spriteName = "Star3";
            }
            // The star count is the soul level, so level 3 shows x3.
            starNum.text = "x" + equipSoulData.lv;
        }else{
            star.gameObject.SetActive(false);
        }
    }
}
