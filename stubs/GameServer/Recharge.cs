// Stand-in for the game's server: recharge. A pay request for an R2CfgPay product gets an order that stays
// open and unpaid (no store pays here: no diamonds, no VIP experience); the first-recharge gift goes out with the activity list.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class Recharge
    {
        /// <summary>The first-recharge gift's R2CfgGift row (the gift item FirstRechargeWindow claims).</summary>
        public const int FirstGift = 10092;
        private const int NoSuchProduct = 1019;

        /// <summary>Registered after Play: the activity list is answered as before, then the gift follows.</summary>
        public static void Register(Server server)
        {
            Server.Handler activity = server.Registered(ProtoID.C2W_ACTIVITY);
            server.On(ProtoID.C2W_ACTIVITY, (s, bytes) =>
            {
                activity(s, bytes);
                s.Send(Gift(server.world, s.role));
            });
            server.On(ProtoID.C2W_PAY, (s, bytes) =>
            {
                int product = Codec.Read<C2W_PAY>(bytes).productID;
                if (!R2ConfigBase<int, R2CfgPay>.dataMap.ContainsKey(product))
                {
                    s.Error(NoSuchProduct);
                    return;
                }
                string order = s.role.id + "-" + server.world.NewGuid();
                s.role.openOrders[order] = product;
                s.Send(new W2C_PAY_ORDER { productID = product, orderID = order });
            });
        }

        /// <summary>The gift's items; its state is "not recharged", since no order of any role is ever paid here.</summary>
        private static W2C_FIRST_PAY_GIFT Gift(World world, Role r)
        {
            W2C_FIRST_PAY_GIFT msg = new W2C_FIRST_PAY_GIFT { state = (byte)FirstRechargeState.NotCharge };
            R2CfgGift gift = R2ConfigBase<int, R2CfgGift>.dataMap.Get(FirstGift);
            if (gift != null)
                msg.items = gift.giftID.Select((id, i) => new INFO_ITEM { itemGuid = world.NewGuid(), itemId = (short)id, stack = gift.num[i] }).ToList();
            return msg;
        }
    }
}
