// Stand-in for the game's server: selling bag equipment for its R2CfgItem price, and the auto-sell
// switches per quality (white, green, blue, purple) that the battle screen's settings tab sets; a won map fight sells a
// piece of a switched-on quality (IdleBattle.cs).
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Auto-sell switches, 1 = sold: the last W2C_AUTO_SELL sent.</summary>
        public W2C_AUTO_SELL autoSell = new W2C_AUTO_SELL();
    }

    public static class Sell
    {
        /// <summary>Error codes: a piece not in the bag or worn (Equip's code), a locked piece (the client's own err1203).</summary>
        private const int NoEquip = 1201, Locked = 1203;

        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_EQUIP_SELL, (s, bytes) =>
            {
                Role r = s.role;
                List<INFO_EQUIP> sold = Codec.Read<C2W_EQUIP_SELL>(bytes).upArray.Distinct()
                    .Select(g => r.equips.Find(e => e.itemGuid == g)).ToList();
                if (sold.Count == 0 || sold.Any(e => e == null || e.roleId != 0)) { s.Error(NoEquip); return; }
                if (sold.Any(e => e.locked != 0)) { s.Error(Locked); return; }
                foreach (INFO_EQUIP e in sold)
                {
                    r.gold += R2ConfigBase<int, R2CfgItem>.dataMap[e.itemId].price;
                    r.equips.Remove(e);
                }
                s.Send(new W2C_EQUIP_SELL { gold = r.gold, melt = r.melt, delArray = sold.Select(e => e.itemGuid).ToList() });
            });
            server.On(ProtoID.C2W_AUTO_SELL_SET, (s, bytes) =>
            {
                C2W_AUTO_SELL_SET msg = Codec.Read<C2W_AUTO_SELL_SET>(bytes);
                s.role.autoSell = new W2C_AUTO_SELL { white = msg.white, green = msg.green, blue = msg.blue, purple = msg.purple };
                s.Send(s.role.autoSell);
            });
        }

        /// <summary>Whether the auto-sell switch of the piece's quality (white 1 .. purple 4) is on.</summary>
        public static bool Auto(Role r, R2CfgItem piece)
        {
            W2C_AUTO_SELL a = r.autoSell;
            return new int[] { 0, a.white, a.green, a.blue, a.purple }.ElementAtOrDefault(piece.quality) == 1;
        }
    }
}
