/*
 * Skill icon that shows a MercSkillInfo's icon and level. When the skill is locked it swaps the
 * index marker for a lock and the unlock star. Clicking it opens SkillDetailWindow for the stored
 * skill.
 */
using UnityEngine;

public class MercSkillIconItem : MonoBehaviour
{
    public UISprite Icon;
    public GameObject Lockedgo;
    public GameObject SkillIndex;
    public UILabel StarLable;
    public UILabel Lv;

    MercSkillInfo mskillInfo;
    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnItemclick;
    }
    void OnItemclick(GameObject go)
    {
        // Opens the detail window with the skill last passed to Show.
        Singleton<UIManager>.Instance.openDialogWindow<SkillDetailWindow>(c => c.Show(mskillInfo));
    }
    public void Show(MercSkillInfo skillinfo)
    {
        mskillInfo = skillinfo;
        Icon.spriteName = skillinfo.skillBase.skillIcon;
        // Both branches set the level text the same way; only the locked branch shows unlockStar.
        if (skillinfo.IsLocked==false)
        {
            Lv.text = LanguageRead.TextById("Basic_302") + skillinfo.lv;
            SkillIndex.SetActive(true);
            Lockedgo.SetActive(false);
        }
        else
        {
            Lv.text = LanguageRead.TextById("Basic_302") + skillinfo.lv;
            SkillIndex.SetActive(false);
            Lockedgo.SetActive(true);
            StarLable.text = skillinfo.unlockStar.ToString();
        }
    }
}
