using System.Collections.Generic;
using LanveTo;

/// <summary>The latest W2C_RANK_COMM of each rank list (CommEnum.ENUM_RANK 1..11) and their title texts.</summary>
public class RankingData
{
    public Dictionary<int, W2C_RANK_COMM> RankingDic = new Dictionary<int, W2C_RANK_COMM>();
    /// <summary>Title and description text ids of rank lists 1..11, at index rank - 1.</summary>
    public List<string> RankTitleList = new List<string>();
    public List<string> RankDesList = new List<string>();

    public RankingData()
    {
        for (int rank = 1; rank <= 11; rank++)
        {
            RankTitleList.Add("Leaderboard" + (1000 + rank));
            RankDesList.Add("Leaderboard" + (1030 + rank));
        }
    }

    /// <summary>The entry at index of that rank list, or null when the list or the entry is missing.</summary>
    public static INFO_RANK_ITEM GetRankItemInfo(CommEnum.ENUM_RANK rank, int index)
    {
        W2C_RANK_COMM list;
        if (!Singleton<GameData>.Instance.rangkingData.RankingDic.TryGetValue((int)rank, out list) || list.list == null) return null;
        return index >= 0 && index < list.list.Count ? list.list[index] : null;
    }
}
