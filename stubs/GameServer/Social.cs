// Stand-in for the game's server: friends, friend requests and the feather asks between friends.
using System.Collections.Generic;
using System.Linq;
using LanveTo;

namespace GameServer
{
    public static class Social
    {
        public static void Register(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2W_FRIEND_LIST, (s, bytes) => s.Send(new W2C_FRIEND_LIST { list = Items(world, s.role.friends) }));
            server.On(ProtoID.C2W_FRIEND_REQ_LIST, (s, bytes) => s.Send(new W2C_FRIEND_REQ_LIST { list = Items(world, s.role.friendRequests) }));
            server.On(ProtoID.C2W_REQUEST_LIST, (s, bytes) => s.Send(new W2C_REQUEST_LIST
            {
                reqNum = s.role.featherRequests, reqNumMax = World.FeatherMax, getNum = s.role.featherGets, getNumMax = World.FeatherMax
            }));
            server.On(ProtoID.C2W_REPLY_LIST, (s, bytes) =>
                s.Send(new W2C_REPLY_LIST { repNum = s.role.featherReplies, repNumMax = World.FeatherMax }));
        }

        private static List<INFO_FRIEND_ITEM> Items(World world, List<int> ids)
        {
            return ids.Select(world.FindById).Where(r => r != null).Select(r => new INFO_FRIEND_ITEM
            {
                pid = r.id, name = r.name, career = r.career, sex = r.sex, btScore = r.BtScore, lastLogout = r.lastLogout
            }).ToList();
        }
    }
}
