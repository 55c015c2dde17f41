// Stand-in for the game's server: the idle battle's map (changing to a reached one) and its hourly experience and gold rate.
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class Battle
    {
        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_EXPGOLDRATE, (s, bytes) =>
            {
                R2CfgMap map;
                R2ConfigBase<int, R2CfgMap>.dataMap.TryGetValue(s.role.curMapId, out map);
                int fights = map == null || map.avgTime <= 0 ? 0 : 3600 / map.avgTime;
                s.Send(new W2C_EXPGOLDRATE { expRate = map == null ? 0 : Shop.Boosted(s.role, Awards.Exp, map.expr * fights), goldRate = map == null ? 0 : Shop.Boosted(s.role, Awards.Gold, map.gold * fights) });
            });
            server.On(ProtoID.C2W_CHANGE_MAP, (s, bytes) =>
            {
                short id = Codec.Read<C2W_CHANGE_MAP>(bytes).mapId;
                if ((id <= s.role.maxMapId || id == IdleBattle.Frontier(s.role)) && R2ConfigBase<int, R2CfgMap>.dataMap.ContainsKey(id))
                    s.role.curMapId = id;
                s.Send(new W2C_MAP_CHANGE { curMapId = s.role.curMapId, maxMapId = s.role.maxMapId });
            });
        }
    }
}
