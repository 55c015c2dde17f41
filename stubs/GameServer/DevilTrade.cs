// Stand-in for the game's server: the demon deal (DevilTradeWindow). When the demons of hell beat the role, the deal
// of the R2CfgPay product whose payType is 3 activates for it, once a UTC day; buying it goes through the pay
// request (Recharge.cs), whose order stays unpaid.
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Whether the demon deal was offered today.</summary>
        public bool dealOffered;
    }

    public static class DevilTrade
    {
        private const int DealPayType = 3;

        public static void Register(Server server)
        {
            server.world.newDay.Add(r => r.dealOffered = false);
        }

        /// <summary>After a lost hell fight: the deal's product, unless it was offered today or no product is a deal.</summary>
        public static void Offer(Session s)
        {
            R2CfgPay deal = R2ConfigBase<int, R2CfgPay>.dataMap.Values.FirstOrDefault(p => p.payType == DealPayType);
            if (deal == null || s.role.dealOffered)
                return;
            s.role.dealOffered = true;
            s.Send(new W2C_PAY_DEAMON_DEAL_ACTIVATED { productId = deal.productID });
        }
    }
}
