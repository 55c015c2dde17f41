// Stand-in for the game's server: the rank lists (C2W_RANK_REQ), each ordered from the world's roles by
// the value its kind names; list 8 holds the leader of each of the lists 1 to 7; the lucky nine lists 9 and 11 come from Luck.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;

namespace GameServer
{
    public static class Ranking
    {
        private const int Len = (int)CommEnum.ENUM_RANK.RANK_LIST_LEN;

        public static void Register(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2W_RANK_REQ, (s, bytes) =>
            {
                byte rank = Codec.Read<C2W_RANK_REQ>(bytes).rank;
                List<INFO_RANK_ITEM> list = rank == (byte)CommEnum.ENUM_RANK.RANK_ID_TOTAL
                    ? Enumerable.Range(1, 7).Select(k => List(world, k).FirstOrDefault()).Where(i => i != null).ToList()
                    : rank == (byte)CommEnum.ENUM_RANK.RANK_ID_LUCKNINE ? Luck.PointsList(world, Len)
                    : rank == (byte)CommEnum.ENUM_RANK.RANK_ID_LUCKNINE_PER_DAY ? Luck.TodayList(world, s.role)
                    : List(world, rank);
                s.Send(new W2C_RANK_COMM { rank = rank, list = list });
            });
        }

        /// <summary>The first roles of rank kind k, best first; equal values keep the order the roles were made in.</summary>
        private static List<INFO_RANK_ITEM> List(World world, int k)
        {
            IEnumerable<Role> roles = world.Roles.OrderBy(r => r.id);
            Func<Role, long> value;
            switch ((CommEnum.ENUM_RANK)k)
            {
                case CommEnum.ENUM_RANK.RANK_ID_BTSCORE:
                    value = r => r.BtScore;
                    break;
                case CommEnum.ENUM_RANK.RANK_ID_ARENA:
                    roles = world.arena;
                    value = r => r.BtScore;
                    break;
                case CommEnum.ENUM_RANK.RANK_ID_WARRIOR:
                case CommEnum.ENUM_RANK.RANK_ID_RANGER:
                case CommEnum.ENUM_RANK.RANK_ID_MAGE:
                    roles = roles.Where(r => r.career == k - 1);
                    value = r => r.BtScore;
                    break;
                case CommEnum.ENUM_RANK.RANK_ID_LV:
                    roles = roles.OrderByDescending(r => r.lv).ThenByDescending(r => r.expr);
                    value = r => r.expr;
                    break;
                case CommEnum.ENUM_RANK.RANK_ID_TASK_KING:
                    value = r => r.kingIntegral;
                    break;
                default:
                    // Guilds keep no rank state in this world: nobody ranks there.
                    return new List<INFO_RANK_ITEM>();
            }
            // The arena list keeps the arena's own places.
            if (k != (int)CommEnum.ENUM_RANK.RANK_ID_ARENA && k != (int)CommEnum.ENUM_RANK.RANK_ID_LV)
                roles = roles.OrderByDescending(value);
            return roles.Take(Len).Select(r => new INFO_RANK_ITEM
            {
                pid = r.id, rid = (byte)k, career = r.career, hero = r.career, name = r.name, sex = r.sex, gName = "",
                lv = r.lv, mainVal = value(r), sign = r.sign, regenerateLv = r.regenerateLv
            }).ToList();
        }
    }
}
