using System.Collections.Generic;
using System.Text.RegularExpressions;
using LanveTo;

/// <summary>
/// The cached mail: system and personal mail, newest first (INFO_MAIL_SYSTEM / INFO_MAIL_PERSONAL in
/// linked lists the mail panels page through), the unread counts and the mail being written.
/// Status 0 is unread, 1 read, 2 attachments taken.
/// </summary>
public class MailData
{
    public class WriteMailInfo
    {
        public string recipientName;
    }

    public LinkedList<object> SysMailList = new LinkedList<object>();
    public LinkedList<object> PerMailList = new LinkedList<object>();
    public WriteMailInfo writeMailInfo = new WriteMailInfo();
    public int PersonalmailCount;
    public int unreadSysMail;
    public int unreadperMail;

    public void InitPersonalMailCount(int sum) { PersonalmailCount = sum; }

    public void UpdateUnreadMailCount(W2C_MAIL_NEWMAIL msg)
    {
        unreadSysMail = msg.sysCnt;
        unreadperMail = msg.personalCnt;
    }

    public void AddLastSysMailList(List<INFO_MAIL_SYSTEM> list)
    {
        foreach (INFO_MAIL_SYSTEM m in list) if (FindSys(m.mailId) == null) SysMailList.AddLast(m);
    }

    public void AddFirstSysMailList(List<INFO_MAIL_SYSTEM> list)
    {
        for (int i = list.Count - 1; i >= 0; i--) if (FindSys(list[i].mailId) == null) SysMailList.AddFirst(list[i]);
    }

    public void AddLastPerMailList(List<INFO_MAIL_PERSONAL> list)
    {
        foreach (INFO_MAIL_PERSONAL m in list) if (FindPer(m.mailId) == null) PerMailList.AddLast(m);
    }

    public void AddFirstPerMailList(List<INFO_MAIL_PERSONAL> list)
    {
        for (int i = list.Count - 1; i >= 0; i--) if (FindPer(list[i].mailId) == null) PerMailList.AddFirst(list[i]);
    }

    INFO_MAIL_SYSTEM FindSys(int mailId)
    {
        foreach (object o in SysMailList) { INFO_MAIL_SYSTEM m = (INFO_MAIL_SYSTEM)o; if (m.mailId == mailId) return m; }
        return null;
    }

    INFO_MAIL_PERSONAL FindPer(int mailId)
    {
        foreach (object o in PerMailList) { INFO_MAIL_PERSONAL m = (INFO_MAIL_PERSONAL)o; if (m.mailId == mailId) return m; }
        return null;
    }

    /// <summary>Raises a system mail's status (never lowers it); leaving unread lowers the unread count.</summary>
    public void ChangeSysmailStaue(INFO_MAIL_SYSTEM mail, byte status)
    {
        if (mail.status >= status) return;
        if (mail.status == 0 && unreadSysMail > 0) unreadSysMail--;
        mail.status = status;
    }

    public void ChangePermailStaue(INFO_MAIL_PERSONAL mail, byte status)
    {
        if (mail.status >= status) return;
        if (mail.status == 0 && unreadperMail > 0) unreadperMail--;
        mail.status = status;
    }

    /// <summary>The server took the attachments of that mail.</summary>
    public void UpdateSysMailStatus(int mailId)
    {
        INFO_MAIL_SYSTEM mail = FindSys(mailId);
        if (mail != null) ChangeSysmailStaue(mail, 2);
    }

    /// <summary>One-click collection: every system mail with attachments has them taken.</summary>
    public void GetAllAttAndChangeStatue()
    {
        foreach (object o in SysMailList)
        {
            INFO_MAIL_SYSTEM m = (INFO_MAIL_SYSTEM)o;
            if (m.attachments != null && m.attachments.Count > 0) ChangeSysmailStaue(m, 2);
        }
    }

    public void DeleteSysMail(INFO_MAIL_SYSTEM mail)
    {
        if (mail.status == 0 && unreadSysMail > 0) unreadSysMail--;
        SysMailList.Remove(mail);
    }

    public void DeletePerMail(INFO_MAIL_PERSONAL mail)
    {
        if (mail.status == 0 && unreadperMail > 0) unreadperMail--;
        if (PerMailList.Remove(mail) && PersonalmailCount > 0) PersonalmailCount--;
    }

    /// <summary>A text with language ids embedded as {id}: each is replaced by its text.</summary>
    public static string Pare(string text)
    {
        if (string.IsNullOrEmpty(text)) return text;
        return Regex.Replace(text, @"\{([A-Za-z_][\w]*)\}", m => LanguageRead.TextById(m.Groups[1].Value));
    }

    /// <summary>The text of a language id filled with the mail's parameters (each may embed {id} texts).</summary>
    public static string GetStr(string key, string[] paras)
    {
        object[] args = new object[paras.Length];
        for (int i = 0; i < paras.Length; i++) args[i] = Pare(paras[i]);
        return LanguageRead.TextById(key, args);
    }
}
