namespace LanveTo
{
    /// <summary>Activity kinds (typeId of an activity row): which window or icon an activity uses.</summary>
    public enum ActivityType
    {
        NoClick = 0, SignIn = 1, Task = 2, Shop = 3, Boss = 4, BulletinBoard = 5, OPActivtity = 6, FestivalActivity = 7,
        TurnPlate = 8, FruitMachine = 9, LuckyNineShop = 10, StoneShop = 11, DiamondPool = 12, KingTask = 13,
        RechargeReward = 14, LimiteShop = 15, YaoYiYao = 16,
    }

    /// <summary>Ids of the activity replies, from ProtoID.</summary>
    public enum EcmdType
    {
        CMD_W2C_ACTIVITY_RSP = ProtoID.W2C_ACTIVITY,
        CMD_W2C_LIMIT_ACTIVITY_RSP = ProtoID.W2C_LIMIT_ACTIVITY,
        CMD_W2C_LIMIT_ACTIVITY_REWARD_RSP = ProtoID.W2C_LIMIT_ACTIVITY_REWARD,
        CMD_W2C_DIAMOND_POOL_LOG_RSP = ProtoID.W2C_DIAMOND_POOL_LOG,
    }
}
