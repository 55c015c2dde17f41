/*
 * Shows one mercenary requirement as a career icon, a star display and a strength-level number.
 * Each of the three parts is looked up by child path every time it is read.
 */
using Assets.Scripts.R2Core;
using UnityEngine;

public class MercRequireItem : MonoBehaviour
{
    public UISprite jobSprite
    {
        get { return U3DUtils.GetObject(transform, "JobSprite").GetComponent<UISprite>(); }
    }

    public Stars merStars
    {
        get { return U3DUtils.GetObject(transform, "Stars").GetComponent<Stars>(); }
    }

    public UILabel strLvLabel
    {
        get { return U3DUtils.GetObject(transform, "StrLv/Label").GetComponent<UILabel>(); }
    }

    public void UpdateItem(ENUM_CAREER job, int starNum, int strLv)
    {
        // Only Warrior, Huntsman and Master set a sprite. Any other career leaves the previous
        // sprite name in place.
        switch (job)
        {
            case ENUM_CAREER.Warrior:
                jobSprite.spriteName = "Ball_Warrior";
                break;
            case ENUM_CAREER.Huntsman:
                jobSprite.spriteName = "Ball_Ranger";
                break;
            case ENUM_CAREER.Master:
                jobSprite.spriteName = "Ball_Master";
                break;
        }

        // Both the number of stars shown and the star type are derived from starNum through
        // MercenaryData.
        merStars.Show(MercenaryData.GetShowStarNum(starNum), MercenaryData.GetMercStarType(starNum));

        strLvLabel.text = strLv.ToString();
    }
}
