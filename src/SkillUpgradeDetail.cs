/*
 * Compares a skill's current level with its next level in an upgrade popup, and sends the upgrade
 * request. Show stores the skill and activates the popup. Activation registers for upgrade-success
 * events, and each such event redraws the stored skill. The listener is removed on disable and on
 * destroy. When no config row exists for the next level, only the max-level style is shown.
 */
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class SkillUpgradeDetail : MonoBehaviour
{
    public UILabel CurSkllName;
    public UILabel CurSkillLv;
    public UILabel CurSkillMP;
    public UILabel CurSkilldes;
    public UISprite curSkillIcon;
    
    public UILabel NextSkllName;
    public UILabel NextSkillLv;
    public UILabel NextSkillMP;
    public UILabel NextSkilldes;
    public UISprite NextSkillIcon;   
    
    public UILabel ExpLable;
    public UIButton CloseBtn;
    public UIButton UpgradeBtn;

    public SkillInfo_detail mskill;

    public GameObject NormalStyle;
    public GameObject MaxLvStyle;

    void Awake()
    {
        EventDelegate.Add(UpgradeBtn.onClick,OnUpgradeClick);
        EventDelegate.Add(CloseBtn.onClick,OnCloseClick);            
    }        
    
    void OnEnable()
    {
        EventManager.Instance.RegisterEvent(EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuccess);
    }

    void OnSkillUpgradeSuccess(params object[] par)
    {
        // Redraws from the stored skill, so this relies on that skill object carrying the new
        // level.
        Show(mskill);
    }
    
    void OnDisable()
    {
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuccess);
    }
    
 
    void OnDestroy()
    {
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuccess);
    }
    
    void OnUpgradeClick()
    {
        SkillLogic.Instance.RequestSkillUpgrade(mskill.skillID);
    }
    
    void OnCloseClick()
    {
        gameObject.SetActive(false);
    }

    public void Show(SkillInfo_detail skill)
    {
        mskill = skill;
        gameObject.SetActive(true);
        
        curSkillIcon.spriteName = skill.skillBase.skillIcon;
        CurSkillLv.text = LanguageRead.TextById("Basic_302") + skill.level ;
        CurSkllName.text = LanguageRead.TextById(skill.skillBase.lanNameID);

        // The config key is skillId*100 + level. For example, skill 7 at level 2 reads 702.
        var curSkillLevelcfg = R2CfgSkillLevel.dataMap.Get(skill.skillBase.skillId * 100 + skill.level);
        CurSkillMP.text = LanguageRead.TextById("Basic_278") + curSkillLevelcfg.mp;
            
        CurSkilldes.text = LanguageRead.TextById(curSkillLevelcfg.lanDescID);
        
        R2CfgSkillLevel nextSkillLevelcfg;
        // A missing row for level+1 marks the skill as being at max level.
        if (R2CfgSkillLevel.dataMap.TryGetValue(skill.skillBase.skillId* 100 + skill.level + 1, out nextSkillLevelcfg))
        {
            NormalStyle.SetActive(true);
            MaxLvStyle.SetActive(false);

            NextSkillIcon.spriteName = skill.skillBase.skillIcon;
            NextSkillLv.text = LanguageRead.TextById("Basic_302") + (skill.level + 1);

            NextSkllName.text = LanguageRead.TextById(skill.skillBase.lanNameID);
            NextSkillMP.text = LanguageRead.TextById("Basic_278") + (nextSkillLevelcfg.mp > 1 || nextSkillLevelcfg.mp == 0 ? nextSkillLevelcfg.mp.ToString() : nextSkillLevelcfg.mp * 100 + "%");
            NextSkilldes.text = LanguageRead.TextById(nextSkillLevelcfg.lanDescID);

            // The experience amount turns red when it is below the current level's upgrade cost,
            // and green when it meets the cost.
            R2Color mycolor = Singleton<GameData>.Instance.playerData.SkillExp < curSkillLevelcfg.resUpgrade ? R2Color.red : R2Color.green;
            string mystr = ColorUtil.SetTextColor(Singleton<GameData>.Instance.playerData.SkillExp.ToString(), mycolor);

            ExpLable.gameObject.SetActive(true);
            ExpLable.text = LanguageRead.TextById("skillupgrade1004",mystr, curSkillLevelcfg.resUpgrade);
        }
        else
        {
            ExpLable.gameObject.SetActive(false);
            NormalStyle.SetActive(false);
            MaxLvStyle.SetActive(true);           
        }
    
        
    }
}
