// Stand-in for the game's server: the shops of ShopLogic beside the world shop and the gold buys. The honour
// shop (the arena's) and the guild shop draw their goods from the R2CfgItem rows whose ItemFrom names the shop
// (its ShopType), six at a time, each good once a draw at its R2CfgItem price in the shop's own money; a refresh
// draws again for the R2cfgCommon "<ShopType>_refresh" price (no row: no refresh), and a new day draws again free.
// The hell shop sells its R2CfgHellShop rows (the client's buy names the row) for hell coins, as often as they are paid for.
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
        /// <summary>Honour, the arena shop's money, and hell coins, the hell shop's.</summary>
        public int honor, hellCoin;
        /// <summary>The goods each drawing shop offers now, by ShopType: drawn when first opened, on a refresh and on a new day.</summary>
        public Dictionary<byte, List<INFO_SHOP_ITEM>> shopGoods = new Dictionary<byte, List<INFO_SHOP_ITEM>>();
    }

    public static class Shops
    {
        /// <summary>The money types of the shop messages (ShopLogic.MoneyType); hell coins go by their currency item id.</summary>
        public const byte Gold = 1, Diamond = 2, Honor = 3, GuildGold = 6, HellCoin = 12;
        private const short ExpItem = 7;
        private const int Slots = 6;
        private const int NotEnoughGold = 1003, NotEnoughDiamond = 1004, NotEnoughHonor = 1010, NoBuysLeft = 2803,
            NotEnoughGuildGold = 4601, NotEnoughHellCoin = 4602, NoRefresh = 4603;

        /// <summary>The shops that draw their goods, and the money each one takes.</summary>
        private static readonly Dictionary<byte, byte> drawn = new Dictionary<byte, byte>
        {
            { (byte)ShopType.Honor, Honor }, { (byte)ShopType.Guild, GuildGold },
        };

        /// <summary>Registered after Shop: the types that are not these shops' go on to the handlers before.</summary>
        public static void Register(Server server)
        {
            World world = server.world;
            world.newDay.Add(r => r.shopGoods.Clear());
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
                else
                {
                    Buy(world, s, msg.ShopType, msg.index - 1);
                    Send(world, s, msg.ShopType);
                }
            });
            server.On(ProtoID.C2W_SHOP_REFRESH, (s, bytes) =>
            {
                int at = bytes.Position;
                byte type = Codec.Read<C2W_SHOP_REFRESH>(bytes).ShopType;
                if (!drawn.ContainsKey(type))
                {
                    // A shop whose goods are fixed sends them again, as asking for them does.
                    bytes.Position = at;
                    server.Registered(ProtoID.C2W_SHOP_GET)(s, bytes);
                    return;
                }
                int price = RefreshPrice(type);
                if (Error(s, price == 0 ? NoRefresh : Pay(world, s, drawn[type], price, ProtoID.C2W_SHOP_REFRESH)))
                    return;
                s.role.shopGoods.Remove(type);
                Send(world, s, type);
            });
        }

        private static bool Owns(byte type)
        {
            return drawn.ContainsKey(type) || type == (byte)ShopType.HellShop;
        }

        /// <summary>The balance of the shop's money, then its goods and refresh price.</summary>
        private static void Send(World world, Session s, byte type)
        {
            if (type == (byte)ShopType.HellShop)
            {
                SendBalance(world, s, HellCoin);
                s.Send(new W2C_SHOP_REFRESH { ShopType = type, moneyType = HellCoin, items = HellGoods() });
                return;
            }
            byte money = drawn[type];
            SendBalance(world, s, money);
            s.Send(new W2C_SHOP_REFRESH { ShopType = type, moneyType = money, money = RefreshPrice(type), items = Goods(s.role, type) });
        }

        private static List<INFO_SHOP_ITEM> HellGoods()
        {
            return R2ConfigBase<int, R2CfgHellShop>.dataMap.Values.OrderBy(h => h.id).Select(h => new INFO_SHOP_ITEM
            {
                itemId = (short)h.itemId, num = 1, moneyType = HellCoin, money = h.hellCoin, off = 100, subType = (byte)ShopSubType.GOODS
            }).ToList();
        }

        /// <summary>Buys the R2CfgHellShop row id for its hell coins.</summary>
        private static void BuyHell(World world, Session s, int id)
        {
            R2CfgHellShop row;
            if (!R2ConfigBase<int, R2CfgHellShop>.dataMap.TryGetValue(id, out row)
                || Error(s, Pay(world, s, HellCoin, row.hellCoin, ProtoID.C2W_SHOP_BUY)))
                return;
            Give(world, s, (short)row.itemId, 1, ProtoID.C2W_SHOP_BUY);
            s.Send(new W2C_SHOP_BUY { itemId = (short)row.itemId, num = 1 });
        }

        private static List<INFO_SHOP_ITEM> Goods(Role r, byte type)
        {
            List<INFO_SHOP_ITEM> goods;
            if (!r.shopGoods.TryGetValue(type, out goods))
                r.shopGoods[type] = goods = Draw(r, type);
            return goods;
        }

        /// <summary>Six of the goods the shop sells at the role's level, at random, shown in item order.</summary>
        private static List<INFO_SHOP_ITEM> Draw(Role r, byte type)
        {
            return R2ConfigBase<int, R2CfgItem>.dataMap.Values.Where(i => i.ItemFrom == type && i.price > 0 && i.lv <= r.lv)
                .OrderBy(i => Random.Shared.Next()).Take(Slots).OrderBy(i => i.itemID)
                .Select(i => new INFO_SHOP_ITEM
                {
                    itemId = (short)i.itemID, num = 1, moneyType = drawn[type], money = i.price, off = 100, buyTimes = 1, subType = (byte)ShopSubType.GOODS
                }).ToList();
        }

        private static int RefreshPrice(byte type)
        {
            R2cfgCommon row = R2ConfigBase<string, R2cfgCommon>.dataMap.Get((ShopType)type + "_refresh");
            return row == null ? 0 : int.Parse(row.value);
        }

        /// <summary>Buys the good at index (from 0) once: its price is taken in its money and it goes to the role; else the error.</summary>
        private static void Buy(World world, Session s, byte type, int index)
        {
            List<INFO_SHOP_ITEM> goods = Goods(s.role, type);
            if (index < 0 || index >= goods.Count)
                return;
            INFO_SHOP_ITEM g = goods[index];
            if (Error(s, g.hadBuyTimes >= g.buyTimes ? NoBuysLeft : Pay(world, s, g.moneyType, g.money, ProtoID.C2W_SHOP_BUY)))
                return;
            g.hadBuyTimes++;
            Give(world, s, g.itemId, g.num, ProtoID.C2W_SHOP_BUY);
            s.Send(new W2C_SHOP_BUY { itemId = g.itemId, num = g.num });
        }

        public static bool Error(Session s, int code)
        {
            if (code != 0)
                s.Send(new W2C_SERVER_ERROR { errcode = code });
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

        /// <summary>Gives num of an item: gold, diamonds, honour, hell coins or experience to the role, a piece of equipment
        /// (R2CfgItem typeID 1) to the equipment bag, anything else to the item bag.</summary>
        public static void Give(World world, Session s, short itemId, int num, short op)
        {
            Role r = s.role;
            R2CfgItem cfg = R2ConfigBase<int, R2CfgItem>.dataMap.Get(itemId);
            if (itemId == Gold)
            {
                r.gold += num;
                s.Send(new W2C_GOLD_UPDATE { val = num, balance = r.gold, op = op });
            }
            else if (itemId == Diamond)
            {
                r.diamond += num;
                s.Send(new W2C_DIAMOND_UPDATE { val = num, balance = r.diamond, op = op });
            }
            else if (itemId == Honor)
            {
                r.honor += num;
                s.Send(new W2C_HONOR_UPDATE { val = num, balance = r.honor, op = op });
            }
            else if (itemId == HellCoin)
            {
                r.hellCoin += num;
                s.Send(new W2C_HELL_COIN_UPDATE { val = num, balance = r.hellCoin, op = op });
            }
            else if (itemId == ExpItem)
                Pack.AddExp(r, s, num);
            else if (cfg != null && cfg.typeID == 1)
            {
                W2C_EQUIP_BAG_UPDATE update = new W2C_EQUIP_BAG_UPDATE { op = op };
                for (int i = 0; i < num; i++)
                {
                    INFO_EQUIP e = new INFO_EQUIP { itemGuid = world.NewGuid(), itemId = itemId };
                    r.equips.Add(e);
                    update.upArray.Add(e);
                }
                s.Send(update);
            }
            else
            {
                INFO_ITEM stack = r.items.Find(i => i.itemId == itemId);
                if (stack == null)
                    r.items.Add(stack = new INFO_ITEM { itemGuid = world.NewGuid(), itemId = itemId });
                stack.stack += num;
                s.Send(new W2C_ITEM_BAG_UPDATE { op = op, upArray = { stack } });
            }
        }
    }
}
