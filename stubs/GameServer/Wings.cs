// Stand-in for the game's server: the wing (ten parts, each refined once a level for the feathers of its R2CfgWingUpgrade
// row, then the whole wing upgraded for those of part 1's row), the heaven runs that drop feathers, and the feathers that
// friends ask of each other, give and receive.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>The wing's level and each part's refine sign at that level (Wings.cs).</summary>
        public short wingLv;
        public byte[] wingSigns = new byte[Wings.Parts];
        /// <summary>Today's heaven runs, free and for diamonds, and the diamonds they gave.</summary>
        public byte heavenFree, heavenDiamond;
        public int heavenGained;
        /// <summary>Today's feather asks: those the role sent (frdId the friend asked) and those sent to it (frdId the asker).</summary>
        public List<INFO_REQ_FEATHER> featherAsks = new List<INFO_REQ_FEATHER>();
        public List<INFO_REQ_FEATHER> featherAsked = new List<INFO_REQ_FEATHER>();
    }

    public static class Wings
    {
        public const int Parts = 10;
        /// <summary>Error codes (W2C_SERVER_ERROR, the client shows the text "err" + code).</summary>
        private const int NotEnoughDiamond = 1004, NoFeathers = 4210, NotThisPart = 4211, NotAllRefined = 4212, WingTop = 4213,
            NoRuns = 4214, NotFriend = 4215, AlreadyAsked = 4216, NoAsksLeft = 4217, NoSuchAsk = 4218, NoGivesLeft = 4219, NoGetsLeft = 4220;
        /// <summary>Heaven runs a day, free and for HeavenPrice diamonds; each drops one of every heaven feather and HeavenDiamonds diamonds.</summary>
        private const byte HeavenFree = 3, HeavenPaid = 3;
        private const int HeavenPrice = 20, HeavenDiamonds = 5;
        private static readonly short[] HeavenFeathers = { 10094, 10095, 10096 };
        /// <summary>The feathers that friends give (the wing screen sends the others to the heaven).</summary>
        private static readonly int[] FriendFeathers = { 10097, 10098, 10099 };
        private const byte Asked = 1, Given = 2, Received = 3;

        public static void Register(Server server)
        {
            World world = server.world;
            world.newDay.Add(r =>
            {
                r.heavenFree = r.heavenDiamond = 0;
                r.heavenGained = 0;
                r.featherAsks.Clear();
                r.featherAsked.Clear();
                r.featherRequests = r.featherGets = r.featherReplies = 0;
            });
            server.On(ProtoID.C2W_WING_INFO, (s, bytes) => s.Send(Info(s.role)));
            server.On(ProtoID.C2W_REPAIR_FEATHER, (s, bytes) => Repair(s, Codec.Read<C2W_REPAIR_FEATHER>(bytes).position));
            server.On(ProtoID.C2W_UPGRADE_WING, (s, bytes) => Upgrade(s));
            server.On(ProtoID.C2W_HEAVEN_INFO, (s, bytes) => s.Send(Heaven(s.role, new List<INFO_FEATHER_DROP>())));
            server.On(ProtoID.C2W_HEAVEN_FEATHER, (s, bytes) => HeavenRun(world, s));
            server.On(ProtoID.C2W_REQUEST_FEATHER, (s, bytes) =>
            {
                C2W_REQUEST_FEATHER msg = Codec.Read<C2W_REQUEST_FEATHER>(bytes);
                Ask(world, s, msg.frdId, msg.featherId);
            });
            server.On(ProtoID.C2W_REPLY_FEATHER, (s, bytes) => Give(world, s, Codec.Read<C2W_REPLY_FEATHER>(bytes).frdId));
            server.On(ProtoID.C2W_RECEIVE_FEATHER, (s, bytes) =>
            {
                C2W_RECEIVE_FEATHER msg = Codec.Read<C2W_RECEIVE_FEATHER>(bytes);
                Receive(world, s, msg.frdId, msg.featherId);
            });
        }

        /// <summary>What the client reads on entering: the wing and the feather asks.</summary>
        public static void Enter(Session s)
        {
            s.Send(Info(s.role));
            s.Send(Feathers(s.role));
        }

        private static R2CfgWingUpgrade Row(int key)
        {
            return R2ConfigBase<int, R2CfgWingUpgrade>.dataMap.Get(key);
        }

        /// <summary>"id,count" (or "id,value") entries of a row.</summary>
        private static IEnumerable<KeyValuePair<int, int>> Pairs(List<string> entries)
        {
            return (entries ?? new List<string>()).Select(e => e.Split(','))
                .Select(p => new KeyValuePair<int, int>(int.Parse(p[0]), int.Parse(p[1])));
        }

        /// <summary>The wing's attributes: each part's first addAttrs entry at the level it has reached (a refined part
        /// is a level ahead), and the updateAttrs of part 1's row at the wing's level.</summary>
        public static W2C_WING_INFO Info(Role r)
        {
            Dictionary<int, int> sum = new Dictionary<int, int>();
            List<KeyValuePair<int, int>> all = new List<KeyValuePair<int, int>>();
            for (int p = 1; p <= Parts; p++)
            {
                R2CfgWingUpgrade row = Row(p * 100 + r.wingLv + r.wingSigns[p - 1]);
                if (row != null)
                    all.AddRange(Pairs(row.addAttrs).Take(1));
            }
            R2CfgWingUpgrade wing = Row(100 + r.wingLv);
            if (wing != null)
                all.AddRange(Pairs(wing.updateAttrs));
            foreach (KeyValuePair<int, int> a in all)
                sum[a.Key] = (sum.ContainsKey(a.Key) ? sum[a.Key] : 0) + a.Value;
            return new W2C_WING_INFO
            {
                lv = r.wingLv, refineSigns = r.wingSigns.ToList(),
                attrs = sum.Select(a => new INFO_ATTR { attrId = (byte)a.Key, attrVal = a.Value }).ToList()
            };
        }

        /// <summary>Takes the feathers of entries, or refuses when the bag lacks any.</summary>
        private static bool Pay(Session s, List<string> entries)
        {
            List<KeyValuePair<int, int>> cost = Pairs(entries).ToList();
            if (cost.Any(c => s.role.items.Where(i => i.itemId == c.Key).Sum(i => i.stack) < c.Value))
            {
                s.Error(NoFeathers);
                return false;
            }
            foreach (KeyValuePair<int, int> c in cost)
                Bag.Take(s, s.role.items.Find(i => i.itemId == c.Key), c.Value);
            return true;
        }

        /// <summary>Refines part position (1 to 10) at the wing's level for the feathers of its row.</summary>
        private static void Repair(Session s, byte position)
        {
            Role r = s.role;
            R2CfgWingUpgrade row = Row(position * 100 + r.wingLv);
            if (position < 1 || position > Parts || r.wingSigns[position - 1] != 0 || row == null || Row(position * 100 + r.wingLv + 1) == null)
            {
                s.Error(NotThisPart);
                return;
            }
            if (!Pay(s, row.useResouces))
                return;
            r.wingSigns[position - 1] = 1;
            s.Send(Info(r));
        }

        /// <summary>Raises the wing a level once every part is refined, for the upgradeResouces of part 1's row; the table must
        /// hold the next level's rows (the wing screen shows the level after it).</summary>
        private static void Upgrade(Session s)
        {
            Role r = s.role;
            if (r.wingSigns.Any(x => x == 0)) { s.Error(NotAllRefined); return; }
            R2CfgWingUpgrade row = Row(100 + r.wingLv);
            if (row == null || Enumerable.Range(1, Parts).Any(p => Row(p * 100 + r.wingLv + 2) == null)) { s.Error(WingTop); return; }
            if (!Pay(s, row.upgradeResouces))
                return;
            r.wingLv++;
            r.wingSigns = new byte[Parts];
            s.Send(Info(r));
        }

        private static W2C_HEAVEN_INFO Heaven(Role r, List<INFO_FEATHER_DROP> drops)
        {
            return new W2C_HEAVEN_INFO
            {
                heavenFree = r.heavenFree, totalFree = HeavenFree, heavenDiamond = r.heavenDiamond, totalDiamond = HeavenPaid,
                diamond = r.heavenGained, drops = drops
            };
        }

        /// <summary>A heaven run: a free one while any is left, then one for diamonds.</summary>
        private static void HeavenRun(World world, Session s)
        {
            Role r = s.role;
            if (r.heavenFree < HeavenFree)
                r.heavenFree++;
            else if (r.heavenDiamond >= HeavenPaid) { s.Error(NoRuns); return; }
            else if (r.diamond < HeavenPrice) { s.Error(NotEnoughDiamond); return; }
            else
            {
                r.heavenDiamond++;
                r.diamond -= HeavenPrice;
                s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_HEAVEN_FEATHER, val = -HeavenPrice, balance = r.diamond });
            }
            List<INFO_FEATHER_DROP> drops = HeavenFeathers.Select(id => new INFO_FEATHER_DROP { itemId = id, num = 1 }).ToList();
            foreach (INFO_FEATHER_DROP d in drops)
                Bag.Give(world, s, d.itemId, d.num);
            drops.Add(new INFO_FEATHER_DROP { itemId = 2, num = HeavenDiamonds });
            r.diamond += HeavenDiamonds;
            r.heavenGained += HeavenDiamonds;
            s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_HEAVEN_FEATHER, val = HeavenDiamonds, balance = r.diamond });
            s.Send(Heaven(r, drops));
        }

        private static W2C_FEATHER_INFO Feathers(Role r)
        {
            return new W2C_FEATHER_INFO { requests = r.featherAsks, replies = r.featherAsked };
        }

        /// <summary>Sends both roles their feather asks; the other only when it is online.</summary>
        private static void Tell(World world, Session s, Role other)
        {
            s.Send(Feathers(s.role));
            Session session = world.SessionOf(other);
            if (session != null)
                session.Send(Feathers(other));
        }

        /// <summary>Asks a friend for a friends' feather, once a friend a day, up to the day's asks.</summary>
        private static void Ask(World world, Session s, int frdId, int featherId)
        {
            Role r = s.role, friend = world.FindById(frdId);
            if (friend == null || !r.friends.Contains(frdId) || !FriendFeathers.Contains(featherId)) { s.Error(NotFriend); return; }
            if (r.featherAsks.Any(a => a.frdId == frdId)) { s.Error(AlreadyAsked); return; }
            if (r.featherRequests >= World.FeatherMax) { s.Error(NoAsksLeft); return; }
            r.featherRequests++;
            r.featherAsks.Add(new INFO_REQ_FEATHER { frdId = frdId, itemId = featherId, state = Asked });
            friend.featherAsked.RemoveAll(a => a.frdId == r.id);
            friend.featherAsked.Add(new INFO_REQ_FEATHER { frdId = r.id, itemId = featherId, state = Asked });
            Tell(world, s, friend);
        }

        /// <summary>Gives the feather a friend asked for, up to the day's gives; the asker may then receive it.</summary>
        private static void Give(World world, Session s, int frdId)
        {
            Role r = s.role, asker = world.FindById(frdId);
            INFO_REQ_FEATHER ask = r.featherAsked.Find(a => a.frdId == frdId && a.state == Asked);
            INFO_REQ_FEATHER sent = asker == null ? null : asker.featherAsks.Find(a => a.frdId == r.id && a.state == Asked);
            if (ask == null || sent == null) { s.Error(NoSuchAsk); return; }
            if (r.featherReplies >= World.FeatherMax) { s.Error(NoGivesLeft); return; }
            r.featherReplies++;
            ask.state = sent.state = Given;
            s.Send(new W2C_REPLY_LIST { repNum = r.featherReplies, repNumMax = World.FeatherMax });
            Tell(world, s, asker);
        }

        /// <summary>Receives a feather a friend gave: it goes into the bag, up to the day's receipts.</summary>
        private static void Receive(World world, Session s, int frdId, int featherId)
        {
            Role r = s.role, giver = world.FindById(frdId);
            INFO_REQ_FEATHER ask = r.featherAsks.Find(a => a.frdId == frdId && a.itemId == featherId && a.state == Given);
            if (ask == null) { s.Error(NoSuchAsk); return; }
            if (r.featherGets >= World.FeatherMax) { s.Error(NoGetsLeft); return; }
            r.featherGets++;
            ask.state = Received;
            INFO_REQ_FEATHER given = giver == null ? null : giver.featherAsked.Find(a => a.frdId == r.id);
            if (given != null)
                given.state = Received;
            Bag.Give(world, s, (short)featherId, 1);
            s.Send(new W2C_REQUEST_LIST { reqNum = r.featherRequests, reqNumMax = World.FeatherMax, getNum = r.featherGets, getNumMax = World.FeatherMax });
            if (giver != null)
                Tell(world, s, giver);
            else
                s.Send(Feathers(r));
        }
    }
}
