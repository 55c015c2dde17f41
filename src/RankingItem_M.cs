/*
 * Fills one row of the main ranking list from an INFO_RANK_ITEM. It sets background and portrait
 * sprites chosen by career and sex, the ranking name, the player's name and avatar, and a value
 * that is either total experience or the entry's main value. Show must run before the row is
 * clicked, because both click handlers read the fields it stores. Clicking the avatar opens the
 * player's equipment window, or shows a tip when career is 0. Clicking the more button checks a
 * feature unlock for the row's ranking type and then passes that type to callback.
 */
using OBRANOR;
using OBRANOR.Config;
using System;
using UnityEngine;

public class RankingItem_M : MonoBehaviour
{
    public UISprite rankBg;
    public UILabel rankName;
    public UILabel playerLv;
    public UISprite playerIcon;
    public SpriteSwitch RankingTypeSwitch;
    public UISprite Icon;
    public UILabel Name;
    public SpriteSwitch ValueTypeSwicth;
    public UILabel LvLabel;
    public UILabel valueLabel;


    public UIButton moreBtn;

    /// <summary>
    /// Assigned by the owning window before Show. It receives the ranking type id when the more
    /// button passes its check, and it must not be null at that point.
    /// </summary>
    public Action<int> callback;

    public PlayerHeadItem headItem;

    /// <summary>
    /// Ranking type copied from rid in Show. It drives the unlock check, the type sprite and the
    /// value column.
    /// </summary>
    private int typeindex;
    private int playerId;

    private LanveTo.INFO_RANK_ITEM mrankingItem;

    void Awake()
    {
        EventDelegate.Add(moreBtn.onClick, OnMoreClick);
        UIEventListener.Get(Icon.gameObject).onClick = OnIconClick;
    }

    void OnIconClick(GameObject go)
    {
        // Rows with career 0 get a tip instead of the equipment window.
        if (mrankingItem.career == 0)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Leaderboard1026"), R2Color.red);
            return;
        }

        Singleton<UIManager>.Instance.openDialogWindow<FriendEquipWindow>((win) =>
        {
            win.SetPlayerUID(playerId);
        });
    }

    void OnMoreClick()
    {

        // Types 1 to 6 each check one feature id and stop when ShowFuncEnableTip returns true.
        // Type 7 and any other value go straight to the callback.
        switch (typeindex)
        { 
            case 1:
                if (GameLogic.ShowFuncEnableTip(1101)) return;
                break;

            case 2:
                if (GameLogic.ShowFuncEnableTip(1102)) return;
                break;

            case 3:
                if (GameLogic.ShowFuncEnableTip(1103)) return;
                break;

            case 4:
                if (GameLogic.ShowFuncEnableTip(1104)) return;
                break;

            case 5:
                if (GameLogic.ShowFuncEnableTip(1106)) return;
                break;

            case 6:
                if (GameLogic.ShowFuncEnableTip(1105)) return;
                break;

            case 7:
                break;
        }
        
        callback(typeindex);
    }


    public void Show(LanveTo.INFO_RANK_ITEM rankingItem)
    {
        mrankingItem = rankingItem;
        playerId = rankingItem.pid;
        typeindex = rankingItem.rid;
        string[] strArray = new string[] { "RoleBg_Warrior", "RoleBg_Ranger", "RoleBg_Master" };
        // Careers 1 to 3 pick the matching background, and career 0 clamps to index 0.
        int SpriteID = rankingItem.career - 1;
        if (SpriteID < 0) SpriteID = 0;
        rankBg.spriteName = strArray[SpriteID];

        string[] strArray1 = new string[] { "Leaderboard1008", "Leaderboard1009", "Leaderboard1010", "Leaderboard1011", "Leaderboard1012"
            , "Leaderboard1014", "Leaderboard1013" };

        // rid is 1-based, so rid 6 reads Leaderboard1014 and rid 7 reads Leaderboard1013.
        int TextId = rankingItem.rid - 1;
        rankName.text = LanguageRead.TextById(strArray1[TextId]);

        RankingTypeSwitch.ChangeSprite(typeindex);

        playerLv.text = "LV." + rankingItem.lv;

        string[] strArray2 = new string[] { "R_Warrior_G", "R_Ranger_G", "R_Master_G", "R_Warrior_M", "R_Ranger_M", "R_Master_M" };

        // The index is career - 1 + sex * 3. For example, career 2 with sex 1 gives 4, the
        // R_Ranger_M sprite, and career 0 with sex 0 gives -1, which clamps to 0.
        int spriteIndex = rankingItem.career - 1 + rankingItem.sex * 3;
        if (spriteIndex < 0) spriteIndex = 0;
        playerIcon.spriteName = strArray2[spriteIndex];
		                                              
        // With career 0, the avatar comes from hero 1's second model and the head item uses the
        // Warrior career. The name comes from the monster entry whose id equals pid, when such an
        // entry exists.
        if (rankingItem.career == 0)
        {
            R2CfgHero hero = R2ConfigBase<int, R2CfgHero>.dataMap.Get(1);
            Name.text = rankingItem.name;

            R2CfgMonster rmonster = R2ConfigBase<int, R2CfgMonster>.dataMap.Get(rankingItem.pid);
            if (rmonster != null)
            {
                Name.text = LanguageRead.TextById(rmonster.lanNameID);
            }
            R2Config.R2CfgModel rmodel = R2ConfigBase<int, R2CfgModel>.dataMap.Get(hero.modelID[1]);
            Icon.spriteName = rmodel.avatar;

            headItem.UpdateItem(rankingItem.lv, Icon.spriteName, ENUM_CAREER.Warrior, rankingItem.regenerateLv);
            headItem.gameObject.SetActive(false);
        }
        else
        {
            R2CfgHero hero = R2ConfigBase<int, R2CfgHero>.dataMap.Get(rankingItem.career);
            // An unknown career returns here, leaving the name, avatar and value columns as any
            // earlier Show set them.
            if (hero == null)
            {
                return;
            }
            Name.text = rankingItem.name;

            R2Config.R2CfgModel rmodel = R2ConfigBase<int, R2CfgModel>.dataMap.Get(hero.modelID[rankingItem.sex]);
            Icon.spriteName = rmodel.avatar;

            headItem.UpdateItem(rankingItem.lv, Icon.spriteName, (ENUM_CAREER)rankingItem.career, rankingItem.regenerateLv);
            headItem.gameObject.SetActive(false);
        }


        // Type 6 gets value sprite 1, type 7 gets sprite 2, and every other type gets sprite 3.
        switch (typeindex)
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

        if (typeindex == 6)
        {
            valueLabel.text = getTotalExp(rankingItem.lv);
        }
        else
        {
            valueLabel.text = Utils.NumConvert(rankingItem.mainVal);
        }
        LvLabel.text = LanguageRead.TextById("Basic_302")
            + rankingItem.lv.ToString();
    }

    /// <summary>
    /// Sums lvexp for levels 1 through lv in a long. For example, lv 3 adds the entries for levels
    /// 1, 2 and 3, while lv 0 or less returns 0 formatted by NumConvert.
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
