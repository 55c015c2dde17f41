// Stand-in for the game's server: chat. A world message goes to every online role and into a short
// history that a role gets when it enters; a guild message goes to the online members of the sender's guild.
using System.Linq;
using LanveTo;

namespace GameServer
{
    public static class Chat
    {
        public const byte WorldChannel = 1, GuildChannel = 2;
        /// <summary>World messages the history keeps; the code a message to a channel the role is not in gets (text "err10501").</summary>
        public const int HistoryMax = 20;
        public const short NoGuild = 10501;

        public static void Register(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2W_CHAT, (s, bytes) =>
            {
                C2W_CHAT msg = Codec.Read<C2W_CHAT>(bytes);
                Guild guild = msg.ctype == GuildChannel ? Guilds.Of(world, s.role) : null;
                if (msg.ctype != WorldChannel && guild == null)
                {
                    s.Error(NoGuild);
                    return;
                }
                if (string.IsNullOrEmpty(msg.msg))
                    return;
                Role r = s.role;
                W2C_CHAT chat = new W2C_CHAT
                {
                    ctype = msg.ctype, accId = r.id, roleName = r.name, heroId = r.career, sex = r.sex, viplv = r.viplv,
                    lv = r.lv, tm = World.Now(), msg = msg.msg, equips = msg.equips.Take(1).ToList(), language = msg.language
                };
                if (guild != null)
                {
                    foreach (int member in guild.members.Keys)
                        world.SessionOf(world.FindById(member))?.Send(chat);
                    return;
                }
                world.chatHistory.Add(chat);
                if (world.chatHistory.Count > HistoryMax)
                    world.chatHistory.RemoveAt(0);
                foreach (Role other in world.Roles.ToList())
                    world.SessionOf(other)?.Send(chat);
            });
            // Entering (a login with a role, or a new role) ends with the world's recent messages.
            foreach (short id in new[] { ProtoID.C2G_PLAYER_LOGIN, ProtoID.C2G_CREATE_ROLE })
            {
                Server.Handler enter = server.Registered(id);
                server.On(id, (s, bytes) =>
                {
                    Role before = s.role;
                    enter(s, bytes);
                    if (s.role != null && (id == ProtoID.C2G_PLAYER_LOGIN || before == null))
                        s.Send(History(world));
                });
            }
        }

        private static W2C_CHAT_HISTORY History(World world)
        {
            return new W2C_CHAT_HISTORY
            {
                ctype = WorldChannel,
                chats = world.chatHistory.Select(c => new INFO_CHAT_MSG
                {
                    accId = c.accId, roleName = c.roleName, heroId = c.heroId, sex = c.sex, viplv = c.viplv, lv = c.lv,
                    tm = c.tm, msg = c.msg, language = c.language, regenerateLv = c.regenerateLv
                }).ToList()
            };
        }
    }
}
