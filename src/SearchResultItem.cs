using LanveTo;

/// <summary>One result of a draw: a mercenary (lType 1) or an item, with its count and name.</summary>
public class SearchResultItem : RewardItem
{
    public void ShowItem(INFO_LOTTERY_ITEM data)
    {
        if (data.lType == 1)
        {
            UpdateMercenaryInfo(data.id, data.num);
        }
        else
        {
            UpdateInfo(data.id, data.num, false, true);
            UpdateName();
        }
    }
}
