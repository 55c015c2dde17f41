/*
 * Row for one mercenary skill. UpdateUI works out the shown level and looks up that level's config
 * for the MP cost and description. It sets the lock, first-slot and upgrade-button states from the
 * row's 1-based index. The upgrade button reports the skill id and index through callBack, then
 * raises UpdateSkillGrid.
 */
using System.Collections;

using UnityEngine;

public class MercSkillItem : MonoBehaviour
{
    public GameObject Locked;
    public UILabel LockedLable;
    public UILabel SkillName;
    public UISprite SkillICon;
    public UILabel SkillDes;
    public UIButton SkillUpBtn;
    public UILabel MPLable;
    public GameObject IsFirstIcon;
    public UILabel indexLabel;
    public UILabel Lv;

    public System.Action<int,int> callBack;
    int mindex;

    MercSkillInfo mskill;
    void Awake()
    {
        EventDelegate.Add(SkillUpBtn.onClick, OnUpBtnClick);
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }
    void OnItemClick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<SkillDetailWindow>(c => c.Show(mskill));
    }
    void OnUpBtnClick()
    {
        callBack(mskill.skillBase.skillId, mindex);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSkillGrid);

    }

    public void UpdateUI(MercSkillInfo skillInfo, int index)
    {
        mskill = skillInfo;
        mindex = index;
        Locked.SetActive(skillInfo.IsLocked);
        // Index 1 gets the first marker and no upgrade button; every later index gets the button.
        IsFirstIcon.SetActive(index == 1);
        SkillUpBtn.gameObject.SetActive(index > 1);
        indexLabel.text = index.ToString();
        // A level of 0 counts as 1. The SkillLogic bonus is added and the sum is capped at 10, so
        // level 4 with a bonus of 8 shows 10.
        int lv = skillInfo.lv == 0 ? 1 : skillInfo.lv;
        int globalLv = lv + Singleton<SkillLogic>.Instance.getLvByRoleIDSkillID(skillInfo.merId, skillInfo.skillBase.skillId);
        if (globalLv > 10)
        {
            globalLv = 10;
        }

        Lv.text = LanguageRead.TextById("Basic_302") + globalLv;

        // Level rows are keyed by skillId times 100 plus level, so skill 12 at level 3 reads key
        // 1203.
        OBRANOR.Config.R2CfgSkillLevel skillLv = DictionaryExtend.Get(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkillLevel>.dataMap, mskill.skillBase.skillId * 100 + globalLv);

        // MP above 1, or exactly 0, is shown as is; other values are shown as a percent, so 0.25
        // becomes "25%".
        var d = skillLv.mp > 1f || skillLv.mp == 0f ? skillLv.mp.ToString() : (skillLv.mp * 100f) + "%";
        MPLable.text = LanguageRead.TextById("Merce_40020", d);

        SkillName.text = LanguageRead.TextById(mskill.skillBase.lanNameID);
        SkillICon.spriteName = mskill.skillBase.skillIcon;
        var desSource = LanguageRead.TextById(skillLv.lanDescID);
        SkillDes.text = desSource;
        // Coroutines cannot start on an inactive object, so the fit pass is skipped and the
        // unwrapped text stays.
        if(gameObject.activeInHierarchy)
            StartCoroutine(DelayFitSkillDes(desSource));
        if (skillInfo.IsLocked)
        {
            LockedLable.text = "x" + skillInfo.unlockStar;
        }

    }

    /// <summary>
    /// 解决wrap的bug，label宽度改变后，需要下一帧设置显示的text
    /// </summary>
    IEnumerator DelayFitSkillDes(string desSource)
    {
        while (SkillDes.fontSize == 0)
        {
            //while label enabled is false， can't wrap
            yield return null;
        }
        string desProcessed;
        var fits = SkillDes.Wrap(desSource, out desProcessed, SkillDes.height);
        if (!fits)
        {
            desProcessed = desProcessed.Substring(0, desProcessed.Length - 3);
            desProcessed += "...";
            SkillDes.text = desProcessed;
        }
    }
}
