/*
 * Draws one row of the skill-upgrade list. The row shows the lock state, name, level, cost and
 * description. Show stores the skill for the upgrade button, which passes it to the callback set
 * by the owning panel. The icon opens the detail window for the last skill shown while unlocked.
 */
using System;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class SkillUpgradeItem : MonoBehaviour
{
    public GameObject LockGo;
    public UILabel LockedLable;
    public UILabel SkillName;
    public UILabel MP;
    public UILabel DesLable;
    public UILabel Lv;
    public UISprite skillIcon;

    public SkillInfo_detail CurskillInfo;
    public GameObject IcObj;
    public UIButton UpgradeBtn;

    public Action<SkillInfo_detail> callback;
    private SkillInfo_detail curskill;
    void Awake()
    {
        UIEventListener.Get(IcObj).onClick = OnIconClick;
        EventDelegate.Add(UpgradeBtn.onClick,UpgradeBtnClick);
    }
    void UpgradeBtnClick()
    {
        // The callback must be set before a click. SkillUpgradePanel sets it when it creates the
        // row.
        callback(curskill);
    }
    void OnIconClick(GameObject go)
    {
        UIManager.Instance.getWindow<SkillWindow>().ShowSkillDeatilWind(CurskillInfo);
    }

    public void Show(SkillInfo_detail skill)
    {
        curskill = skill;
        // A skill is locked while its open level is above the player's level. Any regenerate level
        // above 0 unlocks every skill.
        var lock_Islock = skill.skillBase.openLv > Singleton<GameData>.Instance.playerData.iLv;
        if (PlayerData.Data.accInfo.regenerateLv > 0)//轮回开启所有技能
        {
            lock_Islock = false;
        }

        LockedLable.text = LanguageRead.TextById(skill.skillBase.lanTextID);
        LockGo.SetActive(lock_Islock);
        Lv.gameObject.SetActive(!lock_Islock);
        
        SkillName.text = LanguageRead.TextById(skill.skillBase.lanNameID);
        // Level 0 reads the level-1 row, so an unlearned skill still shows a description. For
        // example, skill 5 at level 0 gives key 501.
        int desindex = skill.skillID * 100 + Mathf.Max(1,skill.level);
        R2CfgSkillLevel cfg = R2CfgSkillLevel.dataMap.Get(desindex);
        MP.text = LanguageRead.TextById("Basic_278") +( cfg.mp>1||cfg.mp==0?cfg.mp.ToString():cfg.mp*100+"%");
        DesLable.text = LanguageRead.TextById(cfg.lanDescID);
        Lv.text = LanguageRead.TextById("Basic_302") +skill.level;  
        skillIcon.spriteName = skill.skillBase.skillIcon;
        // Only unlocked skills update the icon's target. A locked row keeps whatever was stored
        // before.
        if (!lock_Islock)
        {
            CurskillInfo = skill;
        }
    }
}
