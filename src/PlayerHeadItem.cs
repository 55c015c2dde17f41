/*
 * Fills a player head item with a level label, head icon, career icon and a regeneration badge.
 * Each property finds its named child through U3DUtils every time it is read, so nothing is cached
 * between calls.
 */
using UnityEngine;
using Assets.Scripts.R2Core;

public class PlayerHeadItem : MonoBehaviour
{
    private UILabel levelLabel
    {
        get { return U3DUtils.GetObject(transform, "LevelLabel").GetComponent<UILabel>(); }
    }
    private UISprite headSprite
    {
        get { return U3DUtils.GetObject(transform, "HeadSprite").GetComponent<UISprite>(); }
    }
    private UISprite careerSprite
    {
        get { return U3DUtils.GetObject(transform, "Career/Sprite").GetComponent<UISprite>(); }
    }
    private UISprite regenBGSprite
    {
        get { return U3DUtils.GetObject(transform, "Regenerate/BGSprite").GetComponent<UISprite>(); }
    }
    private UISprite regenFillSprite
    {
        get { return U3DUtils.GetObject(transform, "Regenerate/FillSprite").GetComponent<UISprite>(); }
    }

    public void UpdateItem(int level, string headicon, ENUM_CAREER career, int regenLv)
    {
        // The level number is passed into the localized sign17 text rather than appended to it.
        levelLabel.text = LanguageRead.TextById("sign17", level);

        headSprite.spriteName = headicon;

        // A career other than these three leaves the career sprite name as it was.
        switch (career)
        {
            case ENUM_CAREER.Warrior:
                careerSprite.spriteName = "Career_Warrior";
                break;
            case ENUM_CAREER.Huntsman:
                careerSprite.spriteName = "Career_Ranger";
                break;
            case ENUM_CAREER.Master:
                careerSprite.spriteName = "Career_Master";
                break;
        }

        // A level of 0 hides the whole Regenerate group, which is the parent of the background
        // sprite.
        if (regenLv == 0)
        {
            regenBGSprite.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            regenBGSprite.transform.parent.gameObject.SetActive(true);

            // Levels are grouped by five: the group picks the sprite pair and the remainder picks
            // the fill. For regenLv 7 the group is 2, giving Reborn_BG2 and Reborn_Fill2, and the
            // remainder 2 gives a fill of 0.30. For regenLv 5 the group is also 2, but the
            // remainder 0 keeps the default full fill of 1.
            int groupLevel = regenLv / 5 + 1;
            regenBGSprite.spriteName = "Reborn_BG" + groupLevel.ToString();
            regenFillSprite.spriteName = "Reborn_Fill" + groupLevel.ToString();

            int inGropuLevel = regenLv % 5;
            float fillAmount = 1;
            switch (inGropuLevel)
            {
                case 1:
                    fillAmount = 0.15f;
                    break;
                case 2:
                    fillAmount = 0.30f;
                    break;
                case 3:
                    fillAmount = 0.50f;
                    break;
                case 4:
                    fillAmount = 0.70f;
                    break;
            }
            regenFillSprite.fillAmount = fillAmount;
        }

    }
}
