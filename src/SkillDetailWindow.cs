/*
 * Detail popup for one skill. The three public Show overloads set HeroID (the player's account, a
 * mercenary's merId, or an ID from the caller) and show the unlock-level row only for player
 * skills. All three then share a private Show that works out the display level and fills the
 * labels from skill-level config.
 */
using OBRANOR;
using UnityEngine;

public class SkillDetailWindow : WindowBase
{
    public UILabel SkillName;
    public UILabel MP;
    public UILabel OpenLv;
    public UILabel Des;
    public UISprite Icon;
    public UILabel LvLable;
    public UIButton CloseBtn;


    private int HeroID;
    void Awake()
    {
        EventDelegate.Add( CloseBtn.onClick, OnCloseClick );
    }

    void OnCloseClick()
    {
        Singleton<UIManager>.Instance.removeWindow( this );
    }

    public void Show( SkillInfo_detail skill )
    {
        HeroID = Singleton<GameData>.Instance.playerData.iAccId;
        OpenLv.transform.parent.gameObject.SetActive( true );
        Show( skill.skillBase, skill.level );
    }

    public void Show( MercSkillInfo skill )
    {
        HeroID = skill.merId;
        OpenLv.transform.parent.gameObject.SetActive( false );
        Show( skill.skillBase, skill.lv );
    }
    public void Show( OBRANOR.Config.R2CfgSkill skill, int lv, int mercID )
    {
        HeroID = mercID;
        OpenLv.transform.parent.gameObject.SetActive( false );
        Show( skill, lv );
    }
    private void Show( OBRANOR.Config.R2CfgSkill skillbase, int lv )
    {
        // Level 0 counts as 1 and HeroID's bonus is added, capped at 10. For example, level 2 with
        // bonus 3 reads config key skillId * 100 + 5.
        int level = lv == 0 ? 1 : lv;
        int levelx = level + Singleton<SkillLogic>.Instance.getLvByRoleIDSkillID( HeroID, skillbase.skillId );
        if ( levelx > 10 )
        {
            levelx = 10;
        }
        SkillName.text = LanguageRead.TextById( skillbase.lanNameID );
        var cfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkillLevel>.dataMap.Get( skillbase.skillId * 100 + levelx );

        // An mp above 1 or equal to 0 prints plainly; other values print as percentages, so 0.5
        // gives 50%.
        MP.text = cfg.mp > 1 || cfg.mp == 0 ? cfg.mp.ToString() : ( cfg.mp * 100 ) + "%";
        Des.text = LanguageRead.TextById( cfg.lanDescID );
        // The unlock text is filled even when its row is hidden.
        string str = LanguageRead.TextById( "skilllv01", skillbase.openLv );
        OpenLv.text = str;
        Icon.spriteName = skillbase.skillIcon;
        LvLable.text = string.Format( "{0}{1}", LanguageRead.TextById( "Basic_302" ), levelx );
    }
}
