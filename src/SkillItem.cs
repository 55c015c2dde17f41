/*
 * Drives one slot of the skill-loadout grid. A slot shows one of three states: locked, open but
 * empty, or filled with a skill. UpdateUI stores the grid type and slot, which the click handlers
 * later use. Clicking the slot opens the skill chooser, the icon opens the skill detail window,
 * and the up button moves the skill up and sends the new order to the server. After the text is
 * set, a coroutine trims long descriptions to fit the label.
 */
using System.Collections.Generic;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;
using System.Collections;


public class SkillItem : MonoBehaviour
{
    public GameObject Normqal;
    public GameObject None;
    public GameObject Locked;
    public UILabel SkillName;
    public UISprite SkillICon;
    public UILabel SkillDes;
    public UIButton SkillUpBtn;
    public UILabel MPLable;
    public GameObject IsFirstIcon;
    public UILabel NoneSkillLable;
    public UILabel LockedSkillLable;
    public UILabel indexlable;
    public GameObject IcObj;
    public UILabel lvLable; 
    private SkillGridType Curtype;
    private SkillGrid curSkillgrid;
    public bool isopen;
    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = AddSkill;
        UIEventListener.Get(IcObj).onClick = OnIconClick;
        EventDelegate.Add(SkillUpBtn.onClick,OnUpBtnClick);
    }

    void OnIconClick(GameObject go)
    {
        UIManager.Instance.getWindow<SkillWindow>().ShowSkillDeatilWind(curSkillgrid.skillDeatil);
    }

    void OnUpBtnClick()
    {
        // After the local reorder, the IDs of the filled slots are collected in grid order. Empty
        // slots are skipped, so the server gets a packed list.
        Singleton<GameData>.Instance.skillData.SkillUp(Curtype,curSkillgrid.index);
        var skillgridlist = Singleton<GameData>.Instance.skillData.GetSkillGridList(Curtype);
        List<short> serviceData = new List<short>(0);
        
        for (int i = 0; i < skillgridlist.Length; i++)
        {
            if (skillgridlist[i].skillDeatil != null)
            {
                serviceData.Add((short)skillgridlist[i].skillDeatil.skillID);
            }
        }
        SkillLogic.Instance.RequestSkillAdjust(serviceData, Curtype);
        // This event lets the other slots redraw in the new order.
        EventManager.Instance.TriggerEvent(EventManager.EventType.UpdateSkillGrid,Curtype);
    }
    void AddSkill(GameObject go)
    {
        // Locked slots ignore clicks.
        if (isopen)
        {
            UIManager.Instance.getWindow<SkillWindow>().ShowChoseSkillPanel();
        }
    }

    public void UpdateUI(SkillGridType type, SkillGrid skill)
    {
        isopen = skill.isopen;
        Curtype = type;
        curSkillgrid = skill;
        indexlable.text = (skill.index +1).ToString();
        Locked.SetActive(!skill.isopen);
        None.SetActive(skill.isopen&&skill.skillDeatil == null);
        Normqal.SetActive(skill.isopen && skill.skillDeatil != null);
        NoneSkillLable.text = LanguageRead.TextById("Basic_250");
       
        // SkillFuncOpenID needs an entry for every slot index, and its config row must exist. Its
        // disable tip is read even for open slots.
        R2CfgFuncEnable funcenable = OBRANOR.Config.R2CfgFuncEnable.dataMap.Get(Singleton<GameData>.Instance.skillData.SkillFuncOpenID[skill.index]);
        LockedSkillLable.text =LanguageRead.TextById(funcenable.disableTip);
        
        if (skill.isopen && skill.skillDeatil != null)
        {
            SkillName.text = LanguageRead.TextById(skill.skillDeatil.skillBase.lanNameID);

            // A stored level of 0 counts as 1. The extra levels from getLvByRoleIDSkillID are
            // added, and the total is capped at 10.
            int skilllv = skill.skillDeatil.level == 0 ? 1 : skill.skillDeatil.level;
            int lv = skilllv + SkillLogic.Instance.getLvByRoleIDSkillID(Singleton<GameData>.Instance.playerData.iAccId, skill.skillDeatil.skillID);
            if (lv > 10)
            {
                lv = 10;
            }
            lvLable.text = LanguageRead.TextById("Basic_302") + lv;
            // The config key is skillID*100 + level. For example, skill 12 at level 3 gives key
            // 1203.
            R2CfgSkillLevel skillLevelcfg =  R2CfgSkillLevel.dataMap.Get(skill.skillDeatil.skillID*100+lv);
            
            var desstr = LanguageRead.TextById(skillLevelcfg.lanDescID);
            SkillDes.text = desstr;
            // Starting a coroutine on an inactive object fails, so the trim is skipped when the
            // object is hidden, and the full text stays.
            if (gameObject.activeInHierarchy)
                StartCoroutine(DelayFitSkillDes(desstr));
            
            // A cost of 0 or above 1 is shown as it is. A value up to 1 is shown as a percentage,
            // so 1 becomes "100%".
            MPLable.text = LanguageRead.TextById("Basic_278") +(skillLevelcfg.mp>1 || skillLevelcfg.mp==0?skillLevelcfg.mp.ToString():skillLevelcfg.mp*100+"%");
            SkillICon.spriteName = skill.skillDeatil.skillBase.skillIcon;
            // The first slot has no up button and is marked as the first skill instead.
            SkillUpBtn.gameObject.SetActive(skill.index != 0);
            IsFirstIcon.SetActive(skill.index ==0);
        }
    }

    IEnumerator DelayFitSkillDes(string desSource)
    {
        // Waits for frames until the label has a real font size, since wrapping cannot be measured
        // before then.
        while (SkillDes.fontSize == 0)
        {
            yield return null;
        }
        
        string desProcessed;
        bool fits = SkillDes.Wrap(desSource, out desProcessed, SkillDes.height);

        if (!fits)
        {
            // When the text overflows, the last three characters of the wrapped text are swapped
            // for "...". This needs at least three characters of wrapped text.
            desProcessed = desProcessed.Substring(0, desProcessed.Length - 3);
            desProcessed += "...";
            SkillDes.text = desProcessed;
        }
    }
}
