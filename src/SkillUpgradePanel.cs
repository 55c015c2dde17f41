/*
 * Shows the skill-upgrade panel: a header with the specialization level and its bonus, and a grid
 * with one row per known skill. The first Show clones the rows from the prefab. Later calls only
 * redraw the existing rows with current data. An upgrade-success event redraws both the header and
 * the rows. A row's upgrade button opens the detail popup for that skill.
 */
using System.Collections.Generic;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class SkillUpgradePanel : MonoBehaviour
{
    public UILabel SKillHLv;
    public UILabel SkillHDes;
    
    public GameObject prefab;
    public UIGrid grid;
    public SkillUpgradeDetail upgradeDeatil;
    public UIButton CloseBtn;

    private List<SkillUpgradeItem> skillItemList = new List<SkillUpgradeItem>();
    void Awake()
    {
        EventDelegate.Add(CloseBtn.onClick,OncloseClick);
    }
    
    void OnEnable()
    {
        EventManager.Instance.RegisterEvent(EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuccess);

    }
    
    void OnSkillUpgradeSuccess(params object[] par)
    {
        // When rows already exist, Show itself calls UpdateList, so the rows are drawn again here
        // as well.
        Show();
        UpdateList();
    }
    
    void OnDisable()
    {
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuccess);
    }
    
 
    void OnDestroy()
    {
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.SkillUpgradeSuccess, OnSkillUpgradeSuccess);
    }
    
    void OncloseClick()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        SKillHLv.text = LanguageRead.TextById("Basic_302") + Singleton<GameData>.Instance.skillData.skillSpecLv;
        // The key is career*1000 plus the specialization level, with a floor of 1. For example,
        // career 2 at level 0 reads 2001.
        int index = Singleton<GameData>.Instance.playerData.iCareer * 1000 + Mathf.Max(1, Singleton<GameData>.Instance.skillData.skillSpecLv);
        R2CfgSkillSpecLv skillSpecLvcfg =  R2CfgSkillSpecLv.dataMap.Get(index);

        // A missing config row leaves the old description text in place. Only the first attribute
        // id is named.
        if(skillSpecLvcfg!=null)
            SkillHDes.text = LanguageRead.TextById("skillupgrade1003",skillSpecLvcfg.attrPercent*100,AttrData.GetAttName((AttrEnum)skillSpecLvcfg.attrIds[0]));

        // Rows are built once. Their count is fixed by skillInfoDic's size on the first Show.
        if (skillItemList.Count == 0)
        {
            // skillInfoDic is read at positions 0 to Count-1 here and in UpdateList.
            for (int i = 0; i < Singleton<GameData>.Instance.skillData.skillInfoDic.Count; i++)
            {
                SkillUpgradeItem item = GameObjectTools.InstantiateToPoint(prefab, grid.transform).GetComponent<SkillUpgradeItem>();
                item.gameObject.SetActive(true);
                item.callback = UpgradeCallback;
                item.Show(Singleton<GameData>.Instance.skillData.skillInfoDic[i]);
         
                skillItemList.Add(item);
            }
            grid.Reposition();
        }
        else
        {
            UpdateList();
        }
    }

    void UpdateList()
    {
        for (int i = 0,max = skillItemList.Count; i < max; i++)
        {
            // This needs skillInfoDic to hold at least as many entries as there are rows.
            skillItemList[i].Show(Singleton<GameData>.Instance.skillData.skillInfoDic[i]);
        }
    }

    void UpgradeCallback(SkillInfo_detail obj)
    {
        upgradeDeatil.Show(obj);
    }
}
