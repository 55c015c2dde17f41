/*
 * Holds the latest server activation message for this trade, reached statically through the
 * GameData singleton's instance.
 */
namespace OBRANOR
{
    public class DevilTradeData
    {
        public LanveTo.W2C_PAY_DEAMON_DEAL_ACTIVATED tradeData;

        public static DevilTradeData Data
        {
            get
            {
                return Singleton<GameData>.Instance.devilTradeData;
            }
        }
    }
}
