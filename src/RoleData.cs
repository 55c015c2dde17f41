using System.Collections.Generic;
using LanveTo;

/// <summary>The hero's battle score and attributes, from W2C_ROLE_ATTR_INIT and the W2C_ROLE_ATTR updates.</summary>
public class RoleData
{
    public int iBtScore;
    public List<INFO_ATTR> attrs = new List<INFO_ATTR>();

    public void InitParse(W2C_ROLE_ATTR_INIT msg)
    {
        iBtScore = msg.btScore;
        attrs = new List<INFO_ATTR>(msg.attrs);
    }

    /// <summary>Takes the new score and the attributes listed; others keep their values.</summary>
    public void UpdateParse(W2C_ROLE_ATTR msg)
    {
        iBtScore = msg.btScore;
        foreach (INFO_ATTR a in msg.attrs)
        {
            int i = attrs.FindIndex(x => x.attrId == a.attrId);
            if (i < 0) attrs.Add(a); else attrs[i] = a;
        }
    }

    /// <summary>The attribute's value, 0 when absent.</summary>
    public int GetAttrValById(int id)
    {
        INFO_ATTR a = attrs.Find(x => x.attrId == id);
        return a == null ? 0 : a.attrVal;
    }
}
