/*
 * Picks a random role name of the given sex from the name config rows, using the Portuguese table
 * when that is the set language and the general table otherwise.
 */
using System.Collections.Generic;
using OBRANOR.Config;
using UnityEngine;

/// <summary>Random role names for the create-role panel, from the name table of the current language.</summary>
public class NameFactory : Singleton<NameFactory>
{
    public string CreatName(Sex sex)
    {
        List<string> names = new List<string>();
        bool male = sex == Sex.male;
        if (Singleton<GameData>.Instance.settingData.CurLanguageType == SystemLanguage.Portuguese)
        {
            foreach (R2CfgRandomNamePT row in R2ConfigBase<int, R2CfgRandomNamePT>.dataList)
                names.Add(male ? row.MaleName : row.FemaleName);
        }
        else
        {
            foreach (R2CfgRandomName row in R2ConfigBase<int, R2CfgRandomName>.dataList)
                names.Add(male ? row.MaleName : row.FemaleName);
        }
        // Rows with no name for this sex are dropped, so they can never be picked.
        names.RemoveAll(string.IsNullOrEmpty);
        // Random.Range with ints excludes its upper bound, so 3 names give index 0, 1 or 2; no
        // names give an empty string.
        return names.Count == 0 ? string.Empty : names[Random.Range(0, names.Count)];
    }
}
