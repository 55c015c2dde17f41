// Stand-in for the game's server: the one in-memory world, accounts and their roles.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Role
    {
        public int id;
        public string account;
        public string name;
        public byte career;
        public byte sex;
        public short lv = 1;
        public long expr;
        public long gold;
        public int diamond;
        public short curMapId = 1;
        public short maxMapId = 1;
        public string sign = "";
    }

    public class World
    {
        public readonly int serverId;
        private readonly Dictionary<string, Role> roles = new Dictionary<string, Role>();
        private int nextRoleId = 10001;

        public World(int serverId)
        {
            this.serverId = serverId;
        }

        public Role Find(string account)
        {
            Role role;
            return account != null && roles.TryGetValue(account, out role) ? role : null;
        }

        public Role Create(string account, string name, byte career, byte sex)
        {
            Role role = new Role { id = nextRoleId++, account = account, name = name, career = career, sex = sex };
            roles[account] = role;
            return role;
        }

        public void Leave(Session session)
        {
            session.role = null;
        }

        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
