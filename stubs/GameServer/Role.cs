// Stand-in for the game's server: the role's own state (attributes, sign, name, guide progress,
// check-in, buffs) and what is pushed to the client when it enters the game.
using System;
using LanveTo;

namespace GameServer
{
    public static class RoleHandlers
    {
        private const short Diamond = 2;
        private const int RenamePrice = 100;

        public static void Register(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2W_ROLE_SET_SIGN, (s, bytes) =>
            {
                s.role.sign = Codec.Read<C2W_ROLE_SET_SIGN>(bytes).sign ?? "";
                s.Send(ProtoID.W2C_ROLE_SIGN_SETTED, new ByteArray());
            });
            server.On(ProtoID.C2W_RENAME, (s, bytes) =>
            {
                // itemId names the rename card to use, or the diamonds (item 2) that RoleInfoWindow pays RenamePrice of.
                C2W_RENAME msg = Codec.Read<C2W_RENAME>(bytes);
                bool diamonds = msg.itemId == Diamond;
                INFO_ITEM card = msg.itemId == 0 || diamonds ? null : s.role.items.Find(i => i.itemId == msg.itemId && i.stack > 0);
                bool ok = !string.IsNullOrEmpty(msg.name) && world.FindByName(msg.name) == null
                    && (msg.itemId == 0 || card != null || (diamonds && s.role.diamond >= RenamePrice));
                if (ok)
                {
                    s.role.name = msg.name;
                    if (card != null)
                        Bag.Take(s, card, 1);
                    if (diamonds)
                    {
                        s.role.diamond -= RenamePrice;
                        s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_RENAME, val = -RenamePrice, balance = s.role.diamond });
                    }
                }
                s.Send(new W2C_RENAME { success = (byte)(ok ? 1 : 0), name = s.role.name });
            });
            server.On(ProtoID.C2W_ROLE_INFO_REQ, (s, bytes) =>
            {
                Role r = world.FindById(Codec.Read<C2W_ROLE_INFO_REQ>(bytes).pid) ?? s.role;
                s.Send(new W2C_ROLE_INFO_RET
                {
                    accId = r.id, name = r.name, career = r.career, hero = r.career, sex = r.sex, lv = r.lv, viplv = r.viplv,
                    guildName = "", btScore = r.BtScore, sign = r.sign, attrs = r.attrs, equips = r.equips.FindAll(e => e.roleId != 0), regenerateLv = r.regenerateLv
                });
            });
            server.On(ProtoID.C2W_GUIDE_REQ_PROGRESS, (s, bytes) =>
                s.Send(new W2C_GUIDE_RET_PROGRESS { guideId = s.role.guideId, stepId = s.role.guideStep }));
            server.On(ProtoID.C2W_GUIDE_UPDATE_PROGRESS, (s, bytes) =>
            {
                C2W_GUIDE_UPDATE_PROGRESS msg = Codec.Read<C2W_GUIDE_UPDATE_PROGRESS>(bytes);
                s.role.guideId = msg.guideId;
                s.role.guideStep = msg.stepId;
            });
        }

        /// <summary>What the server sends unasked when the role enters: attributes, team, mail, buffs,
        /// newbie tasks, check-in, souls, the wing and feather asks, the suit grabs and the running apple, after the account and before the end of the first data.</summary>
        public static void Enter(Session s, World world)
        {
            Role r = s.role;
            s.Send(new W2C_ROLE_ATTR_INIT { btScore = r.BtScore, attrs = r.attrs });
            s.Send(new W2C_EQUIP_BAG { capcity = r.bagCapacity, equips = r.equips });
            s.Send(new W2C_ITEM_BAG { items = r.items });
            s.Send(new W2C_MERCENARY_LIST { mercenaries = r.mercenaries });
            Mercenaries.Enter(s);
            s.Send(Shop.Buffs(r));
            s.Send(new W2C_MAIL_SYSTEM_LIST { isNew = (byte)(r.systemMail.Exists(m => m.status == 0) ? 1 : 0), mailList = Mail.Left(r.systemMail) });
            s.Send(new W2C_MAIL_PERSONAL_MAIL_SUM { sum = (short)r.personalMail.Count });
            s.Send(new W2C_MAIL_PERSONAL_LIST { isNew = (byte)(r.personalMail.Exists(m => m.status == 0) ? 1 : 0), mailList = r.personalMail });
            s.Send(Mail.NewMail(r));
            s.Send(new W2C_CHECKIN_GET { checkInInfo = CheckIn.Info(r) });
            s.Send(Soul.List(r));
            Wings.Enter(s);
            s.Send(r.autoSell);
            Suit.SendInfo(s);
            s.Send(new W2C_PAY_APPLE_EFFECT_INFO { appleType = r.appleType, expireTime = r.appleExpire });
            NewbieTasks.Send(s);
        }
    }
}
