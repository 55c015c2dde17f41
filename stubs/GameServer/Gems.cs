// Stand-in for the game's server: strengthening a piece for stones and gold (the costs the transform window shows),
// opening its gem sockets (the first for gold, the next ones for a drill each), putting gems on and taking them off,
// upgrading gems with luck (R2CfgGem), breaking them down, and composing items and suit pieces (R2CfgCompose).
using System;
using LanveTo;
using OBRANOR.Config;
using UnityEngine;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Gem upgrade luck (W2C_GEM_COMPOSE.luck): it grows with each try and an upgrade succeeds once it reaches the gem's maxLuck.</summary>
        public short gemLuck;
    }

    public static class Gems
    {
        /// <summary>Luck a gem upgrade try adds; the sockets a piece has at most; the drill that opens socket 2 (3 and 4 the next ids).</summary>
        private const short LuckPerTry = 10, MaxSockets = 4, FirstDrill = 10013;
        /// <summary>Error codes: a piece not in the bag or on the hero (Equip's code), gold short (the client's own code); the top
        /// strengthening level, stones short, every socket open, no drill, no such gem, no empty socket, materials or crystals short.</summary>
        private const int NoEquip = 1201, NotEnoughGold = 1003, TopLevel = 4105, NotEnoughStones = 4106, AllOpen = 4107, NoDrill = 4108,
            NoGem = 4109, NoSocket = 4110, NotEnoughItems = 4111, NotEnoughMelt = 4101;

        public static void Register(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2W_STRENGTHEN_EQUIP, (s, bytes) =>
            {
                Role r = s.role;
                INFO_EQUIP e = Find(r, Codec.Read<C2W_STRENGTHEN_EQUIP>(bytes).itemGuid);
                if (e == null) { s.Error(NoEquip); return; }
                if (!R2ConfigBase<int, R2CfgStrengthen>.dataMap.ContainsKey(e.strenLv + 1)) { s.Error(TopLevel); return; }
                int lv = R2ConfigBase<int, R2CfgItem>.dataMap[e.itemId].lv;
                int stones = (int)Mathf.Floor(Mathf.Pow(e.strenLv + 1, 3.2f) + Mathf.Pow((float)lv / 5, 1.6f));
                int gold = (int)Mathf.Floor(Mathf.Pow(e.strenLv + 1, 2.5f) * lv * 60);
                INFO_ITEM stack = r.items.Find(i => i.itemId == Smelt.Stone);
                if (stack == null || stack.stack < stones) { s.Error(NotEnoughStones); return; }
                if (r.gold < gold) { s.Error(NotEnoughGold); return; }
                Bag.Take(s, stack, stones);
                TakeGold(s, gold, ProtoID.C2W_STRENGTHEN_EQUIP);
                e.strenLv++;
                Changed(s, e);
                s.Send(new W2C_STRENGTHEN_EQUIP { itemGuid = e.itemGuid, strenLv = e.strenLv });
            });
            server.On(ProtoID.C2W_EQUIP_OPEN_HOLE, (s, bytes) =>
            {
                Role r = s.role;
                INFO_EQUIP e = Find(r, Codec.Read<C2W_EQUIP_OPEN_HOLE>(bytes).itemGuid);
                if (e == null) { s.Error(NoEquip); return; }
                if (e.gem.Count >= MaxSockets) { s.Error(AllOpen); return; }
                if (e.gem.Count == 0)
                {
                    int gold = R2ConfigBase<int, R2CfgItem>.dataMap[e.itemId].lv * 1000;
                    if (r.gold < gold) { s.Error(NotEnoughGold); return; }
                    TakeGold(s, gold, ProtoID.C2W_EQUIP_OPEN_HOLE);
                }
                else
                {
                    INFO_ITEM drill = r.items.Find(i => i.itemId == FirstDrill + e.gem.Count - 1);
                    if (drill == null) { s.Error(NoDrill); return; }
                    Bag.Take(s, drill, 1);
                }
                e.gem.Add(0);
                s.Send(new W2C_EQUIP_OPEN_HOLE { equip = e });
            });
            // Gems fill the sockets from the first, so a socket's gem and the client's list of gem icons stay in step.
            server.On(ProtoID.C2W_GEM_ON, (s, bytes) =>
            {
                C2W_GEM_ON msg = Codec.Read<C2W_GEM_ON>(bytes);
                Role r = s.role;
                INFO_EQUIP e = Find(r, msg.itemGuid);
                INFO_ITEM gem = r.items.Find(i => i.itemId == msg.itemId);
                if (e == null) { s.Error(NoEquip); return; }
                if (gem == null || R2ConfigBase<int, R2CfgItem>.dataMap[gem.itemId].subType != (int)ItemSubType.ItemSubType_gem) { s.Error(NoGem); return; }
                int socket = e.gem.IndexOf(0);
                if (socket < 0) { s.Error(NoSocket); return; }
                Bag.Take(s, gem, 1);
                e.gem[socket] = gem.itemId;
                Changed(s, e);
                s.Send(new W2C_GEM_ON { equip = e });
            });
            server.On(ProtoID.C2W_GEM_OFF, (s, bytes) =>
            {
                C2W_GEM_OFF msg = Codec.Read<C2W_GEM_OFF>(bytes);
                Role r = s.role;
                INFO_EQUIP e = Find(r, msg.itemGuid);
                if (e == null) { s.Error(NoEquip); return; }
                if (msg.itemId == 0 || !e.gem.Remove(msg.itemId)) { s.Error(NoGem); return; }
                e.gem.Add(0);
                s.Send(new W2C_ITEM_BAG_UPDATE { op = ProtoID.C2W_GEM_OFF, upArray = { Bag.Add(world, r, msg.itemId, 1) } });
                Changed(s, e);
                s.Send(new W2C_GEM_OFF { equip = e });
            });
            server.On(ProtoID.C2W_GEM_COMPOSE, (s, bytes) => Upgrade(s, world, Codec.Read<C2W_GEM_COMPOSE>(bytes).itemId));
            server.On(ProtoID.C2W_GEM_DECOMPOSE, (s, bytes) =>
            {
                C2W_GEM_DECOMPOSE msg = Codec.Read<C2W_GEM_DECOMPOSE>(bytes);
                Role r = s.role;
                R2CfgGem row = R2ConfigBase<int, R2CfgGem>.dataMap.Get(msg.itemId);
                INFO_ITEM stack = r.items.Find(i => i.itemId == msg.itemId);
                if (row == null || row.toID == 0 || stack == null || msg.num <= 0 || stack.stack < msg.num) { s.Error(NoGem); return; }
                Bag.Take(s, stack, msg.num);
                s.Send(new W2C_ITEM_BAG_UPDATE { op = ProtoID.C2W_GEM_DECOMPOSE, upArray = { Bag.Add(world, r, (short)row.toID, row.toNum * msg.num) } });
                s.Send(ProtoID.W2C_GEM_DECOMPOSE, new ByteArray());
            });
            server.On(ProtoID.C2W_COMPOSE, (s, bytes) =>
            {
                C2W_COMPOSE msg = Codec.Read<C2W_COMPOSE>(bytes);
                Role r = s.role;
                R2CfgCompose row = R2ConfigBase<int, R2CfgCompose>.dataMap.Get(msg.itemId);
                INFO_ITEM stack = r.items.Find(i => i.itemId == msg.itemId);
                if (row == null || msg.count <= 0 || stack == null || stack.stack < row.fromNum * msg.count) { s.Error(NotEnoughItems); return; }
                if (r.melt < row.melt * msg.count) { s.Error(NotEnoughMelt); return; }
                Bag.Take(s, stack, row.fromNum * msg.count);
                if (row.melt > 0)
                {
                    r.melt -= row.melt * msg.count;
                    s.Send(new W2C_MELT_UPDATE { val = -row.melt * msg.count, balance = r.melt, op = ProtoID.C2W_COMPOSE });
                }
                // What it makes goes to the role: a piece of equipment (a suit piece from its fragments) into the equipment bag.
                Awards.Give(world, s, row.targetID, msg.count, ProtoID.C2W_COMPOSE);
                s.Send(ProtoID.W2C_COMPOSE, new ByteArray());
            });
        }

        /// <summary>A try takes the gem row's gold and adds luck; once the luck reaches the row's maxLuck the upgrade takes fromNum of
        /// its material and gives the gem one level up (the gem that breaks down into this one), and the luck starts again.</summary>
        private static void Upgrade(Session s, World world, short gemId)
        {
            Role r = s.role;
            R2CfgGem row = R2ConfigBase<int, R2CfgGem>.dataMap.Get(gemId);
            R2CfgGem up = null;
            foreach (R2CfgGem g in R2ConfigBase<int, R2CfgGem>.dataMap.Values)
                if (g.toID == gemId)
                    up = g;
            INFO_ITEM material = row == null ? null : r.items.Find(i => i.itemId == row.fromID);
            if (row == null || up == null || r.items.Find(i => i.itemId == gemId) == null) { s.Error(NoGem); return; }
            if (row.fromID != 0 && (material == null || material.stack < row.fromNum)) { s.Error(NotEnoughItems); return; }
            if (r.gold < row.gold) { s.Error(NotEnoughGold); return; }
            TakeGold(s, row.gold, ProtoID.C2W_GEM_COMPOSE);
            r.gemLuck = (short)Math.Min(r.gemLuck + LuckPerTry, row.maxLuck);
            W2C_GEM_COMPOSE reply = new W2C_GEM_COMPOSE { luck = r.gemLuck };
            if (r.gemLuck >= row.maxLuck)
            {
                if (material != null)
                    Bag.Take(s, material, row.fromNum);
                INFO_ITEM made = Bag.Add(world, r, (short)up.gemId, 1);
                s.Send(new W2C_ITEM_BAG_UPDATE { op = ProtoID.C2W_GEM_COMPOSE, upArray = { made } });
                r.gemLuck = 0;
                reply = new W2C_GEM_COMPOSE { success = 1, luck = 0, targetitemGuid = made.itemGuid };
            }
            s.Send(reply);
        }

        /// <summary>The strengthening rate of a level for a quality (R2CfgStrengthen), 1 where the table has none.</summary>
        public static float StrenRate(int strenLv, int quality)
        {
            R2CfgStrengthen row = R2ConfigBase<int, R2CfgStrengthen>.dataMap.Get(strenLv);
            return row == null || quality < 1 || quality > row.strenRate.Count ? 1f : row.strenRate[quality - 1];
        }

        /// <summary>A piece of the role's, in the bag or worn.</summary>
        public static INFO_EQUIP Find(Role r, int guid)
        {
            return r.equips.Find(e => e.itemGuid == guid && (e.roleId == 0 || e.roleId == r.id));
        }

        public static void TakeGold(Session s, int gold, short op)
        {
            s.role.gold -= gold;
            s.Send(new W2C_GOLD_UPDATE { val = -gold, balance = s.role.gold, op = op });
        }

        /// <summary>A worn piece that changed changes the hero's attributes: they go out before the piece's reply.</summary>
        public static void Changed(Session s, INFO_EQUIP e)
        {
            if (e.roleId != s.role.id)
                return;
            World.UpdateAttrs(s.role);
            s.Send(new W2C_ROLE_ATTR { btScore = s.role.BtScore, attrs = s.role.attrs });
        }
    }
}
