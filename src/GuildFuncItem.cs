/*
 * Looks up the skill or building level row by id, takes its name and detail text keys, and fills
 * the three labels with them.
 */
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// Name, level and effect text of one guild skill or building level, from its level table.
/// </summary>
public class GuildFuncItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel lvLabel;
    public UILabel detailLabel;

    public void UpdateItem(short id, int lv, bool bSkill)
    {
        string nameId = null, detailId = null;
        if (bSkill)
        {
            R2CfgGuildSkillLv cfg = R2ConfigBase<int, R2CfgGuildSkillLv>.dataMap.Get(id);
            if (cfg != null) { nameId = cfg.nameId; detailId = cfg.detailId; }
        }
        else
        {
            R2CfgGuildBuildingLv cfg = R2ConfigBase<int, R2CfgGuildBuildingLv>.dataMap.Get(id);
            if (cfg != null) { nameId = cfg.nameId; detailId = cfg.detailId; }
        }
        // A missing config row leaves both keys null, so the labels become empty instead of being
        // looked up with null.
        nameLabel.text = nameId == null ? string.Empty : LanguageRead.TextById(nameId);
        detailLabel.text = detailId == null ? string.Empty : LanguageRead.TextById(detailId);
        // The level label is the localized prefix followed by the number. For example, lv 3 shows
        // the prefix text then "3". The level comes from the caller, not from the table.
        lvLabel.text = LanguageRead.TextById("Basic_302") + lv;
    }
}
