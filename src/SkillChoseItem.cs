/*
 * One row of the skill-choice list. Show fills the skill's name, level, MP cost, description, icon
 * and lock overlay, then sets the checkbox. Each checkbox change reports the row and its new value
 * through callback, which is invoked without a null check and so must be assigned before the first
 * change. Clicking the icon opens SkillWindow's detail popup for CurskillInfo.
 */
using OBRANOR;
using System;
using UnityEngine;

public class SkillChoseItem : MonoBehaviour
{
    public GameObject LockGo;
    public UILabel LockedLable;
    public UILabel SkillName;
    public UILabel MP;
    public UILabel DesLable;
    public UIToggle CheckBox;
    public UISprite skillIcon;
    public Action<SkillChoseItem, bool> callback;
    public SkillInfo_detail CurskillInfo;
    public GameObject IcObj;

    public UILabel indexLable;
    public GameObject eff;
    public UILabel Lv;
    private GameObject indexgo;
    void Awake()
    {
        indexgo = indexLable.cachedTransform.parent.gameObject;
        UIEventListener.Get( IcObj ).onClick = OnIconClick;
        EventDelegate.Add( CheckBox.onChange, OnCheckChange );

    }

    void OnIconClick( GameObject go )
    {
        Singleton<UIManager>.Instance.getWindow<SkillWindow>().ShowSkillDeatilWind( CurskillInfo );
    }

    void OnCheckChange()
    {
        callback( this, CheckBox.value );
        eff.SetActive( CheckBox.value );
    }

    public void Show( SkillInfo_detail skill, bool ischecked )
    {
        CurskillInfo = skill;
        Check( ischecked );

        // The lock shows only for a skill still at level 1 whose openLv is above the player's
        // level, and only while regenerateLv is 0.
        LockGo.SetActive( skill.level == 1 && skill.skillBase.openLv > Singleton<GameData>.Instance.playerData.iLv && Singleton<GameData>.Instance.playerData.accInfo.regenerateLv == 0 );
        LockedLable.text = LanguageRead.TextById( skill.skillBase.lanTextID );
        SkillName.text = LanguageRead.TextById( skill.skillBase.lanNameID );
        // Level 0 is displayed as 1. This player's bonus from SkillLogic is then added and the sum
        // capped at 10; for example, level 3 with bonus 9 gives 12, shown as 10.
        int level = skill.level == 0 ? 1 : skill.level;
        int levelx = level + Singleton<SkillLogic>.Instance.getLvByRoleIDSkillID( Singleton<GameData>.Instance.playerData.iAccId, skill.skillBase.skillId );
        if ( levelx > 10 )
        {
            levelx = 10;
        }
        // Level config is keyed by skillId * 100 + level, so skill 15 at level 4 reads key 1504.
        var skillbase = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkillLevel>.dataMap.Get( skill.skillBase.skillId * 100 + levelx );
        Lv.text = string.Format( "{0}{1}", LanguageRead.TextById( "Basic_302" ), levelx );
        DesLable.text = LanguageRead.TextById( skillbase.lanDescID );
        // An mp above 1 or exactly 0 prints as a plain number. Any other value is scaled to a
        // percentage: 0.25 gives 25% and 1 gives 100%.
        MP.text = LanguageRead.TextById( "Basic_278" ) + ( skillbase.mp > 1 || skillbase.mp == 0 ? skillbase.mp.ToString() : ( skillbase.mp * 100 ) + "%" );
        skillIcon.spriteName = skill.skillBase.skillIcon;
    }

    void Check( bool ischecked )
    {
        // Setting the value the toggle already has would raise no change, so it is flipped and
        // then restored. onChange therefore fires, and the owner's callback ends with the wanted
        // value.
        if ( CheckBox.value == ischecked )
        {
            CheckBox.value = !ischecked;
            CheckBox.value = ischecked;
        }
        else
        {
            CheckBox.value = ischecked;
        }
    }

    public void DisableCheckBox( bool enable )
    {
        // true leaves the checkbox clickable and false blocks it. The order badge is hidden either
        // way until SetIndex shows it again.
        indexgo.gameObject.SetActive( false );
        CheckBox.GetComponent<CheckBoxIsEnable>().IsEanble( enable );
    }

    public void SetIndex( int index )
    {
        indexgo.gameObject.SetActive( true );
        indexLable.text = index.ToString();
    }

}
