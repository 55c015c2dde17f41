/*
 * A popup for a system mail without attachments. Show stores the mail and a delete callback, then
 * picks the title and content by isMultiLan. Delete sends the request, runs the callback and hides
 * the popup.
 */
using UnityEngine;
using LanveTo;

public class SysmailDetail_NoneAtt : MonoBehaviour
{
    public UILabel title;
    public UILabel content;
    public UIButton deleteBtn;
    public UIButton CloseBtn;
    public System.Action DeleteCallback;
    private INFO_MAIL_SYSTEM mmail;
    void Awake()
    {

        EventDelegate.Add(CloseBtn.onClick, OnCloseBtnClick);
        EventDelegate.Add(deleteBtn.onClick, OndeleteClick);
    }
    void OnCloseBtnClick()
    {
        ClosePanel();
    }
    void OndeleteClick()
    {
        Singleton<MailLogic>.Instance.RequestDeleteSysMail(mmail);
        // Invoked without a null check, so Show must pass a callback first.
        DeleteCallback();
        ClosePanel();
    }

    void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    public void Show(INFO_MAIL_SYSTEM mail, System.Action deleteCallBack)
    {
        mmail = mail;
        DeleteCallback = deleteCallBack;
        gameObject.SetActive(true);

        // Mode 1: the title is a text id, and the content is either "id#p1|p2", formatted with its
        // parameters and coloured, or a bare id. For example, "key#a|b" splits into ["key","a|b"]
        // and then into the parameters ["a","b"]. Mode 2 passes both fields through MailData.Pare,
        // mode 3 looks up only the title, and any other value shows both as stored.
        if (mail.isMultiLan == 1)
        {
            title.text = LanguageRead.TextById(mail.title);
            string[] strs = mail.content.Split('#');
            if (strs.Length > 1)
            {
                string[] paras = strs[1].Split('|');
                content.text = ColorUtil.SetTextColor(MailData.GetStr(strs[0], paras), "653F1BFF");
            }
            else
            {
                content.text = LanguageRead.TextById(strs[0]);
            }
        }
        else if (mail.isMultiLan == 2)
        {
            title.text = MailData.Pare(mail.title);
            content.text = MailData.Pare(mail.content);
        }
        else if(mail.isMultiLan ==3)
        {
            title.text = LanguageRead.TextById(mail.title);
            content.text = mail.content;
        }
        else
        {
            title.text = mail.title;
            content.text = mail.content;
        }

    }

}
