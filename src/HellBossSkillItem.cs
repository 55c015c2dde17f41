/*
 * Fills one boss-skill row: it looks up the skill config by id for the icon and localized name,
 * and shows the level after the Basic_302 text.
 */
using UnityEngine;
using Assets.Scripts.R2Core;
using OBRANOR.Config;
using LanveTo;

public class HellBossSkillItem : MonoBehaviour {

    public UISprite skillIconSprite;

    public UILabel skillNameLabel;

    public UILabel skillLVLabel;

    public UIButton skillButton;

    public void UpdateItem(INFO_SKILL_ITEM skillInfo)
    {
        // The config is used without a null check, so skillId must exist in R2CfgSkill.dataMap.
        R2CfgSkill config = R2CfgSkill.dataMap.Get((int)skillInfo.skillId);

        skillIconSprite.spriteName = config.skillIcon;
        skillNameLabel.text = LanguageRead.TextById(config.lanNameID);
        skillLVLabel.text = LanguageRead.TextById("Basic_302") + skillInfo.skillLv.ToString();
    }
}
