// Stand-in for the game's server: the hero's equipment, worn from the equipment bag into its body-part slot
// (one, or a batch), taken off back to the bag, locked; wearing changes the role's attributes.
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class Equip
    {
        /// <summary>Error codes (W2C_SERVER_ERROR, the client shows the text "err" + code).</summary>
        private const int NoEquip = 1201, TooHigh = 1202;

        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_WEAR_EQUIP, (s, bytes) => Wear(s, Codec.Read<C2W_WEAR_EQUIP>(bytes).itemGuid));
            server.On(ProtoID.C2W_WEAR_EQUIP_BATCH, (s, bytes) =>
            {
                foreach (int guid in Codec.Read<C2W_WEAR_EQUIP_BATCH>(bytes).arrItemGuid)
                    Wear(s, guid);
            });
            server.On(ProtoID.C2W_TAKEOFF_EQUIP, (s, bytes) =>
            {
                INFO_EQUIP e = Find(s, Codec.Read<C2W_TAKEOFF_EQUIP>(bytes).itemGuid);
                if (e == null || e.roleId != s.role.id) { s.Error(NoEquip); return; }
                e.roleId = 0;
                SendAttrs(s);
                s.Send(new W2C_TAKEOFF_EQUIP { itemGuid = e.itemGuid });
            });
            server.On(ProtoID.C2W_EQUIP_LOCK, (s, bytes) =>
            {
                INFO_EQUIP e = Find(s, Codec.Read<C2W_EQUIP_LOCK>(bytes).itemGuid);
                if (e == null) { s.Error(NoEquip); return; }
                e.locked = (byte)(e.locked == 0 ? 1 : 0);
                s.Send(new W2C_EQUIP_LOCK { itemGuid = e.itemGuid, locked = e.locked });
            });
        }

        private static INFO_EQUIP Find(Session s, int guid)
        {
            return s.role.equips.FirstOrDefault(e => e.itemGuid == guid);
        }

        /// <summary>Puts a bag piece on the hero: the piece in the same body part goes back to the bag.</summary>
        private static void Wear(Session s, int guid)
        {
            Role r = s.role;
            INFO_EQUIP e = Find(s, guid);
            R2CfgItem cfg;
            if (e == null || e.roleId != 0 || !R2ConfigBase<int, R2CfgItem>.dataMap.TryGetValue(e.itemId, out cfg) || cfg.bodyParts == 0
                || (cfg.jobType != 0 && cfg.jobType != r.career)) { s.Error(NoEquip); return; }
            if (cfg.lv > r.lv + 10) { s.Error(TooHigh); return; }
            INFO_EQUIP off = r.equips.FirstOrDefault(o => o.roleId == r.id && R2ConfigBase<int, R2CfgItem>.dataMap[o.itemId].bodyParts == cfg.bodyParts);
            if (off != null)
                off.roleId = 0;
            e.roleId = r.id;
            SendAttrs(s);
            s.Send(new W2C_WEAR_EQUIP { roleId = r.id, itemGuidOn = e.itemGuid, itemGuidOff = off != null ? off.itemGuid : 0 });
        }

        /// <summary>The attributes with the worn pieces go out before the reply, so the refreshed screen shows them.</summary>
        private static void SendAttrs(Session s)
        {
            World.UpdateAttrs(s.role);
            s.Send(new W2C_ROLE_ATTR { btScore = s.role.BtScore, attrs = s.role.attrs });
        }
    }
}
