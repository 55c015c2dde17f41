/*
 * Looks up the row for the player's current VIP level and scans its rights for the first entry
 * whose perk id matches func, returning that entry's value.
 */
using OBRANOR.Config;

/// <summary>VIP perks of the player's VIP level, from the R2CfgVIP rights ("perkId,value" each).</summary>
public class VipLogic : Singleton<VipLogic>
{
    public int GetVipRightValue(CommEnum.ENUM_VIPFUNC func)
    {
        R2CfgVIP cfg = R2ConfigBase<int, R2CfgVIP>.dataMap.Get(Singleton<GameData>.Instance.playerData.iVipLv);
        if (cfg == null || cfg.rights == null)
            return 0;
        foreach (string right in cfg.rights)
        {
            string[] parts = right.Split(',');
            int id, value;
            // Entries without a comma or with a non-number part are skipped. For example, "5,20"
            // gives 20 for perk 5. No match, no row or no rights gives 0.
            if (parts.Length > 1 && int.TryParse(parts[0], out id) && id == (int)func && int.TryParse(parts[1], out value))
                return value;
        }
        return 0;
    }
}
