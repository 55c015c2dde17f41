/*
 * Requests leaderboards by type and caches each reply in GameData keyed by its rank id, so a newer
 * reply for the same id replaces the older one. Each reply then raises UpdateRanking with that id
 * and hides the connect window.
 */
using OBRANOR;
using LanveTo;

public class RankingLogic : Singleton<RankingLogic>
{
    /// <summary>
    /// These values are the byte sent as rank in ReqRankingList. For example, RANK_ID_ARENA sends
    /// 5.
    /// </summary>
    public enum RankType
    {
        RANK_ID_BTSCORE = 1,   // 战力
        RANK_ID_WARRIOR = 2,   //勇士
        RANK_ID_RANGER = 3,    //弓箭手
        RANK_ID_MAGE = 4,      //法师
        RANK_ID_ARENA = 5,     // 竞技
        RANK_ID_LV  = 6,       // 等级
        RANK_ID_GUILD = 7,     // 行会
        RANK_ID_TOTAL = 8,     // 充值
        RANK_ID_LUCKYSHOP = 9,  // 鉴定商店
    }
    public RankingLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_RANK_COMM, RecieverRankingList_Comm);
    }

    private void RecieverRankingList_Comm(ByteArray bytes)
    {
        W2C_RANK_COMM msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_RANK_COMM>(bytes);
        // Replacing by key keeps one cached reply per rank id.
        if (Singleton<GameData>.Instance.rangkingData.RankingDic.ContainsKey(msg.rank))
        {
            Singleton<GameData>.Instance.rangkingData.RankingDic[msg.rank] = msg;
        }
        else
        {
            Singleton<GameData>.Instance.rangkingData.RankingDic.Add(msg.rank, msg);
        }
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateRanking, new object[] { (int)msg.rank });

        Singleton<UIManager>.Instance.HideConnectWindow();
    }
    public void ReqRankingList(int type)
    {
        C2W_RANK_REQ msg = new C2W_RANK_REQ();
        msg.rank = (byte)type;
        Network.Instance.GetMsgSender().Send<C2W_RANK_REQ>(msg);
    }

}
