/*
 * Collects a recipient and message text, then sends either a personal or a guild mail through
 * MailLogic. The recipient lives in the shared writeMailInfo.recipientName rather than in this
 * panel, so it survives closing and is drawn by UpdateWriteInfo. Guild mail is chosen by storing
 * the localised mail1032 text as the recipient and is recognised by comparing against that text
 * when sending. Show clears the message text and redraws the recipient.
 */
using System;
using UnityEngine;
using LanveTo;
public class WriteMailPanel : MonoBehaviour {

    public UILabel MailType;
    public UILabel NameLable;
    public UIButton ChoseFriend;
    public UIButton SendBtn;
    public UIButton CloseBtn;
    
    public MailFriendsListPanel FriendPanel;
    public UIInput Content;

    public UILabel TipsLabel;

    void Awake() 
    {
        Content.defaultText = LanguageRead.TextById("mail1014");
        EventDelegate.Add(ChoseFriend.onClick, OnChoseFriendClick);
        EventDelegate.Add(SendBtn.onClick, OnSendBtnClick);
        EventDelegate.Add(CloseBtn.onClick, OnCloseBtnClick);
        EventDelegate.Add(Content.onChange, OnInputChange);
    }

    void OnInputChange()
    {
        // Shows how many of 140 characters remain, so 30 typed characters gives 110.
        TipsLabel.text = LanguageRead.TextById("mail1004", 140 - Content.value.Length);
    }

    void OnCloseBtnClick()
    {
        ClosePanel();
    }
    void ClosePanel()
    {
        gameObject.SetActive(false);
    }
    void OnSendBtnClick() 
    {
        // The recipient is checked first and the content second; the panel closes and the mail is
        // sent only when both pass.
        if (string.IsNullOrEmpty(Singleton<GameData>.Instance.mailData.writeMailInfo.recipientName))
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("mail1024"), R2Color.R2Color2);
        }
        else if (string.IsNullOrEmpty(Content.value))
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("mail1023"), R2Color.R2Color2);
        }
        else
        {
            ClosePanel();
            if (Singleton<GameData>.Instance.mailData.writeMailInfo.recipientName == LanguageRead.TextById("mail1032"))
            {
                // A recipient equal to the mail1032 text sends a guild mail carrying only the
                // trimmed content.
                Singleton<MailLogic>.Instance.ReqSendGuildMail(Content.value.Trim());
            }
            else
            {
                Singleton<MailLogic>.Instance.ReqSendMail(Singleton<GameData>.Instance.mailData.writeMailInfo.recipientName.Trim(), Content.value.Trim());
                NameLable.text = string.Empty;
                Content.value = string.Empty;
            }

            // The success tip appears as soon as the request is issued, without waiting for a
            // reply.
            TipsManager.Instance.ShowTips(LanguageRead.TextById("mail1022"), R2Color.R2Color1);
        }
    }
    void OnChoseFriendClick() 
    {
        FriendPanel.Show();
    }

    public void Show() 
    {
        gameObject.SetActive(true);
        Content.value = string.Empty;
        UpdateWriteInfo();
    }

    public void UpdateReciver(INFO_FRIEND_ITEM friend) 
    {
        // A null friend selects guild mail instead of clearing the recipient.
        if (friend != null)
        {
            Singleton<GameData>.Instance.mailData.writeMailInfo.recipientName = friend.name;
            UpdateWriteInfo();
        }
        else
        {
            UpdateGuildMailReciver();
        }
    }

    public void UpdateGuildMailReciver() 
    {
        Singleton<GameData>.Instance.mailData.writeMailInfo.recipientName = LanguageRead.TextById("mail1032");
        UpdateWriteInfo();
    }

    private void UpdateWriteInfo()
    {

        var temp = Singleton<GameData>.Instance.mailData.writeMailInfo.recipientName;
        if (string.IsNullOrEmpty(temp))
        {
            // With no recipient, placeholder text is shown faded to alpha 103 and without an
            // outline.
            NameLable.text = LanguageRead.TextById("mail1013");
            NameLable.color = new Color32(255, 255, 255, 103);
            NameLable.effectStyle = UILabel.Effect.None;
        }
        else 
        {
            NameLable.text = temp;
            NameLable.color = new Color32(255, 255, 255, 255);
            NameLable.effectStyle = UILabel.Effect.Outline8;
        }
        
    }
}
