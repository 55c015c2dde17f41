/*
 * Keeps the mail cache in GameData's mailData in step with the server for system and personal
 * mail. The constructor routes six server replies to handlers that decode them, update mailData
 * and raise UI events. The Request methods send messages and often change local status at once,
 * without waiting for a reply. Pages are fetched by RequestMailList with a type (1 system, 0
 * personal), a refresh flag (1 from the Pre methods, 0 from the Last methods) and a boundary mail
 * id. List replies are added to the front or back of the cached linked lists according to their
 * isNew flag. Most state changes end in CheckMailFuncTips, which recomputes the mail badge.
 */
using System;
using System.Linq;
using LanveTo;

public class MailLogic : Singleton<MailLogic>
{
    public MailLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4037, SystemMailListHandel);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4038, PersonalMailListHandel);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4040, NewMailHandel);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4039, OPResultHandel);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4096, GetAllAttsHandel);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4098, PersonalmailSum);
    }

    /// <summary>
    /// Sets the personal mail count from the server total; no event or badge update follows.
    /// </summary>
    private void PersonalmailSum(ByteArray bytes)
    {
        LanveTo.W2C_MAIL_PERSONAL_MAIL_SUM msg =
            Network.Instance.GetMsgReciever().RecvMsg<LanveTo.W2C_MAIL_PERSONAL_MAIL_SUM>(bytes);
        Singleton<GameData>.Instance.mailData.InitPersonalMailCount(msg.sum);
    }

    /// <summary>
    /// Marks attachments as taken in the local cache, refreshes the badge, then passes the decoded
    /// message to GetAllAttShow listeners for display.
    /// </summary>
    private void GetAllAttsHandel(ByteArray bytes)
    {
        LanveTo.W2C_MAIL_ONECLICK_ATTACHMENTS msg =
            Network.Instance.GetMsgReciever().RecvMsg<LanveTo.W2C_MAIL_ONECLICK_ATTACHMENTS>(bytes);
        Singleton<GameData>.Instance.mailData.GetAllAttAndChangeStatue();
        CheckMailFuncTips();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.GetAllAttShow, new object[] {msg});
    }

    private void OPResultHandel(ByteArray bytes)
    {
        // Hidden before decoding, so the connect window closes on both the error path and the
        // success path.
        Singleton<UIManager>.Instance.HideConnectWindow();
        LanveTo.W2C_MAIL_OP_RESULT msg = Network.Instance.GetMsgReciever().RecvMsg<LanveTo.W2C_MAIL_OP_RESULT>(bytes);
        if (msg.code != 0)
        {
            // Error text is looked up as "err" plus the code; e.g. code 1205 reads text id
            // err1205.
            TipsManager.Instance.ShowTips(LanguageRead.TextById("err" + msg.code) + "!", R2Color.Red);
        }
        else
        {
            // On success, only system mail status is updated, keyed by the mail id in the reply.
            Singleton<GameData>.Instance.mailData.UpdateSysMailStatus(msg.mailId);
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSysMailItem, new object[] {msg.mailId});
        }
    }

    private void NewMailHandel(ByteArray bytes)
    {
        LanveTo.W2C_MAIL_NEWMAIL msg =
            Network.Instance.GetMsgReciever().RecvMsg<LanveTo.W2C_MAIL_NEWMAIL>(bytes);
        // Unread counts are updated for every notice; only nType 1 also fetches new pages.
        Singleton<GameData>.Instance.mailData.UpdateUnreadMailCount(msg);
        if (msg.nType == 1)
        {
            if (msg.sysCnt > 0)
            {
                if (Singleton<GameData>.Instance.mailData.SysMailList != null &&
                    Singleton<GameData>.Instance.mailData.SysMailList.Count > 0)
                {
                    // The first cached mail's id is passed as the boundary for the front-side
                    // fetch; a missing or empty list passes 0.
                    LanveTo.INFO_MAIL_SYSTEM sysMail =
                        Singleton<GameData>.Instance.mailData.SysMailList.First.Value as LanveTo.INFO_MAIL_SYSTEM;
                    ReqSysMailList_Pre(sysMail.mailId);
                }
                else
                {
                    ReqSysMailList_Pre(0);
                }
            }

            if (msg.personalCnt > 0)
            {
                if (Singleton<GameData>.Instance.mailData.PerMailList != null &&
                    Singleton<GameData>.Instance.mailData.PerMailList.Count > 0)
                {
                    LanveTo.INFO_MAIL_PERSONAL perMail =
                        Singleton<GameData>.Instance.mailData.PerMailList.First.Value as LanveTo.INFO_MAIL_PERSONAL;
                    ReqPerMailList_Pre(perMail.mailId);
                }
                else
                {
                    ReqPerMailList_Pre(0);
                }
            }
        }

        CheckMailFuncTips();
    }

    private void PersonalMailListHandel(ByteArray bytes)
    {
        Singleton<UIManager>.Instance.HideConnectWindow();
        LanveTo.W2C_MAIL_PERSONAL_LIST msg =
            Network.Instance.GetMsgReciever().RecvMsg<LanveTo.W2C_MAIL_PERSONAL_LIST>(bytes);
        // isNew 0 appends the page at the back and 1 puts it at the front; any other value adds
        // nothing, but the list event still fires.
        if (msg.isNew == 0)
        {
            Singleton<GameData>.Instance.mailData.AddLastPerMailList(msg.mailList);
        }
        else if (msg.isNew == 1)
        {
            Singleton<GameData>.Instance.mailData.AddFirstPerMailList(msg.mailList);
        }

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMailList, new object[] {});
    }

    private void SystemMailListHandel(ByteArray bytes)
    {
        Singleton<UIManager>.Instance.HideConnectWindow();
        LanveTo.W2C_MAIL_SYSTEM_LIST msg =
            Network.Instance.GetMsgReciever().RecvMsg<LanveTo.W2C_MAIL_SYSTEM_LIST>(bytes);
        if (msg.isNew == 0)
        {
            Singleton<GameData>.Instance.mailData.AddLastSysMailList(msg.mailList);
        }
        else if (msg.isNew == 1)
        {
            Singleton<GameData>.Instance.mailData.AddFirstSysMailList(msg.mailList);
        }

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMailList, new object[] {});
    }

    /// <summary>
    /// The Pre requests show no connect window. The Last requests show one, which the list handlers
    /// hide when the reply arrives.
    /// </summary>
    public void ReqSysMailList_Pre(int limID)
    {
        RequestMailList(1, 1, limID);
    }

    public void ReqSysMailList_Last(int limID)
    {
        Singleton<UIManager>.Instance.ShowConnectWindow();
        RequestMailList(1, 0, limID);
    }

    public void ReqPerMailList_Pre(int limID)
    {
        RequestMailList(0, 1, limID);
    }

    public void ReqPerMailList_Last(int limID)
    {
        Singleton<UIManager>.Instance.ShowConnectWindow();
        RequestMailList(0, 0, limID);
    }

    /// <summary>
    /// type and refresh are narrowed to bytes; e.g. ReqPerMailList_Last(57) sends type 0, refresh
    /// 0, curLimId 57.
    /// </summary>
    public void RequestMailList(int type, int refresh, int limID)
    {
        LanveTo.C2W_MAIL_REQUEST msg = new LanveTo.C2W_MAIL_REQUEST();
        msg.curLimId = limID;
        msg.refresh = (byte) refresh;
        msg.type = (byte) type;
        Network.Instance.GetMsgSender().Send(msg);
    }

    public void RequestReadPerMail(LanveTo.INFO_MAIL_PERSONAL mail)
    {
        RequestReadMail(mail.mailId, mail.mailType);
        // The read status is set to 1 locally right after sending, without waiting for a reply,
        // and the badge is recomputed.
        Singleton<GameData>.Instance.mailData.ChangePermailStaue(mail, 1);
        CheckMailFuncTips();
    }

    public void RequestReadSysMail(LanveTo.INFO_MAIL_SYSTEM mail)
    {
        RequestReadMail(mail.mailId, mail.mailType);
        Singleton<GameData>.Instance.mailData.ChangeSysmailStaue(mail, 1);
        CheckMailFuncTips();
    }

    public void RequestReadMail(int mailid, byte type)
    {
        LanveTo.C2W_MAIL_READ msg = new LanveTo.C2W_MAIL_READ();
        msg.mailId = mailid;
        msg.type = type;
        Network.Instance.GetMsgSender().Send(msg);
    }

    public void RequestDeleteSysMail(LanveTo.INFO_MAIL_SYSTEM mail)
    {
        RequestDeleteMail(mail.mailId, mail.mailType);
        Singleton<GameData>.Instance.mailData.DeleteSysMail(mail);
        // After the local delete, a list of 8 or fewer mails is topped up from the back, using the
        // new last mail's id, or 0 when the list is now empty. E.g. 9 mails minus one leaves 8 and
        // requests the next page after the 8th mail's id.
        if (Singleton<GameData>.Instance.mailData.SysMailList.Count <= 8)
        {
            if (Singleton<GameData>.Instance.mailData.SysMailList.Count == 0)
            {
                ReqSysMailList_Last(0);
            }
            else
            {
                LanveTo.INFO_MAIL_SYSTEM sysMail =
                    Singleton<GameData>.Instance.mailData.SysMailList.Last.Value as LanveTo.INFO_MAIL_SYSTEM;
                ReqSysMailList_Last(sysMail.mailId);
            }
        }

        CheckMailFuncTips();
    }

    public void RequestDeletePerMail(LanveTo.INFO_MAIL_PERSONAL mail)
    {
        RequestDeleteMail(mail.mailId, mail.mailType);
        Singleton<GameData>.Instance.mailData.DeletePerMail(mail);
        // Same top-up rule as RequestDeleteSysMail, applied to the personal list.
        if (Singleton<GameData>.Instance.mailData.PerMailList.Count <= 8)
        {
            if (Singleton<GameData>.Instance.mailData.PerMailList.Count == 0)
            {
                ReqPerMailList_Last(0);
            }
            else
            {
                LanveTo.INFO_MAIL_PERSONAL perMail =
                    Singleton<GameData>.Instance.mailData.PerMailList.Last.Value as LanveTo.INFO_MAIL_PERSONAL;
                ReqPerMailList_Last(perMail.mailId);
            }
        }

        CheckMailFuncTips();
    }

    public void RequestDeleteMail(int id, int type)
    {
        LanveTo.C2W_MAIL_DELETE msg = new LanveTo.C2W_MAIL_DELETE();
        msg.mailId = id;
        // type is narrowed to a byte; both callers pass the mail's own mailType.
        msg.type = (byte) type;
        Network.Instance.GetMsgSender().Send(msg);
    }

    public void RequestGetAttachments(LanveTo.INFO_MAIL_SYSTEM mail)
    {
        Singleton<UIManager>.Instance.ShowConnectWindow();
        LanveTo.C2W_MAIL_GETATTACHMENTS msg = new LanveTo.C2W_MAIL_GETATTACHMENTS();
        msg.mailId = mail.mailId;
        Network.Instance.GetMsgSender().Send(msg);
        // Status 2 is set locally as soon as the request is sent, without waiting for a reply.
        Singleton<GameData>.Instance.mailData.ChangeSysmailStaue(mail, 2);
        CheckMailFuncTips();
    }

    public void ReqSendMail(string Name, string Content)
    {
        LanveTo.C2W_MAIL_SEND msg = new LanveTo.C2W_MAIL_SEND();
        msg.content = Content;
        // The recipient is given by name, not by id.
        msg.toName = Name;
        Network.Instance.GetMsgSender().Send(msg);
    }

    public void ReqSendGuildMail(string Content)
    {
        LanveTo.C2W_MAIL_SEND_GUILD_MAIL msg = new LanveTo.C2W_MAIL_SEND_GUILD_MAIL();
        msg.content = Content;
        Network.Instance.GetMsgSender().Send(msg);
    }

    public void ReqGetAllAtt()
    {
        LanveTo.C2W_MAIL_GETATTACHS_ON_ONECLICK msg = new LanveTo.C2W_MAIL_GETATTACHS_ON_ONECLICK();
        // Nothing changes locally here; GetAllAttsHandel updates the cache when the reply arrives.
        Network.Instance.GetMsgSender().Send(msg);
    }

    private void CheckMailFuncTips()
    {
        // The badge shows when unread personal plus unread system mail is above zero: 0 + 3 shows
        // it, 0 + 0 hides it. The flag is sent with funcEnum.Mail through ShowFuncTips.
        bool show = Singleton<GameData>.Instance.mailData.unreadperMail +
                    Singleton<GameData>.Instance.mailData.unreadSysMail > 0;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips,
            new object[] {funcEnum.Mail, show});
    }

    public void Init()
    {
        
    }
}
