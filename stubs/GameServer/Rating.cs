// Stand-in for the game's server: the store ratings. The rating state (W2C_RATING_STATE: whether the role rated the
// game on Google Play and on Facebook, and which of the two ratings the server rewards) goes out on entering; a rating
// (C2W_DO_RATING, 1-3 Google Play, 4-6 Facebook, as RatingLogic lists them) is kept, the first one of a rewarded store
// pays the 20 diamonds that GuidelinesPraiseWindow promises, and the new state goes back.
using LanveTo;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>1 once the role rated the game on Google Play, on Facebook.</summary>
        public byte rateGP, rateFB;
    }

    public static class Rating
    {
        /// <summary>The rewarded ratings (W2C_RATING_STATE.rtSet): bit 0 Google Play, bit 1 Facebook.</summary>
        private const byte Rewarded = 0x01;
        private const int Reward = 20;

        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_DO_RATING, (s, bytes) =>
            {
                Role r = s.role;
                byte type = Codec.Read<C2W_DO_RATING>(bytes).ratetype;
                bool gp = type >= 1 && type <= 3, fb = type >= 4 && type <= 6;
                if ((gp && r.rateGP == 0) || (fb && r.rateFB == 0))
                {
                    if (gp) r.rateGP = 1; else r.rateFB = 1;
                    if ((Rewarded & (gp ? 0x01 : 0x02)) != 0)
                    {
                        r.diamond += Reward;
                        s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_DO_RATING, val = Reward, balance = r.diamond });
                    }
                }
                Enter(s);
            });
        }

        /// <summary>The role's rating state, on entering and after a rating.</summary>
        public static void Enter(Session s)
        {
            s.Send(new W2C_RATING_STATE { rateGP = s.role.rateGP, rateFB = s.role.rateFB, rtSet = Rewarded });
        }
    }
}
