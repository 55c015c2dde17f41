using System.Collections.Generic;
using LanveTo;

/// <summary>
/// The signed-in player's account state: filled from W2C_ACCOUNT_INFO at login, then kept current by
/// the balance and level updates that PlayerLogic handles.
/// </summary>
public class PlayerData
{
    /// <summary>Career badge sprites by career id; 0 has none.</summary>
    public static string[] careerIconName = new string[] { "", "Career_Warrior", "Career_Ranger", "Career_Master" };
    /// <summary>Career name text ids by career id.</summary>
    public static string[] careerName = new string[] { "", "career_1", "career_2", "career_3" };
    static readonly string[] playerIcons = new string[] { "R_Warrior_G", "R_Ranger_G", "R_Master_G", "R_Warrior_M", "R_Ranger_M", "R_Master_M" };

    public static PlayerData Data { get { return Singleton<GameData>.Instance.playerData; } }

    public W2C_ACCOUNT_INFO accInfo;
    public W2C_REGENERATE_TASK regenerateTaskInfo;
    public W2C_BUFF_INFO buffInfo;
    public W2C_EXPGOLDRATE expgoldRate;

    public int iTmServer;
    public int iAccId;
    public string strRoleName;
    public byte iCareer;
    public byte iSex;
    public string strIcon;
    public byte iVipLv;
    public int iVipExp;
    public short iLv;
    public long iExpr;
    public long iGold;
    public int iDiamond;
    public int iMelt;
    public int iHonor;
    public int iPrestige;
    public int iGuideGold;
    public int iGuildId;
    public string strGuildName;
    public short iGemLuck;
    public int SkillExp;
    public int iChargedDiamond;
    public int iHellCoin;
    public string strSign = string.Empty;

    /// <summary>The signature as shown: the default text (as for friends) while none is set.</summary>
    public string StrSign { get { return string.IsNullOrEmpty(strSign) ? LanguageRead.TextById("personal11") : strSign; } }

    public void DataParse(W2C_ACCOUNT_INFO msg)
    {
        accInfo = msg;
        iTmServer = msg.tmServer;
        iAccId = msg.accId;
        strRoleName = msg.roleName;
        iCareer = msg.career;
        iSex = msg.sex;
        strIcon = GetPlayerIconByCareer(msg.career, msg.sex);
        iVipLv = msg.viplv;
        iVipExp = msg.vipexp;
        iLv = msg.lv;
        iExpr = msg.expr;
        iGold = msg.gold;
        iDiamond = msg.diamond;
        iMelt = msg.melt;
        iHonor = msg.honor;
        iPrestige = msg.prestige;
        iGuideGold = msg.guildGold;
        iGuildId = msg.guildId;
        strGuildName = msg.guildName;
        iGemLuck = msg.gemLuck;
        SkillExp = msg.skillExpr;
        iChargedDiamond = msg.totalPay;
        iHellCoin = msg.hellCoin;
        strSign = msg.sign ?? string.Empty;
    }

    /// <summary>Portrait sprite: careers 1..3, sex 0 the first three, sex 1 the last three.</summary>
    public static string GetPlayerIconByCareer(int career, int sex)
    {
        int index = career - 1 + sex * 3;
        if (index < 0 || index >= playerIcons.Length) index = 0;
        return playerIcons[index];
    }

    public static string GetPlayerIconByCareer(ENUM_CAREER career, Sex sex)
    {
        return GetPlayerIconByCareer((int)career, (int)sex);
    }

    /// <summary>Whether the server's buff list has that boost (or that attribute's buff) running.</summary>
    public static bool IsPlayerBuffTackEffect(PlayerBuffType type, int attrId)
    {
        W2C_BUFF_INFO info = Data.buffInfo;
        if (info == null) return false;
        switch (type)
        {
            case PlayerBuffType.EXPBoost: return info.expBuff > 0;
            case PlayerBuffType.CoinBoost: return info.coinBuff > 0;
            default: return info.attrBuffs != null && info.attrBuffs.Exists(b => b.attrId == attrId);
        }
    }

    /// <summary>The rebirth task at that index, or null when there is none.</summary>
    public static INFO_REGENERATE_TASK GetRegenerateTask(int index)
    {
        W2C_REGENERATE_TASK info = Data.regenerateTaskInfo;
        if (info == null || info.task == null || index < 0 || index >= info.task.Count) return null;
        return info.task[index];
    }
}
