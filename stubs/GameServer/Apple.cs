// Stand-in for the game's server: the EXP apple (EXPAppleWindow) for a role below the world's average level. The gold
// apple costs diamonds and gives a level's experience, then works for an hour; the small-recharge apple is a payment
// and stays unpaid.
using System;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>The apple at work (1 gold, 2 small recharge) and when it stops (unix seconds).</summary>
        public byte appleType;
        public int appleExpire;
    }

    public static class Apple
    {
        private const byte Closed = 0, Both = 1, GoldOnly = 2, GoldApple = 1, RechargeApple = 2;
        /// <summary>The gap EXPAppleData.IsInLevelGap reads: below the average by more, both apples are sold.</summary>
        private const int LevelGap = 10, EffectSeconds = 3600;
        private const int NotEnoughDiamond = 1004, InEffect = 4709, NotSold = 4710;

        public static void Register(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2W_PAY_REQ_APPLE_INFO, (s, bytes) => SendInfo(world, s));
            server.On(ProtoID.C2W_PAY_APPLE, (s, bytes) =>
            {
                Role r = s.role;
                byte type = Codec.Read<C2W_PAY_APPLE>(bytes).appleType;
                byte able = Able(world, r);
                int price = int.Parse(R2ConfigBase<string, R2cfgCommon>.dataMap["goldapple_price"].value);
                int error = able == Closed ? InEffect : type == GoldApple ? (r.diamond < price ? NotEnoughDiamond : 0) : (able == Both ? 0 : NotSold);
                if (error != 0)
                {
                    s.Error(error);
                    return;
                }
                // The small-recharge apple is bought through billing, which nothing pays here.
                if (type == GoldApple)
                {
                    r.diamond -= price;
                    s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_PAY_APPLE, val = -price, balance = r.diamond });
                    r.appleType = GoldApple;
                    r.appleExpire = World.Now() + EffectSeconds;
                    s.Send(new W2C_PAY_APPLE_EFFECT_INFO { appleType = r.appleType, expireTime = r.appleExpire });
                    R2CfgRoleExp level;
                    if (R2ConfigBase<int, R2CfgRoleExp>.dataMap.TryGetValue(r.lv, out level))
                    {
                        // The world level after the new level goes out before a level shop that it opens rebuilds the town's icons.
                        Pack.AddExp(r, s, (int)level.lvexp, () => SendInfo(world, s));
                        return;
                    }
                }
                SendInfo(world, s);
            });
        }

        /// <summary>None while an apple works; both when the role is below the world's average level by more than the gap; else the gold one.</summary>
        private static byte Able(World world, Role r)
        {
            if (World.Now() < r.appleExpire)
                return Closed;
            return (int)Math.Round(world.AverageLevel()) - r.lv > LevelGap ? Both : GoldOnly;
        }

        private static void SendInfo(World world, Session s)
        {
            s.Send(new W2C_PAY_RET_APPLE_INFO { ableToBuy = Able(world, s.role), avgLv = (short)Math.Round(world.AverageLevel()) });
        }
    }
}
