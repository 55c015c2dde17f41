// Stand-in for the game's server: asking a role to be a friend, accepting, deleting friends, the recommended roles.
using System.Collections.Generic;
using System.Linq;
using LanveTo;

namespace GameServer
{
    public static class Friends
    {
        /// <summary>Error codes (W2C_SERVER_ERROR, the client shows the text "err" + code).</summary>
        public const int NoSuchRole = 10591, NotYourself = 10592, AlreadyFriends = 10593, ListFull = 10594;
        private const byte OpRequest = 1, OpAdd = 2, OpRemove = 3;
        private const int MaxFriends = 50, RecommendCount = 5;

        public static void Register(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2W_FRIEND_REQ_RECOMMEND_LIST, (s, bytes) => s.Send(new W2C_FRIEND_REQ_RECOMMAND_LIST
            {
                list = world.Roles.Where(r => r != s.role && !s.role.friends.Contains(r.id) && !s.role.friendRequests.Contains(r.id)
                    && !r.friendRequests.Contains(s.role.id)).OrderByDescending(r => r.id).Take(RecommendCount).Select(r => Item(world, r)).ToList()
            }));
            server.On(ProtoID.C2W_FRIEND_REQUEST, (s, bytes) =>
            {
                Role me = s.role, other = world.FindById(Codec.Read<C2W_FRIEND_REQUEST>(bytes).pid);
                int error = other == null ? NoSuchRole : other == me ? NotYourself : me.friends.Contains(other.id) ? AlreadyFriends : 0;
                if (error != 0)
                    s.Error(error);
                else if (!other.friendRequests.Contains(me.id))
                {
                    other.friendRequests.Add(me.id);
                    Push(world, other, OpRequest, Item(world, me));
                }
            });
            server.On(ProtoID.C2W_FRIEND_ACCEPT, (s, bytes) =>
            {
                Role me = s.role, other = world.FindById(Codec.Read<C2W_FRIEND_ACCEPT>(bytes).pid);
                if (other == null || !me.friendRequests.Remove(other.id))
                {
                    s.Error(NoSuchRole);
                    return;
                }
                other.friendRequests.Remove(me.id);
                if (me.friends.Contains(other.id))
                    return;
                if (me.friends.Count >= MaxFriends || other.friends.Count >= MaxFriends)
                {
                    s.Error(ListFull);
                    return;
                }
                me.friends.Add(other.id);
                other.friends.Add(me.id);
                s.Send(new W2C_FRIEND_SINGLE_INFO { op = OpAdd, info = Item(world, other) });
                Push(world, other, OpAdd, Item(world, me));
            });
            server.On(ProtoID.C2W_FRIEND_DELETE, (s, bytes) =>
            {
                foreach (int pid in Codec.Read<C2W_FRIEND_DELETE>(bytes).pid)
                {
                    Role other = world.FindById(pid);
                    if (other == null || !s.role.friends.Remove(pid))
                        continue;
                    other.friends.Remove(s.role.id);
                    s.Send(new W2C_FRIEND_SINGLE_INFO { op = OpRemove, info = Item(world, other) });
                    Push(world, other, OpRemove, Item(world, s.role));
                }
            });
            server.On(ProtoID.C2W_FRIEND_CLEAR_REQS, (s, bytes) =>
            {
                s.role.friendRequests.Clear();
                s.Send(new W2C_FRIEND_REQ_LIST());
            });
        }

        private static INFO_FRIEND_ITEM Item(World world, Role r)
        {
            return new INFO_FRIEND_ITEM
            {
                pid = r.id, name = r.name, career = r.career, sex = r.sex, btScore = r.BtScore,
                lastLogout = world.SessionOf(r) != null ? 0 : r.lastLogout
            };
        }

        /// <summary>Tells role of the change at once when it is online; otherwise it reads its lists at the next login.</summary>
        private static void Push(World world, Role role, byte op, INFO_FRIEND_ITEM info)
        {
            Session session = world.SessionOf(role);
            if (session != null)
                session.Send(new W2C_FRIEND_SINGLE_INFO { op = op, info = info });
        }
    }
}
