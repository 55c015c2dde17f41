// Stand-in for the game's server: account binding. The role's bindings (the game's own account service, Facebook) go
// out on entering (W2C_ACCOUNT_BIND_STATE); a bind that the sign-in SDK made (C2W_ACCOUNT_BIND_SUCCESS, bindType 3 or 4)
// is kept, and the new state goes back with stype 1, the client's "bound" tip.
using LanveTo;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>1 once the role's account is bound to the game's account service, to Facebook.</summary>
        public byte bindR2, bindFb;
    }

    public static class AccountBind
    {
        private const byte Entered = 0, Bound = 1, R2 = 3, Facebook = 4;

        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_ACCOUNT_BIND_SUCCESS, (s, bytes) =>
            {
                byte type = Codec.Read<C2W_ACCOUNT_BIND_SUCCESS>(bytes).bindType;
                if (type == R2)
                    s.role.bindR2 = 1;
                else if (type == Facebook)
                    s.role.bindFb = 1;
                else
                    return;
                s.Send(State(s.role, Bound));
            });
        }

        public static void Enter(Session s)
        {
            s.Send(State(s.role, Entered));
        }

        private static W2C_ACCOUNT_BIND_STATE State(Role r, byte stype)
        {
            return new W2C_ACCOUNT_BIND_STATE { stype = stype, r2 = r.bindR2, facebook = r.bindFb };
        }
    }
}
