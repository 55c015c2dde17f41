// Stand-in for the game's server: log in, create a role, enter the game.
using LanveTo;

namespace GameServer
{
    /// <summary>
    /// Registers the gateway handlers: a login binds the account to the session, notifies the
    /// session World.Join returns and clears its role, then replies and enters if a role exists;
    /// creating a role answers 2 when the account already has one or the name is empty or taken;
    /// heartbeats get no reply.
    /// </summary>
    public static class Login
    {
        private const short Ok = 0;
        private const short NoRole = 1;
        private const short NameTaken = 2;

        public static void Register(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2G_PLAYER_LOGIN, (s, bytes) =>
            {
                C2G_PLAYER_LOGIN msg = Codec.Read<C2G_PLAYER_LOGIN>(bytes);
                s.account = msg.account;
                Session replaced = world.Join(msg.account, s);
                if (replaced != null)
                {
                    replaced.role = null;
                    replaced.Send(ProtoID.G2C_REPLACE_NOTICE, new ByteArray());
                }
                s.role = world.Find(msg.account);
                Reply(s, ProtoID.G2C_LOGIN_RESP, s.role == null ? NoRole : Ok);
                if (s.role != null)
                    Enter(s, world);
            });
            server.On(ProtoID.C2G_CREATE_ROLE, (s, bytes) =>
            {
                C2G_CREATE_ROLE msg = Codec.Read<C2G_CREATE_ROLE>(bytes);
                if (world.Find(s.account) != null || string.IsNullOrEmpty(msg.name) || world.FindByName(msg.name) != null)
                {
                    Reply(s, ProtoID.G2C_CREATE_RESP, NameTaken);
                    return;
                }
                s.role = world.Create(s.account, msg.name, msg.career, msg.sex);
                Reply(s, ProtoID.G2C_CREATE_RESP, Ok);
                Enter(s, world);
            });
            server.On(ProtoID.C2G_PLAYER_HEARTBEAT, (s, bytes) => { });
        }

        /// <summary>The gateway's replies: a short result, then the server time.</summary>
        private static void Reply(Session s, short id, short result)
        {
            ByteArray body = new ByteArray();
            body.WriteShort(result);
            body.WriteInt(World.Now());
            s.Send(id, body);
        }

        /// <summary>What the client needs to enter: the account, then the end of the first data.</summary>
        private static void Enter(Session s, World world)
        {
            s.Send(Account(s.role, world));
            RoleHandlers.Enter(s, world);
            IdleReport.Enter(s);
            Elite.Enter(s);
            Rating.Enter(s);
            AccountBind.Enter(s);
            s.Send(new W2C_LOADED_COMPLETED());
        }

        /// <summary>The account as the client reads it on entering (and again after a rebirth, which it carries).</summary>
        public static W2C_ACCOUNT_INFO Account(Role r, World world)
        {
            return new W2C_ACCOUNT_INFO
            {
                tmServer = World.Now(), accId = r.id, roleName = r.name, career = r.career, sex = r.sex,
                viplv = r.viplv, curMapId = r.curMapId, maxMapId = r.maxMapId, lv = r.lv, expr = r.expr, gold = r.gold,
                diamond = r.diamond, melt = r.melt, prestige = r.prestige, guildName = "", sign = r.sign, serverid = world.serverId, online = 1,
                regenerateLv = r.regenerateLv, honor = r.honor, hellCoin = r.hellCoin
            };
        }
    }
}
