/*
 * Fills one row of a single-type ranking list. It uses the same name, avatar and value logic as
 * the main ranking row, and adds the society name, the signature and a medal for the top three
 * positions. The hero field picks the avatar: 0 uses hero 1's model, plus a monster name when pid
 * matches a monster entry; otherwise the avatar is the hero's model for the row's sex. Clicking
 * anywhere on the row opens the player's equipment window unless career is 0.
 */
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class RankingItem_S : MonoBehaviour
{
    public UISprite Icon;
    public SpriteSwitch CareerSwitch;
    public UILabel Name;
    public SpriteSwitch ValueTypeSwicth;
    public UILabel LvLabel;
    public UILabel valueLabel;
    public SpriteSwitch rankSwitch;
    public UILabel rankLable;

    public UILabel signatureLable;
    public UILabel societyName;
    public UISpriteAnimation Eff;

    public PlayerHeadItem headItem;

	int PlayerId;
    private LanveTo.INFO_RANK_ITEM mrankingItem;

    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = Onclick;

    }

    void Onclick(GameObject go)
    {
        // Show must have run first, since mrankingItem and PlayerId are read here.
        if (mrankingItem.career == 0)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Leaderboard1026"), R2Color.red);
            return;
        }

        Singleton<UIManager>.Instance.openDialogWindow<FriendEquipWindow>((win) =>
        {
            win.SetPlayerUID(PlayerId);
        });
    }

    private int typeindex;
    public void Show(int index,int rank, LanveTo.INFO_RANK_ITEM rankingItem)
    {
        mrankingItem = rankingItem;
        PlayerId = rankingItem.pid;
        typeindex = index;
        if (rankingItem.hero == 0)
        {
            R2CfgHero hero = R2ConfigBase<int, R2CfgHero>.dataMap.Get(1);
            // gName is shown first and is replaced when a monster entry exists for pid.
            Name.text = rankingItem.gName;
            R2CfgMonster rmonster = R2ConfigBase<int, R2CfgMonster>.dataMap.Get(rankingItem.pid);
            if (rmonster != null)
            {
                Name.text = LanguageRead.TextById(rmonster.lanNameID);
            }
            R2Config.R2CfgModel rmodel = R2ConfigBase<int, R2CfgModel>.dataMap.Get(hero.modelID[1]);
            Icon.spriteName = rmodel.avatar;
            CareerSwitch.ChangeSprite(1);


            headItem.UpdateItem(rankingItem.lv, Icon.spriteName, ENUM_CAREER.Warrior, rankingItem.regenerateLv);
        }
        else
        {
            R2CfgHero hero = R2ConfigBase<int, R2CfgHero>.dataMap.Get(rankingItem.hero);
            Name.text = rankingItem.name;
            R2Config.R2CfgModel rmodel = R2ConfigBase<int, R2CfgModel>.dataMap.Get(hero.modelID[rankingItem.sex]);
            Icon.spriteName = rmodel.avatar;
            // The hero branch picks the career icon by career, while the hero 0 branch always
            // shows icon 1.
            CareerSwitch.ChangeSprite(rankingItem.career);
       
            headItem.UpdateItem(rankingItem.lv, Icon.spriteName, (ENUM_CAREER)rankingItem.career, rankingItem.regenerateLv);
        }

        // A null or empty society name falls back to the Leaderboard1024 text, and either one is
        // wrapped in brackets.
        if (string.IsNullOrEmpty(rankingItem.gName))
        {
            societyName.text = "[" + LanguageRead.TextById("Leaderboard1024") + "]";
        }
        else
        {
            societyName.text = "[" + rankingItem.gName + "]";
        }
        signatureLable.text = rankingItem.sign;

        // index is the ranking type passed in by the list, not the row position.
        switch (index)
        {
            case 6:
                ValueTypeSwicth.ChangeSprite(1);
                break;
            case 7:
                ValueTypeSwicth.ChangeSprite(2);
                break;
            default:
                ValueTypeSwicth.ChangeSprite(3);
                break;
        }

        if (index == 6)
        {
            valueLabel.text = getTotalExp(rankingItem.lv);

        }
        else
        {
            valueLabel.text = Utils.NumConvert(rankingItem.mainVal);
        }
        LvLabel.text = LanguageRead.TextById("Basic_302")
            + rankingItem.lv.ToString();

        // rank is 0-based. Ranks 0 to 2 show the effect and medals 1 to 3; for example, rank 1
        // uses the prefix EFF_No2. Rank 3 and later hide both and show rank + 1 as text.
        if (rank < 3)
        {
            Eff.gameObject.SetActive(true);
            Eff.namePrefix = "EFF_No" + (rank + 1);
            rankSwitch.gameObject.SetActive(true);
            rankSwitch.ChangeSprite(rank + 1);
            rankLable.cachedGameObject.SetActive(false);
        }
        else
        {
            Eff.gameObject.SetActive(false);
            rankSwitch.gameObject.SetActive(false);
            rankLable.cachedGameObject.SetActive(true);
            rankLable.text = (rank + 1).ToString();
        }
       
    }

    /// <summary>
    /// Total experience for levels 1 to lv, formatted by NumConvert; lv 0 gives 0.
    /// </summary>
    string getTotalExp(int lv)
    {
        long exp = 0;
        for (int i = 1; i <= lv; i++)
        {
            exp += R2ConfigBase<int, R2CfgRoleExp>.dataMap.Get(i).lvexp;
        }


        return Utils.NumConvert(exp);
    }
}
