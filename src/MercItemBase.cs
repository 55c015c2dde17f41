/*
 * Item view for one mercenary. Show stores the MercenaryInfo and fills the avatar, the career
 * sprite when one is assigned, the strengthen level and the stars. A click passes the item itself
 * to Callback when a callback is set.
 */
#region Using Directives

using System;

using UnityEngine;

#endregion

public class MercItemBase : MonoBehaviour
{
    public UISprite Icon;
    public SpriteSwitch career;
    public Stars stars;

    public System.Action<MercItemBase> Callback;
    public UILabel StrenthenLv;

    private void OnActiveBtnClick()
    {
        // Shows the Backpack1033 text as a red tip.
        TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1033"), R2Color.Red);
    }

    MercenaryInfo m_merc;
    public MercenaryInfo mercInfo { get { return m_merc; } }

    public void setCareerActive(bool active)
    {
        career.gameObject.SetActive(active);
    }



    void OnClick()
    {
        if (Callback != null)
        {
            Callback(this);
        }
    }


    /// <summary>
    /// Virtual so subclasses can extend the display; mercInfo returns the info stored here.
    /// </summary>
    public virtual void Show(MercenaryInfo merc)
    {
        m_merc = merc;
        var mercData = merc.mercBase;
        
        var modelData = DictionaryExtend.Get(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgModel>.dataMap, mercData.modelID);

        Icon.spriteName = modelData.avatar; 
        // career may be unassigned, so the sprite is switched only when it exists.
        if (career != null)
        {
            career.ChangeSprite(mercData.career);
        }
        
        // An unowned mercenary shows strengthen level 0 and its original stars as StarLV1. An
        // owned one shows the server's strengthen level and its current star count and type.
        if (merc.OwnMercanry == null)
        {
            StrenthenLv.text = "0";
            stars.gameObject.SetActive(true);
            stars.Show(merc.mercBase.oriStar, StarType.StarLV1);
        }
        else
        {
            StrenthenLv.text = merc.OwnMercanry.InfoFrServer.strenLv.ToString();
            stars.gameObject.SetActive(true);
            stars.Show(merc.CurStarNum, merc.CurStarType);
        }

    }
}
