/*
 * Turns attribute ids and values into display text: language-key names, values formatted as whole
 * numbers or percentages, and bracketed descriptions of what an attribute amount grants. Primary
 * stats go through AttConvert, which expands one stat into the derived attributes it yields for a
 * career, and the description methods read that list by position. The PR, MR, ARM, CRIT and CRITR
 * descriptions turn a raw value into a rate scaled by the player's current level from GameData.
 * Instances carry one id/value pair and convert to and from INFO_ATTR.
 */
using System;
using System.Collections.Generic;
using LanveTo;

/// <summary>
/// 技能，装备的属性数据
/// </summary>
public class AttrData
{
    /// <summary>
    /// Maps each attribute to the language key of its name. The *_PER entries reuse the key of
    /// their flat counterpart (ATTR_PR_PER and ATTR_PR both map to "Basic_19"), so they share one
    /// name and differ only in how GetAttrStr formats the value.
    /// </summary>
    public static Dictionary<AttrEnum, string> AttNameDic = new Dictionary<AttrEnum, string>()
    {
        {AttrEnum.ATTR_ATT, "Basic_209"},
        {AttrEnum.ATTR_STR,"Basic_1"},
        {AttrEnum.ATTR_AGI,"Basic_2"},
        {AttrEnum.ATTR_INT,"Basic_3"},
        {AttrEnum.ATTR_STA,"Basic_4"},
        {AttrEnum.ATTR_HP,"Basic_11"},
        {AttrEnum.ATTR_MAXHP,"Basic_12"},
        {AttrEnum.ATTR_HP_HEAL,"Basic_13"},
        {AttrEnum.ATTR_MP,"Basic_14"},
        {AttrEnum.ATTR_MAXMP,"Basic_15"},
        {AttrEnum.ATTR_MP_HEAL,"Basic_16"},
        {AttrEnum.ATTR_ATT_MIN, "Basic_17"},
        {AttrEnum.ATTR_ATT_MAX, "Basic_18"},
        {AttrEnum.ATTR_PR,"Basic_19"},
        {AttrEnum.ATTR_MR,"Basic_20"},
        {AttrEnum.ATTR_HIT,"Basic_21"},
        {AttrEnum.ATTR_DOD,"Basic_22"},
        {AttrEnum.ATTR_ARM,"Basic_23"},
        {AttrEnum.ATTR_CRIT,"Basic_24"},
        {AttrEnum.ATTR_CRITR,"Basic_25"},
        {AttrEnum.ATTR_CRIT_DMG,"Basic_26"},
        {AttrEnum.ATTR_DBUF_ADD,"Basic_41"},
        {AttrEnum.ATTR_DBUF_SUB,"Basic_42"},
        {AttrEnum.ATTR_ARM_PEN,"Basic_43"},
        {AttrEnum.ATTR_PR_PEN,"Basic_44"},
        {AttrEnum.ATTR_MR_PEN,"Basic_45"},
        {AttrEnum.ATTR_LIFE_STEAL,"Basic_46"},
        {AttrEnum.ATTR_DMG_REF,"Basic_47"},
        {AttrEnum.ATTR_MAXHP_PER,"Basic_112"},
        {AttrEnum.ATTR_ATT_PER, "Basic_209"},
        {AttrEnum.ATTR_PR_PER,"Basic_19"},
        {AttrEnum.ATTR_MR_PER,"Basic_20"},
        {AttrEnum.ATTR_HIT_PER,"Basic_21"},
        {AttrEnum.ATTR_DOD_PER,"Basic_22"},
        {AttrEnum.ATTR_ARM_PER,"Basic_23"},
        {AttrEnum.ATTR_CRIT_PER,"Basic_24"},
        {AttrEnum.ATTR_CRITR_PER,"Basic_25"},
    };
    /// <summary>
    /// Ids below 100 listed here are shown by GetAttrStr as percentages, while other ids below 100
    /// are shown as whole numbers. Only presence of the key is checked; the bool is never read.
    /// </summary>
    private static readonly Dictionary<AttrEnum, bool> FloatAttr = new Dictionary<AttrEnum, bool>()
    {
        {AttrEnum.ATTR_HP_HEAL,true},
        {AttrEnum.ATTR_CRIT_DMG,true},
        {AttrEnum.ATTR_DBUF_ADD,true},
        {AttrEnum.ATTR_DBUF_SUB,true},
        {AttrEnum.ATTR_LIFE_STEAL,true},
        {AttrEnum.ATTR_DMG_REF,true}
    };

    public byte iAttrId
    {
        get;
        set;
    }

    public int iAttrVal
    {
        get;
        set;
    }

    public string strAttrName
    {
        get;
        set;
    }

    public int iAttrPerScore
    {
        get;
        set;
    }

    public AttrData()
    {
    }

    public AttrData(byte attrId, int attrVal, string attrName, int attrPerScore)
    {
        this.iAttrId = attrId;
        this.iAttrVal = attrVal;
        this.strAttrName = attrName;
        this.iAttrPerScore = attrPerScore;
    }

    /// <summary>
    /// Ids above 100 are shifted down by 100 before the lookup, so an enum value of 105 is named by
    /// the entry for 5. Exactly 100 is not shifted.
    /// </summary>
    public static string GetAttName(AttrEnum m_enum)
    {
        if ((int)m_enum > 100)
        {
            m_enum = m_enum - 100;
        }
        return LanguageRead.TextById(AttNameDic.Get(m_enum));
    }
    public static string GetAttName(int attr)
    {
        return AttrData.GetAttName((AttrEnum)attr);
    }
    /// <summary>
    /// Copies only id and value; strAttrName and iAttrPerScore keep their current values.
    /// </summary>
    public void DataParse(INFO_ATTR data)
    {
        if (data == null)
            return;
        
        iAttrId = data.attrId;
        iAttrVal = data.attrVal;
	}

    /// <summary>
    /// Builds a new INFO_ATTR from id and value, the reverse of DataParse; name and score are not
    /// carried over.
    /// </summary>
    public INFO_ATTR InfoAttrParse()
    {
        return new INFO_ATTR
        {
            attrId = iAttrId,
            attrVal = iAttrVal
        };
    }

    /// <summary>
    /// Only the seventeen attributes with a case get a description. Any other id, including every
    /// *_PER variant, yields an empty string.
    /// </summary>
    public static string getAttDes(AttrEnum attrenum,int value,int careerID)
    {
        switch (attrenum)
        {
            case AttrEnum.ATTR_STR:
                return GetStrengthDes(value, careerID);
            case AttrEnum.ATTR_AGI:
                return GetAgilityDes(value, careerID);
            case AttrEnum.ATTR_INT:
                return GetIntelligenceDes(value, careerID);
            case AttrEnum.ATTR_STA:
                return GetStaminaDes(value, careerID);
            case AttrEnum.ATTR_HP_HEAL:
                return GetHPhealDes(value);
            case AttrEnum.ATTR_MP_HEAL:
                return GetMphealDes(value);
            case AttrEnum.ATTR_PR:
                return GetPRDes(value);
            case AttrEnum.ATTR_MR:
                return GetMRDes(value);
            case AttrEnum.ATTR_ARM:
                return GetARMDes(value);
            case AttrEnum.ATTR_CRIT:
                return GetCRITDes(value);
            case AttrEnum.ATTR_CRITR:
                return GetCRITRDes(value);
            case AttrEnum.ATTR_CRIT_DMG:
                return GetCRIT_DMG_Des(value);
            case AttrEnum.ATTR_DBUF_ADD:
                return GetDBUF_ADD_Des(value);
            case AttrEnum.ATTR_DBUF_SUB:
                return GetDBUF_SUB_Des(value);
            case AttrEnum.ATTR_ARM_PEN:
                return GetARM_PEN_Des(value);
            case AttrEnum.ATTR_PR_PEN:
                return GetPR_PEN_Des(value);
            case AttrEnum.ATTR_MR_PEN:
                return GetMR_PEN_Des(value);
            default:
                return string.Empty;

        }
    }

    public static string GetStrengthDes(int value, int careerID)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        List<SingleAtt> NewAtt = AttConvert(careerID, new SingleAtt{Key = AttrEnum.ATTR_STR,Value = value});
        // For career 1, AttConvert returns [STR v, ATT_MAX 2v, ATT_MIN v, PR v], so with value 10
        // "Basic_223" gets 10 and 20 and "Basic_224" gets 10. Other careers get [STR v, PR v], and
        // index 0, the input value itself, is shown.
        if (careerID == 1)
        {
            sb.Append(LanguageRead.TextById("Basic_223", NewAtt[0].Value, NewAtt[1].Value));
            sb.Append(",");
            sb.Append(LanguageRead.TextById("Basic_224", NewAtt[2].Value));
        }
        else
        {
            sb.Append(LanguageRead.TextById("Basic_224", NewAtt[0].Value));
        }
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetAgilityDes(int value, int careerID)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        List<SingleAtt> NewAtt = AttConvert(careerID, new SingleAtt { Key = AttrEnum.ATTR_AGI, Value = value });
        // Same layout as GetStrengthDes, keyed to career 2: only that career has the
        // ATT_MAX/ATT_MIN pair at indexes 1 and 2. Otherwise index 0, the input value, is shown.
        if (careerID == 2)
        {
            sb.Append(LanguageRead.TextById("Basic_223", NewAtt[0].Value, NewAtt[1].Value));
            sb.Append(",");
            sb.Append(LanguageRead.TextById("Basic_225", NewAtt[2].Value));
        }
        else 
        {
            sb.Append(LanguageRead.TextById("Basic_225", NewAtt[0].Value));
        }
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetIntelligenceDes(int value, int careerID)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        List<SingleAtt> NewAtt = AttConvert(careerID, new SingleAtt { Key = AttrEnum.ATTR_INT, Value = value });
        // Same pattern keyed to career 3.
        if (careerID == 3)
        {
            sb.Append(LanguageRead.TextById("Basic_223", NewAtt[0].Value, NewAtt[1].Value));
            sb.Append(",");
            sb.Append(LanguageRead.TextById("Basic_226", NewAtt[2].Value));
        }
        else 
        {
            sb.Append(LanguageRead.TextById("Basic_226", NewAtt[0].Value));
        }
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetStaminaDes(int value, int careerID)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        List<SingleAtt> NewAtt = AttConvert(careerID, new SingleAtt { Key = AttrEnum.ATTR_STA, Value = value });
        // Does not depend on career: AttConvert yields [STA v, MAXHP 10v, CRITR v], so value 5
        // passes 50 to "Basic_227" and 5 to "Basic_228".
        sb.Append(LanguageRead.TextById("Basic_227", NewAtt[1].Value));
        sb.Append(",");
        sb.Append(LanguageRead.TextById("Basic_228", NewAtt[2].Value));
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetHPhealDes(int value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        sb.Append(LanguageRead.TextById("Basic_229",value));
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetMphealDes(int value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        sb.Append(LanguageRead.TextById("Basic_230",value));
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetPRDes(int value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        // Passes the player's level and the rate as a truncated whole percentage; for example, a
        // rate of 0.4987 is passed as 49.
        sb.Append(LanguageRead.TextById("Basic_231",GameData.Instance.playerData.iLv, (int)(calculatePR_Rate(value) * 100)));
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetMRDes(int value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        sb.Append(LanguageRead.TextById("Basic_232", GameData.Instance.playerData.iLv, (int)(calculateMR_Rate(value) * 100)));
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetARMDes(int value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        sb.Append(LanguageRead.TextById("Basic_233", GameData.Instance.playerData.iLv, (int)(calculateARM_Rate(value) * 100)));
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetCRITDes(int value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        sb.Append(LanguageRead.TextById("Basic_234", GameData.Instance.playerData.iLv, (int)(calculateCrit_Rate(value) * 100)));
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetCRITRDes(int value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        sb.Append(LanguageRead.TextById("Basic_235", GameData.Instance.playerData.iLv, (int)(calculateCritR_Rate(value) * 100)));
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetCRIT_DMG_Des(int value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        sb.Append(LanguageRead.TextById("Basic_236", value));
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetDBUF_ADD_Des(int value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        sb.Append(LanguageRead.TextById("Basic_237", value));
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetDBUF_SUB_Des(int value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        sb.Append(LanguageRead.TextById("Basic_238", value));
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetARM_PEN_Des(int value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        // Unlike PR_PEN and MR_PEN, this value is multiplied by 100 before formatting, so 3 is
        // passed as 300.
        sb.Append(LanguageRead.TextById("Basic_239", value * 100));
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetPR_PEN_Des(int value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        sb.Append(LanguageRead.TextById("Basic_240", value));
        sb.Append(")");
        return sb.ToString();
    }
    public static string GetMR_PEN_Des(int value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("(");
        sb.Append(LanguageRead.TextById("Basic_241", value));
        sb.Append(")");
        return sb.ToString();
    }

    /// <summary>
    /// Rate = value / (value + 100 × 1.04^(level−1)). At level 1 a value of 100 gives 100/200 =
    /// 0.5. The divisor grows 4% per level, so the same value yields a lower rate at higher levels,
    /// and a value of 0 gives 0.
    /// </summary>
    public static float calculatePR_Rate(int value)
    {
        return value / (value + 100f * (float)Math.Pow(1.04, (double)(GameData.Instance.playerData.iLv - 1)));
    }

    /// <summary>
    /// Same formula and base 100 as calculatePR_Rate.
    /// </summary>
    public static float calculateMR_Rate(int value)
    {
        return value / (value + 100f * (float)Math.Pow(1.04, (double)(GameData.Instance.playerData.iLv - 1)));
    }

    /// <summary>
    /// Both operands are int, so this is integer division, truncated before it becomes float: 3 and
    /// 1 give 3/2 = 1. Equal arguments throw DivideByZeroException.
    /// </summary>
    public static float calculateHit_Rate(int value, int value2)
    {
        return value / (value - value2);
    }

    /// <summary>
    /// Same curve with base 200: at level 1, a value of 200 gives 0.5.
    /// </summary>
    public static float calculateARM_Rate(int value)
    {
        return value / (value + 200f * (float)Math.Pow(1.04, (double)(GameData.Instance.playerData.iLv - 1)));
    }

    /// <summary>
    /// Same curve with base 300: at level 1, a value of 300 gives 0.5.
    /// </summary>
    public static float calculateCrit_Rate(int value)
    {
        return value / (value + 300f * (float)Math.Pow(1.04, (double)(GameData.Instance.playerData.iLv - 1)));
    }

    /// <summary>
    /// Same curve with base 1140: at level 1, a value of 1140 gives 0.5.
    /// </summary>
    public static float calculateCritR_Rate(int value)
    {
        return value / (value + 1140f * (float)Math.Pow(1.04, (double)(GameData.Instance.playerData.iLv - 1)));
    }
    /// <summary>
    /// Ids of 100 and up, and FloatAttr ids below 100, become a truncated percentage (0.256 gives
    /// "25%"). Other ids become the truncated whole number (12.9 gives "12").
    /// </summary>
    public static string GetAttrStr(int attre,float value)
    {
        string AttVal = string.Empty;
        if (attre < 100)
        {
            if(FloatAttr.ContainsKey((AttrEnum)attre))
            {
                AttVal = (int)(value * 100) + "%";
            }
            else
            {
                AttVal = ((int)value).ToString();
            }
        }
        else
        {
            AttVal = (int)(value * 100) + "%";
        }

        return AttVal;
    }

    /// <summary>
    /// 转化属性(职业不一样一样的力量智力可能会增加其他属性)
    /// </summary>
    public static List<SingleAtt> AttConvert(int careerID, SingleAtt BaseAtt)
    {
        // A null input returns null rather than a list.
        if (BaseAtt == null)
        {
            return null;
        }
        List<SingleAtt> attconvert = new List<SingleAtt>();
        // The input always stays at index 0, and derived entries follow in a fixed order that the
        // description methods index into.
        attconvert.Add(BaseAtt);
        // Any key whose numeric value is above 4 gets no derived entries, so the list holds only
        // the input.
        if ((int)BaseAtt.Key > 4)
        {
            return attconvert;
        }
        if (BaseAtt.Key == AttrEnum.ATTR_STR)
        {
            // Only the career matched to the stat (1 for STR, 2 for AGI, 3 for INT) gains ATT_MAX
            // at twice the value and ATT_MIN equal to it; for example, 10 gives 20 and 10.
            if (careerID == 1)
            {
                attconvert.Add(new SingleAtt { Key = AttrEnum.ATTR_ATT_MAX, Value = BaseAtt.Value * 2f });
                attconvert.Add(new SingleAtt { Key = AttrEnum.ATTR_ATT_MIN, Value = BaseAtt.Value * 1f });
            }
            attconvert.Add(new SingleAtt { Key = AttrEnum.ATTR_PR, Value = BaseAtt.Value * 1f });
        }
        else if (BaseAtt.Key == AttrEnum.ATTR_AGI)
        {
            if (careerID == 2)
            {
                attconvert.Add(new SingleAtt { Key = AttrEnum.ATTR_ATT_MAX, Value = BaseAtt.Value * 2f });
                attconvert.Add(new SingleAtt { Key = AttrEnum.ATTR_ATT_MIN, Value = BaseAtt.Value * 1f });
            }
            attconvert.Add(new SingleAtt { Key = AttrEnum.ATTR_CRIT, Value = BaseAtt.Value * 1f });
        }
        else if (BaseAtt.Key == AttrEnum.ATTR_INT)
        {
            if(careerID == 3)
            {
                attconvert.Add(new SingleAtt { Key = AttrEnum.ATTR_ATT_MAX, Value = BaseAtt.Value * 2f });
                attconvert.Add(new SingleAtt { Key = AttrEnum.ATTR_ATT_MIN, Value = BaseAtt.Value * 1f });
            }
            attconvert.Add(new SingleAtt { Key = AttrEnum.ATTR_MR, Value = BaseAtt.Value * 1f });
        }
        else if (BaseAtt.Key == AttrEnum.ATTR_STA)
        {
            // STA ignores career: each point adds 10 of ATTR_MAXHP and 1 of ATTR_CRITR.
            attconvert.Add(new SingleAtt { Key = AttrEnum.ATTR_MAXHP, Value = BaseAtt.Value * 10f });
            attconvert.Add(new SingleAtt { Key = AttrEnum.ATTR_CRITR, Value = BaseAtt.Value * 1f });
        }
 
        return attconvert;
    }

}
/// <summary>
/// One attribute and its amount, as built by AttConvert and read by the description methods.
/// </summary>
public class SingleAtt
{
    public AttrEnum Key;
    public float Value;
	public SingleAtt()
	{
	}
}
