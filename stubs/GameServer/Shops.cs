// Stand-in for the game's server: the shops of ShopLogic beside the world shop, the gold buys and the lucky nine shop
// (Luck.cs). The honour shop (the arena's), the guild shop and the limited shop draw their goods from the R2CfgItem rows
// whose ItemFrom names the shop (its ShopType), six at a time, each good once a draw (R2cfgCommon "<ShopType>_buys"
// times) at its R2CfgItem price in the shop's own money; a refresh draws again for the R2cfgCommon "<ShopType>_refresh"
// price (no row: no refresh), and a new day draws again free.
// The hell shop sells its R2CfgHellShop rows (the client's buy names the row) for hell coins, as often as they are paid for.
// The level time shop opens when the role reaches a level of R2CfgShopLv (its rows of that lv are the goods, num the buys
// of each, -1 no limit) and the VIP time shop at each VIP level (the ItemFrom 5 goods), each for the R2cfgCommon
// "<ShopType>_time" seconds, in gold and diamonds; the shop message's money is then the seconds left, luck the next tier.
// The stone shop offers six lots of mercenary stones (R2CfgStoneShop rows, one to three stones at the row's diamonds each),
// each lot once; a refresh is free every R2cfgCommon "StoneShop_free" seconds, else it costs "StoneShop_refresh" diamonds.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using Assets.Scripts.Common;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Hell coins, the hell shop's money (honour, the arena shop's, is kept with the awards, Awards.cs).</summary>
        public int hellCoin;
        /// <summary>The goods each drawing shop offers now, by ShopType: drawn when first opened, on a refresh and on a new day.</summary>
        public Dictionary<byte, List<INFO_SHOP_ITEM>> shopGoods = new Dictionary<byte, List<INFO_SHOP_ITEM>>();
        /// <summary>The level and VIP time shops by ShopType: the tier opened last (a level, a VIP level), when it closes, its goods.</summary>
        public Dictionary<byte, TimeShop> timeShops = new Dictionary<byte, TimeShop>();
        /// <summary>When the stone shop's next free refresh comes (0: it is there now).</summary>
        public int stoneFreeAt;
    }

    public class TimeShop
    {
        public int tier, ends;
        public List<INFO_SHOP_ITEM> goods = new List<INFO_SHOP_ITEM>();
    }

    public static class Shops
    {
        /// <summary>The money types of the shop messages (ShopLogic.MoneyType); hell coins go by their currency item id.</summary>
        public const byte Gold = 1, Diamond = 2, Honor = 3, GuildGold = 6, HellCoin = 12;
        private const int Slots = 6;
        private const int NotEnoughGold = 1003, NotEnoughDiamond = 1004, NotEnoughHonor = 1010, NoBuysLeft = 2803,
            NotEnoughGuildGold = 4601, NotEnoughHellCoin = 4602, NoRefresh = 4603, Closed = 4604;

        /// <summary>The shops that draw their goods, and the money each one takes.</summary>
        private static readonly Dictionary<byte, byte> drawn = new Dictionary<byte, byte>
        {
            { (byte)ShopType.Honor, Honor }, { (byte)ShopType.Guild, GuildGold }, { (byte)ShopType.StoneShop, Diamond },
            { (byte)ShopType.LimiteShop, Diamond },
        };

        /// <summary>Registered after Shop: the types that are not these shops' go on to the handlers before.</summary>
        public static void Register(Server server)
        {
            World world = server.world;
            world.newDay.Add(r => r.shopGoods.Clear());
            Server.Handler login = server.Registered(ProtoID.C2G_PLAYER_LOGIN);
            server.On(ProtoID.C2G_PLAYER_LOGIN, (s, bytes) =>
            {
                login(s, bytes);
                if (s.role != null)
                    TierUp(s);
            });
            Server.Handler get = server.Registered(ProtoID.C2W_SHOP_GET), buy = server.Registered(ProtoID.C2W_SHOP_BUY);
            server.On(ProtoID.C2W_SHOP_GET, (s, bytes) =>
            {
                int at = bytes.Position;
                byte type = Codec.Read<C2W_SHOP_GET>(bytes).ShopType;
                if (!Owns(type)) { bytes.Position = at; get(s, bytes); return; }
                Send(world, s, type);
            });
            server.On(ProtoID.C2W_SHOP_BUY, (s, bytes) =>
            {
                int at = bytes.Position;
                C2W_SHOP_BUY msg = Codec.Read<C2W_SHOP_BUY>(bytes);
                if (!Owns(msg.ShopType)) { bytes.Position = at; buy(s, bytes); return; }
                if (msg.ShopType == (byte)ShopType.HellShop)
                    BuyHell(world, s, msg.index);
                else if (msg.ShopType == (byte)ShopType.StoneShop)
                {
                    BuyStones(world, s, msg.index - 1);
                    Send(world, s, msg.ShopType);
                }
                else if (IsTimed(msg.ShopType))
                {
                    TimeShop shop = OpenShop(s.role, msg.ShopType);
                    if (!Error(s, shop == null ? Closed : 0))
                        Buy(world, s, shop.goods, msg.index - 1);
                    SendTimed(s, msg.ShopType);
                }
                else
                {
                    Buy(world, s, Goods(s.role, msg.ShopType), msg.index - 1);
                    Send(world, s, msg.ShopType);
                }
            });
            server.On(ProtoID.C2W_SHOP_REFRESH, (s, bytes) =>
            {
                int at = bytes.Position;
                byte type = Codec.Read<C2W_SHOP_REFRESH>(bytes).ShopType;
                if (!drawn.ContainsKey(type))
                {
                    // A time shop is sent as it stands (the client asks when its countdown ends); a shop whose goods
                    // are fixed sends them again, as asking for them does.
                    bytes.Position = at;
                    server.Registered(ProtoID.C2W_SHOP_GET)(s, bytes);
                    return;
                }
                int price = RefreshPrice(type);
                if (type == (byte)ShopType.StoneShop && s.role.stoneFreeAt <= World.Now())
                    s.role.stoneFreeAt = World.Now() + int.Parse(R2ConfigBase<string, R2cfgCommon>.dataMap["StoneShop_free"].value);
                else if (Error(s, price == 0 ? NoRefresh : Pay(world, s, drawn[type], price, ProtoID.C2W_SHOP_REFRESH)))
                    return;
                s.role.shopGoods.Remove(type);
                Send(world, s, type);
            });
            server.On(ProtoID.C2W_SHOP_BUY_ALL, (s, bytes) =>
            {
                byte type = Codec.Read<C2W_SHOP_BUY_ALL>(bytes).ShopType;
                TimeShop shop = IsTimed(type) ? OpenShop(s.role, type) : null;
                if (Error(s, shop == null ? Closed : 0))
                    return;
                // Every buy left of every limited good, paid at once or not at all.
                int cost = shop.goods.Sum(g => g.money * Left(g));
                if (!Error(s, cost == 0 ? NoBuysLeft : Pay(world, s, shop.goods[0].moneyType, cost, ProtoID.C2W_SHOP_BUY_ALL)))
                {
                    foreach (INFO_SHOP_ITEM g in shop.goods.Where(g => Left(g) > 0))
                    {
                        Awards.Give(world, s, g.itemId, g.num * Left(g), ProtoID.C2W_SHOP_BUY_ALL);
                        s.Send(new W2C_SHOP_BUY { itemId = g.itemId, num = g.num * Left(g) });
                        g.hadBuyTimes = g.buyTimes;
                    }
                }
                SendTimed(s, type);
            });
        }

        /// <summary>The buys left of a good with a limit (0 for a good without one).</summary>
        private static int Left(INFO_SHOP_ITEM g)
        {
            return g.buyTimes > 0 ? g.buyTimes - g.hadBuyTimes : 0;
        }

        private static bool Owns(byte type)
        {
            return drawn.ContainsKey(type) || type == (byte)ShopType.HellShop || IsTimed(type);
        }

        private static bool IsTimed(byte type)
        {
            return type == (byte)ShopType.LVShop || type == (byte)ShopType.VIPShop;
        }

        /// <summary>The balance of the shop's money, then its goods and refresh price.</summary>
        private static void Send(World world, Session s, byte type)
        {
            if (IsTimed(type))
            {
                SendTimed(s, type);
                return;
            }
            if (type == (byte)ShopType.HellShop)
            {
                SendBalance(world, s, HellCoin);
                s.Send(new W2C_SHOP_REFRESH { ShopType = type, moneyType = HellCoin, items = HellGoods() });
                return;
            }
            byte money = drawn[type];
            SendBalance(world, s, money);
            W2C_SHOP_REFRESH msg = new W2C_SHOP_REFRESH { ShopType = type, moneyType = money, money = RefreshPrice(type), items = Goods(s.role, type) };
            if (type == (byte)ShopType.StoneShop)
            {
                // The seconds to the next free refresh (refreshTimes 1: it is there), and on each lot the seconds
                // until the lots are drawn again by themselves, at the next UTC day.
                msg.luck = Math.Max(0, s.role.stoneFreeAt - World.Now());
                msg.refreshTimes = (byte)(msg.luck == 0 ? 1 : 0);
                int redraw = (int)(DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalSeconds;
                msg.items.ForEach(g => g.money = redraw);
            }
            s.Send(msg);
        }

        private static List<INFO_SHOP_ITEM> HellGoods()
        {
            return R2ConfigBase<int, R2CfgHellShop>.dataMap.Values.OrderBy(h => h.id).Select(h => new INFO_SHOP_ITEM
            {
                itemId = (short)h.itemId, num = 1, moneyType = HellCoin, money = h.hellCoin, off = 100, subType = (byte)ShopSubType.GOODS
            }).ToList();
        }

        /// <summary>The tier a time shop is at for the role: the highest R2CfgShopLv lv the role has reached, or its VIP level; 0 for none.</summary>
        private static int Tier(Role r, byte type)
        {
            if (type == (byte)ShopType.VIPShop)
                return r.viplv;
            return R2ConfigBase<int, R2CfgShopLv>.dataMap.Values.Where(l => l.lv <= r.lv).Select(l => l.lv).DefaultIfEmpty(0).Max();
        }

        private static int NextTier(Role r, byte type)
        {
            if (type == (byte)ShopType.VIPShop)
                return R2ConfigBase<int, R2CfgVIP>.dataMap.ContainsKey(r.viplv + 1) ? r.viplv + 1 : 0;
            return R2ConfigBase<int, R2CfgShopLv>.dataMap.Values.Where(l => l.lv > r.lv).Select(l => l.lv).DefaultIfEmpty(0).Min();
        }

        /// <summary>Opens the time shops whose tier the role has just reached, with their goods, and sends each open one.</summary>
        public static void TierUp(Session s)
        {
            Role r = s.role;
            foreach (byte type in new[] { (byte)ShopType.LVShop, (byte)ShopType.VIPShop })
            {
                TimeShop shop;
                r.timeShops.TryGetValue(type, out shop);
                int tier = Tier(r, type);
                if (tier > 0 && (shop == null || tier > shop.tier))
                {
                    R2cfgCommon time = R2ConfigBase<string, R2cfgCommon>.dataMap.Get((ShopType)type + "_time");
                    r.timeShops[type] = shop = new TimeShop { tier = tier, ends = World.Now() + (time == null ? 0 : int.Parse(time.value)), goods = TimedGoods(type, tier) };
                }
                if (OpenShop(r, type) != null)
                    SendTimed(s, type);
            }
        }

        /// <summary>The level shop's R2CfgShopLv rows of its tier for gold; the VIP shop's ItemFrom 5 goods for diamonds.</summary>
        private static List<INFO_SHOP_ITEM> TimedGoods(byte type, int tier)
        {
            if (type == (byte)ShopType.VIPShop)
                return R2ConfigBase<int, R2CfgItem>.dataMap.Values.Where(i => i.ItemFrom == type && i.price > 0).OrderBy(i => i.itemID)
                    .Select(i => Good((short)i.itemID, Diamond, 1)).ToList();
            return R2ConfigBase<int, R2CfgShopLv>.dataMap.OrderBy(kv => kv.Key).Select(kv => kv.Value).Where(l => l.lv == tier)
                .Select(l => Good((short)l.itemId, Gold, l.num)).ToList();
        }

        private static INFO_SHOP_ITEM Good(short itemId, byte money, int buys)
        {
            return new INFO_SHOP_ITEM
            {
                itemId = itemId, num = 1, moneyType = money, money = R2ConfigBase<int, R2CfgItem>.dataMap[itemId].price, off = 100,
                buyTimes = (byte)Math.Max(buys, 0), subType = (byte)ShopSubType.GOODS
            };
        }

        /// <summary>The time shop while its time runs, else null.</summary>
        private static TimeShop OpenShop(Role r, byte type)
        {
            TimeShop shop;
            return r.timeShops.TryGetValue(type, out shop) && shop.ends > World.Now() ? shop : null;
        }

        /// <summary>A time shop: its seconds left and goods while open, none when closed; luck is the next tier (0: the last is reached).</summary>
        private static void SendTimed(Session s, byte type)
        {
            TimeShop shop = OpenShop(s.role, type);
            s.Send(new W2C_SHOP_REFRESH
            {
                ShopType = type, moneyType = type == (byte)ShopType.VIPShop ? Diamond : Gold, money = shop == null ? 0 : shop.ends - World.Now(),
                luck = NextTier(s.role, type), items = shop == null ? new List<INFO_SHOP_ITEM>() : shop.goods
            });
        }

        /// <summary>Buys the stone lot at index (from 0), once (its buyTimes are the buys left), at the row's diamonds a stone.</summary>
        private static void BuyStones(World world, Session s, int index)
        {
            List<INFO_SHOP_ITEM> lots = Goods(s.role, (byte)ShopType.StoneShop);
            if (index < 0 || index >= lots.Count)
                return;
            INFO_SHOP_ITEM lot = lots[index];
            int price = R2ConfigBase<int, R2CfgStoneShop>.dataMap[lot.itemId].diamond * lot.num;
            if (Error(s, lot.buyTimes == 0 ? NoBuysLeft : Pay(world, s, Diamond, price, ProtoID.C2W_SHOP_BUY)))
                return;
            lot.buyTimes = 0;
            Awards.Give(world, s, lot.itemId, lot.num, ProtoID.C2W_SHOP_BUY);
            s.Send(new W2C_SHOP_BUY { itemId = lot.itemId, num = lot.num });
        }

        /// <summary>Buys the R2CfgHellShop row id for its hell coins.</summary>
        private static void BuyHell(World world, Session s, int id)
        {
            R2CfgHellShop row;
            if (!R2ConfigBase<int, R2CfgHellShop>.dataMap.TryGetValue(id, out row)
                || Error(s, Pay(world, s, HellCoin, row.hellCoin, ProtoID.C2W_SHOP_BUY)))
                return;
            Awards.Give(world, s, (short)row.itemId, 1, ProtoID.C2W_SHOP_BUY);
            s.Send(new W2C_SHOP_BUY { itemId = (short)row.itemId, num = 1 });
        }

        private static List<INFO_SHOP_ITEM> Goods(Role r, byte type)
        {
            List<INFO_SHOP_ITEM> goods;
            if (!r.shopGoods.TryGetValue(type, out goods))
                r.shopGoods[type] = goods = Draw(r, type);
            return goods;
        }

        /// <summary>Six of the goods the shop sells at the role's level, at random, shown in item order; six lots of stones.</summary>
        private static List<INFO_SHOP_ITEM> Draw(Role r, byte type)
        {
            if (type == (byte)ShopType.StoneShop)
            {
                List<R2CfgStoneShop> stones = R2ConfigBase<int, R2CfgStoneShop>.dataMap.Values.Where(t => t.diamond > 0).ToList();
                return Enumerable.Range(0, Slots).Select(i => stones[Random.Shared.Next(stones.Count)]).Select(t => new INFO_SHOP_ITEM
                {
                    itemId = (short)t.itemId, num = Random.Shared.Next(1, 4), moneyType = Diamond, off = 100, buyTimes = 1, subType = (byte)ShopSubType.GOODS
                }).ToList();
            }
            R2cfgCommon buys = R2ConfigBase<string, R2cfgCommon>.dataMap.Get((ShopType)type + "_buys");
            return R2ConfigBase<int, R2CfgItem>.dataMap.Values.Where(i => i.ItemFrom == type && i.price > 0 && i.lv <= r.lv)
                .OrderBy(i => Random.Shared.Next()).Take(Slots).OrderBy(i => i.itemID)
                .Select(i => new INFO_SHOP_ITEM
                {
                    itemId = (short)i.itemID, num = 1, moneyType = drawn[type], money = i.price, off = 100,
                    buyTimes = (byte)(buys == null ? 1 : int.Parse(buys.value)), subType = (byte)ShopSubType.GOODS
                }).ToList();
        }

        private static int RefreshPrice(byte type)
        {
            R2cfgCommon row = R2ConfigBase<string, R2cfgCommon>.dataMap.Get((ShopType)type + "_refresh");
            return row == null ? 0 : int.Parse(row.value);
        }

        /// <summary>Buys the good at index (from 0) once, within its buys (buyTimes 0: no limit): its price is taken in its
        /// money and it goes to the role; else the error.</summary>
        private static void Buy(World world, Session s, List<INFO_SHOP_ITEM> goods, int index)
        {
            if (index < 0 || index >= goods.Count)
                return;
            INFO_SHOP_ITEM g = goods[index];
            if (Error(s, g.buyTimes > 0 && g.hadBuyTimes >= g.buyTimes ? NoBuysLeft : Pay(world, s, g.moneyType, g.money, ProtoID.C2W_SHOP_BUY)))
                return;
            g.hadBuyTimes++;
            Awards.Give(world, s, g.itemId, g.num, ProtoID.C2W_SHOP_BUY);
            s.Send(new W2C_SHOP_BUY { itemId = g.itemId, num = g.num });
        }

        public static bool Error(Session s, int code)
        {
            if (code != 0)
                s.Error(code);
            return code != 0;
        }

        private static int GuildGoldOf(World world, Role r)
        {
            Guild g = Guilds.Of(world, r);
            int have = 0;
            if (g != null)
                g.gold.TryGetValue(r.id, out have);
            return have;
        }

        /// <summary>Sends the role's balance of a money (gold and diamonds the client always has).</summary>
        public static void SendBalance(World world, Session s, byte money)
        {
            Role r = s.role;
            if (money == Honor)
                s.Send(new W2C_HONOR_UPDATE { balance = r.honor });
            else if (money == GuildGold)
                s.Send(new W2C_GUILDGOLD_UPDATE { balance = GuildGoldOf(world, r) });
            else if (money == HellCoin)
                s.Send(new W2C_HELL_COIN_UPDATE { balance = r.hellCoin });
        }

        /// <summary>Takes amount of a money from the role and sends its new balance: 0, or the error code when it has too little.</summary>
        public static int Pay(World world, Session s, byte money, int amount, short op)
        {
            Role r = s.role;
            long have = money == Gold ? r.gold : money == Diamond ? r.diamond : money == Honor ? r.honor
                : money == HellCoin ? r.hellCoin : money == GuildGold ? GuildGoldOf(world, r) : 0;
            if (have < amount)
                return money == Gold ? NotEnoughGold : money == Diamond ? NotEnoughDiamond : money == Honor ? NotEnoughHonor
                    : money == HellCoin ? NotEnoughHellCoin : NotEnoughGuildGold;
            if (amount == 0)
                return 0;
            if (money == Gold)
            {
                r.gold -= amount;
                s.Send(new W2C_GOLD_UPDATE { val = -amount, balance = r.gold, op = op });
            }
            else if (money == Diamond)
            {
                r.diamond -= amount;
                s.Send(new W2C_DIAMOND_UPDATE { val = -amount, balance = r.diamond, op = op });
            }
            else if (money == Honor)
            {
                r.honor -= amount;
                s.Send(new W2C_HONOR_UPDATE { val = -amount, balance = r.honor, op = op });
            }
            else if (money == HellCoin)
            {
                r.hellCoin -= amount;
                s.Send(new W2C_HELL_COIN_UPDATE { val = -amount, balance = r.hellCoin, op = op });
            }
            else
            {
                Guild g = Guilds.Of(world, r);
                g.gold[r.id] = (int)have - amount;
                s.Send(new W2C_GUILDGOLD_UPDATE { balance = g.gold[r.id] });
            }
            return 0;
        }
    }
}
