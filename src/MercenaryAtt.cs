/*
 * Label widgets for a single attribute. MercenaryAtt shows the attribute name and an already
 * formatted value. MercenaryAttMore also picks an icon class, shows or hides a description, and
 * resizes its collider to fit its widgets. Both rewrite the name label only through their CurAtt
 * setter.
 */
using UnityEngine;
using GameDefine;

public class MercenaryAtt : MonoBehaviour {

    public UILabel NameLable;
    public UILabel ValueLable;

    AttrEnum mcurAtt;
    public AttrEnum CurAtt
    {
        get { return mcurAtt; }
        private set
        {
            // The name is rewritten only when the attribute changes. While the stored attribute is
            // Att_NONE, any assignment rewrites it, including Att_NONE again.
            if (mcurAtt != value || mcurAtt == AttrEnum.Att_NONE)
            {
                mcurAtt = value;
                if (NameLable != null)
                    NameLable.text = AttrData.GetAttName(CurAtt);
            }
        }
    }

    public void Show(AttrEnum Att, string Value)
    {
        CurAtt = Att;
        ValueLable.text = Value;
    }
}

public class MercenaryAttMore : MonoBehaviour
{

    public UILabel NameLable;
    public UILabel ValueLable;
    public UILabel desLable;
    public SpriteSwitch Icon;

    int attrClass;
    AttrEnum mcurAtt;    
    int curvalue;

    BoxCollider boxcollider;

    void Awake()
    {
        // Show needs this cached collider.
        boxcollider = GetComponent<BoxCollider>();
    }

    public AttrEnum CurAtt
    {
        get { return mcurAtt; }
        private set
        {
            if (mcurAtt != value || mcurAtt == AttrEnum.Att_NONE)
            {
                mcurAtt = value;
                if (NameLable != null)
                    NameLable.text = AttrData.GetAttName(CurAtt);
            }
        }
    }

    public void Show(AttrEnum Att,int careerId, int Value, int value2 = 0)
    {
        gameObject.SetActive(true);
		
		
        CurAtt = Att;
        curvalue = Value;
        // This depends on enum order. Attributes from Att_MaxHp through Att_Wrist use sprite 1,
        // and all others use sprite 2.
        if (Att >= AttrEnum.Att_MaxHp && Att <= AttrEnum.Att_Wrist)
        {
            attrClass = 1;
        }
        else
        {
            attrClass = 2;
        }

        Icon.ChangeSprite(attrClass);
        // Att_NONE shows a range: Value 10 and value2 20 give "10-20". Other attributes show Value
        // alone and ignore value2.
        if (Att == AttrEnum.Att_NONE)
        {
            ValueLable.text = Value + "-" + value2;
        }
        else
            ValueLable.text = Value.ToString();

        string des = AttrData.getAttDes(mcurAtt, curvalue, careerId);
        if (string.IsNullOrEmpty(des))
        {
            desLable.gameObject.SetActive(false);
        }
        else
        {
            desLable.text = des;
            desLable.gameObject.SetActive(true);
        }

        // The collider takes the size of the widget bounds, and its centre moves down by half the
        // height, so the box extends below the origin.
        boxcollider.size = NGUIMath.CalculateRelativeWidgetBounds(transform).size;
        boxcollider.center = new Vector3(0, -boxcollider.size.y*0.5f, 0);
    }



}
