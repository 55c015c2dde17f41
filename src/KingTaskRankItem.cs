/*
 * Fills one row of the king task ranking list from the ranking data at the row's index. The wrap
 * panel calls UpdateItem when a row scrolls into view. The row shows a cup sprite or a rank
 * number, the name, points and head icon, and reports its own height.
 */
using UnityEngine;
using Assets.Scripts.R2Core;

public class KingTaskRankItem : CustomWrapPanelItemBase
{
    public UISprite rankSprite;
    public UILabel rankLabel;
    public UILabel nameLabel;
    public UILabel battleScoreLabel;
    public UILabel pointLabel;
    public PlayerHeadItem headItem;

    public override void UpdateItem(int index)
    {
        base.UpdateItem(index);
        LanveTo.INFO_RANK_ITEM info = RankingData.GetRankItemInfo(CommEnum.ENUM_RANK.RANK_ID_TASK_KING, index);

        // A missing entry leaves the row showing what it held before.
        if (info == null)
        {
            return;
        }
        rankSprite.gameObject.SetActive(false);
        rankLabel.gameObject.SetActive(false);

        // Indexes 0 to 2 show the gold, silver and bronze sprites. Later rows show a numbered
        // label, so index 3 displays rank 4.
        switch (index)
        {
            case 0:
                rankSprite.gameObject.SetActive(true);
                rankSprite.spriteName = "GoldCup";
                break;
            case 1:
                rankSprite.gameObject.SetActive(true);
                rankSprite.spriteName = "SilverCup";
                break;
            case 2:
                rankSprite.gameObject.SetActive(true);
                rankSprite.spriteName = "BronzeTrophy";
                break;
            default:
                rankLabel.gameObject.SetActive(true);
			rankLabel.text = LanguageRead.TextById("tran1002",index+1);
                break;
        }
        nameLabel.text = info.name;
        pointLabel.text = "x" + info.mainVal.ToString();

        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(transform);
        // The row reports its measured height as itemsize, so the wrap panel's spacing follows the
        // content.
        itemsize = (int)bounds.size.y;

        headItem.UpdateItem(info.lv, PlayerData.GetPlayerIconByCareer((ENUM_CAREER)(int)info.career, (Sex)(int)info.sex), (ENUM_CAREER)info.career, info.regenerateLv);
    }
}
