/*
 * Fills one ranking row with rank, name and win count and picks the camp sprite: team 1 uses
 * sprite 1, any other team uses sprite 2.
 */
using LanveTo;
using UnityEngine;

public class ValleyRankItem : MonoBehaviour
{
    public UILabel lblRank;

    public UILabel lblName;

    public UILabel lblWin;

    public SpriteSwitch spriteCamp;

    public void SetItem(INFO_VALLEY_RANK info)
    {
        this.lblRank.text = LanguageRead.TextById("tran1002", info.rank.ToString());
        this.lblName.text = info.roleName;
        this.lblWin.text = info.win.ToString();
        if (info.team == 1)
        {
            this.spriteCamp.ChangeSprite(1);
        }
        else
        {
            this.spriteCamp.ChangeSprite(2);
        }
    }
}
