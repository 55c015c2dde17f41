/*
 * A system mail popup with five attachment slots. A status of 2 shows delete and hides get. Get
 * checks bag space, requests the attachments, shows item tips and re-runs Show with the same
 * callback, and delete sends the request, runs the callback and hides the popup.
 */
using UnityEngine;
using LanveTo;
using System.Collections.Generic;

public class SystemMailDetail : MonoBehaviour
{
    public UILabel MailTitle;
    public UILabel Content;
    public AttachmentItem[] Atts;
    public UIButton CloseBtn;

    public UIButton GetBtn;
    public UIButton DeleteBtn;
    private INFO_MAIL_SYSTEM mmail;
    /// <summary>
    /// Set only by Show, and invoked without a null check on delete.
    /// </summary>
    private System.Action DeleteCallback;
    void Awake()
    {
        EventDelegate.Add(CloseBtn.onClick, OnCloseBtnClick);
        EventDelegate.Add(GetBtn.onClick, OnGetBtnClick);
        EventDelegate.Add(DeleteBtn.onClick, OnDeleteBtnClick);
    }
    void OnDeleteBtnClick()
    {
        Singleton<MailLogic>.Instance.RequestDeleteSysMail(mmail);
        DeleteCallback();
        ClosePanel();
    }
    void OnGetBtnClick()
    {
        List<int> additemID = new List<int>();
        for (int i = 0; i < mmail.attachments.Count; i++)
        {
            additemID.Add(mmail.attachments[i].itemId);
        }
        // Stops before any request when the bag cannot take every attachment's item id.
        if (Singleton<GameData>.Instance.CheckPackFull(additemID))
        {
            return;
        }
        Singleton<MailLogic>.Instance.RequestGetAttachments(mmail);
        ShowAtt(mmail);

        int itemindex = 0;
        for (int i = 0; i < mmail.attachments.Count; i++)
        {
            // Only item ids above 10000 get a flying tip, and at most 20 of them; the counter
            // keeps rising, but continue skips the rest.
            if (mmail.attachments[i].itemId > 10000)
            {
                itemindex++;
                if (itemindex > 20)
                {
                    continue;
                }
                TipsManager.Instance.ShowItemMoveToPack(mmail.attachments[i].itemId, GetBtn.transform, 4f);
            }
        }
        // Show runs again so that the buttons and slots follow the mail's current status.
        Show(mmail, DeleteCallback);
    }

    void OnCloseBtnClick()
    {
        ClosePanel();
    }

    void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    public void Show(INFO_MAIL_SYSTEM mail, System.Action deleteCallBack)
    {
        DeleteCallback = deleteCallBack;
        DeleteBtn.gameObject.SetActive(mail.status == 2);
        GetBtn.gameObject.SetActive(mail.status != 2);
        mmail = mail;
        gameObject.SetActive(true);
        if (mail.isMultiLan==1)
        {
            MailTitle.text= LanguageRead.TextById(mail.title);
            string[] strs = mail.content.Split('#');
            if (strs.Length>1)
            {
                string[] paras = strs[1].Split('|');
                Content.text = ColorUtil.SetTextColor(MailData.GetStr(strs[0], paras), "653F1BFF");
            }
            else
            {
                Content.text = LanguageRead.TextById(strs[0]);
            }
            
        }
        else if (mail.isMultiLan == 2)
        {
            MailTitle.text = MailData.Pare(mail.title);
            Content.text = MailData.Pare(mail.content);
        }
        else
        {
            // Mode 3 looks up the title as a text id; any other value shows it as stored, and in
            // both cases the content is shown as stored.
            MailTitle.text = mail.isMultiLan == 3 ? LanguageRead.TextById(mail.title) : mail.title;
            Content.text = mail.content;
        }
        ShowAtt(mail);
    }

    void ShowAtt(INFO_MAIL_SYSTEM mail)
    {
        // There are always five slots, so Atts needs at least five entries. Slots past the
        // attachment count are cleared with null, and attachments after the fifth are not shown.
        for (int i = 0; i < 5; i++)
        {
            if (i < mail.attachments.Count)
            {
                Atts[i].Show(mail.attachments[i], mail.status == 2);
            }
            else
            {
                Atts[i].Show(null, false);
            }
        }
    }
}
