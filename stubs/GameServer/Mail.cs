// Stand-in for the game's server: mail between roles (send, list pages, read, delete) and the system
// mail's attachments (gold, diamonds, honour and the other money to the role, items to its bags).
using System.Collections.Generic;
using System.Linq;
using LanveTo;

namespace GameServer
{
    public static class Mail
    {
        /// <summary>Mails a list page holds; the code a send to a name no role has gets (text "err1501").</summary>
        private const int Page = 10;
        public const short NoSuchRole = 1501;
        /// <summary>The seconds a system mail keeps from when it is sent (the stand-in's own number: no table gives it);
        /// a system mail's time holds when it expires.</summary>
        public const int Keeps = 7 * 86400;

        public static void Register(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2W_MAIL_REQUEST, (s, bytes) =>
            {
                C2W_MAIL_REQUEST msg = Codec.Read<C2W_MAIL_REQUEST>(bytes);
                if (msg.type == 1)
                    s.Send(new W2C_MAIL_SYSTEM_LIST { isNew = msg.refresh, mailList = Left(PageOf(s.role.systemMail, m => m.mailId, msg)) });
                else
                {
                    s.Send(new W2C_MAIL_PERSONAL_MAIL_SUM { sum = (short)s.role.personalMail.Count });
                    s.Send(new W2C_MAIL_PERSONAL_LIST { isNew = msg.refresh, mailList = PageOf(s.role.personalMail, m => m.mailId, msg) });
                }
            });
            server.On(ProtoID.C2W_MAIL_READ, (s, bytes) =>
            {
                int id = Codec.Read<C2W_MAIL_READ>(bytes).mailId;
                INFO_MAIL_PERSONAL per = s.role.personalMail.Find(m => m.mailId == id);
                INFO_MAIL_SYSTEM sys = s.role.systemMail.Find(m => m.mailId == id);
                if (per != null && per.status == 0) per.status = 1;
                if (sys != null && sys.status == 0) sys.status = 1;
            });
            server.On(ProtoID.C2W_MAIL_DELETE, (s, bytes) =>
            {
                int id = Codec.Read<C2W_MAIL_DELETE>(bytes).mailId;
                s.role.personalMail.RemoveAll(m => m.mailId == id);
                s.role.systemMail.RemoveAll(m => m.mailId == id && (m.attachments.Count == 0 || m.status == 2));
            });
            server.On(ProtoID.C2W_MAIL_SEND, (s, bytes) =>
            {
                C2W_MAIL_SEND msg = Codec.Read<C2W_MAIL_SEND>(bytes);
                Role to = string.IsNullOrEmpty(msg.toName) ? null : world.FindByName(msg.toName);
                if (to == null)
                {
                    s.Send(new W2C_MAIL_OP_RESULT { code = NoSuchRole });
                    return;
                }
                Role r = s.role;
                INFO_MAIL_PERSONAL mail = new INFO_MAIL_PERSONAL
                {
                    mailId = world.NewGuid(), lv = r.lv, career = r.career, hero = r.career, sex = r.sex,
                    fromId = r.id, fromName = r.name, content = msg.content ?? "", time = World.Now()
                };
                to.personalMail.Insert(0, mail);
                s.Send(new W2C_MAIL_OP_RESULT { mailId = mail.mailId });
                Session online = world.Online(to.account);
                if (online != null)
                    online.Send(NewMail(to));
            });
            server.On(ProtoID.C2W_MAIL_GETATTACHMENTS, (s, bytes) =>
            {
                int id = Codec.Read<C2W_MAIL_GETATTACHMENTS>(bytes).mailId;
                INFO_MAIL_SYSTEM mail = s.role.systemMail.Find(m => m.mailId == id && m.status != 2);
                if (mail != null)
                    Collect(s, world, mail);
                s.Send(new W2C_MAIL_OP_RESULT { mailId = id, code = (short)(mail == null ? 1 : 0) });
            });
            server.On(ProtoID.C2W_MAIL_GETATTACHS_ON_ONECLICK, (s, bytes) =>
            {
                W2C_MAIL_ONECLICK_ATTACHMENTS reply = new W2C_MAIL_ONECLICK_ATTACHMENTS();
                foreach (INFO_MAIL_SYSTEM mail in s.role.systemMail.Where(m => m.status != 2 && m.attachments.Count > 0))
                {
                    Collect(s, world, mail);
                    reply.attachments.AddRange(mail.attachments);
                }
                s.Send(reply);
            });
        }

        /// <summary>The unread counts; type 1 tells the client to fetch the newer mail.</summary>
        public static W2C_MAIL_NEWMAIL NewMail(Role r)
        {
            return new W2C_MAIL_NEWMAIL
            {
                nType = 1, sysCnt = (short)r.systemMail.Count(m => m.status == 0), personalCnt = (short)r.personalMail.Count(m => m.status == 0)
            };
        }

        /// <summary>System mails as the client reads them (SystemMailItem.GetDay): each one's time is the seconds it has left.</summary>
        public static List<INFO_MAIL_SYSTEM> Left(List<INFO_MAIL_SYSTEM> mails)
        {
            int now = World.Now();
            return mails.Select(m => new INFO_MAIL_SYSTEM
            {
                mailId = m.mailId, mailType = m.mailType, isMultiLan = m.isMultiLan, title = m.title, content = m.content,
                attachments = m.attachments, time = m.time - now, status = m.status
            }).ToList();
        }

        /// <summary>Lists are newest first: refresh 1 gives the mail newer than curLimId, 0 the page older than it (0: the newest page).</summary>
        private static List<T> PageOf<T>(List<T> list, System.Func<T, int> id, C2W_MAIL_REQUEST msg)
        {
            if (msg.refresh == 1)
                return list.Where(m => id(m) > msg.curLimId).ToList();
            return list.Where(m => msg.curLimId == 0 || id(m) < msg.curLimId).Take(Page).ToList();
        }

        /// <summary>The attachments are paid as play pays them (Awards.Give): money to the role, items to its bags.</summary>
        private static void Collect(Session s, World world, INFO_MAIL_SYSTEM mail)
        {
            mail.status = 2;
            foreach (INFO_MAIL_ATTACHMENTS a in mail.attachments)
                Awards.Give(world, s, a.itemId, a.itemCnt, ProtoID.C2W_MAIL_GETATTACHMENTS);
        }
    }
}
