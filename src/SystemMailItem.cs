/*
 * Shows one system mail as a row of a wrapped mail list and handles reading it, claiming its
 * attachments and deleting it. The list supplies a linked-list node, and UpdateItem pulls the mail
 * from it and sets every label, colour and button from the mail's status and isMultiLan mode.
 * Clicks become requests to the MailLogic singleton, and deletes also pass this row to the base
 * CallBack. While enabled, the row listens for claim-all and per-mail update events and redraws
 * itself from the same node.
 */
using System.Collections.Generic;
using LanveTo;
using UnityEngine;
public class SystemMailItem : MailWrapItemBase
{
    public UILabel NameLable;
    public UILabel ContentLable;
    public UILabel TipsLable;
    public UIButton GetBtn;    
    public UIButton DeleteBtn;
    public GameObject Normal;
    public GameObject read;
    public UILabel CountDownLabel;   
    /// <summary>
    /// Set only in UpdateItem, so every handler relies on UpdateItem having run first.
    /// </summary>
    private INFO_MAIL_SYSTEM mail;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
        EventDelegate.Add(GetBtn.onClick, OnGetBtnClick);
        EventDelegate.Add(DeleteBtn.onClick, OnDeleteBtnClick);
    }

    void OnEnable() 
    {
        // Registration is paired with OnDisable, so only active rows react to these events.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GetAllAttShow, GetAllAtt);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSysMailItem, OnUpdateItem);

    }
    void OnDisable() 
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GetAllAttShow, GetAllAtt);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSysMailItem, OnUpdateItem);
    }

    void GetAllAtt(params object[] par) 
    {
        UpdateItem(Node);
    }

    void OnItemClick(GameObject go) 
    {
        
            // For status 0 a read request is sent and the row is redrawn at once, before the
            // detail view opens.
            if (mail.status==0) {
                Singleton<MailLogic>.Instance.RequestReadSysMail(mail);
                UpdateItem(Node);
            }
            // The detail window gets outDeleteCallback, so a delete made there also hands this row
            // to CallBack.
            Singleton<UIManager>.Instance.getWindow<MailWindow>().ShowSysMailDetail(mail, outDeleteCallback);
    }

    void OnDeleteBtnClick() 
    {
        Singleton<MailLogic>.Instance.RequestDeleteSysMail(mail);  
        CallBack(this);   
    }

    void outDeleteCallback()
    {
        CallBack(this);  
    }

    void OnUpdateItem(params object[] par)
    {
        if (par.Length>0 && par[0]!=null)
        {
            // The event's first argument is a mail id, and only the row showing that mail redraws.
            int mailid = (int)par[0];
            if (mailid == mail.mailId)
            {
                UpdateItem(Node);
            };
        }
    }

    void OnGetBtnClick() 
    {
        List<int> itemids = new List<int>();
        for (int i = 0; i < mail.attachments.Count; i++)
        {
            itemids.Add(mail.attachments[i].itemId);
        }


        // If CheckPackFull reports true for the full list of attachment ids, nothing is requested.
        if (!Singleton<GameData>.Instance.CheckPackFull(itemids))
        {
            Singleton<MailLogic>.Instance.RequestGetAttachments(mail);
            int count = 0;
            for (int i = 0; i < mail.attachments.Count; i++)
            {
                // Only attachments with an item id above 10000 get a move-to-pack tip, and only
                // the first 20 of them; later ones still raise the count but are skipped.
                if (mail.attachments[i].itemId > 10000) {
                    count++;
                    if (count>20)
                    {
                        continue;
                    }
                    TipsManager.Instance.ShowItemMoveToPack(mail.attachments[i].itemId, GetBtn.transform, 4);
                }
            }
            
        }      
    }
    public override void UpdateItem(LinkedListNode<System.Object> node)
    {
        base.UpdateItem(node);
        try
        {
            mail = node.Value as INFO_MAIL_SYSTEM;            
        }
        catch
        {
            Debug.Log("sdad");
        }

        TipsLable.text = LanguageRead.TextById("mail1003");

        // mail.time is a number of seconds, which GetDay turns into whole days.
        CountDownLabel.text = GetDay(mail.time);

        string content = string.Empty;
        // In mode 1 the title is a text id, and the content is either a text id or "key#p1|p2";
        // for example "m5#3|Bob" gives key "m5" and params ["3","Bob"] for MailData.GetStr.
        if (mail.isMultiLan == 1) {
            NameLable.text = LanguageRead.TextById(mail.title);
            var parras = mail.content.Split('#');
            if (parras.Length>1)
            {
                var param = parras[1].Split('|');
                content = MailData.GetStr(parras[0], param);
            }
            else
            {
                content = LanguageRead.TextById(parras[0]);
            }
        }
        else if (mail.isMultiLan == 2)
        {
            // Mode 2 runs both title and content through MailData.Pare, mode 3 localises only the
            // title, and any other value shows both unchanged.
            NameLable.text = MailData.Pare(mail.title);            
            content = MailData.Pare(mail.content);
        }
        else if (mail.isMultiLan == 3)
        {
            NameLable.text = LanguageRead.TextById(mail.title);
            content = mail.content;
        }
        else
        {
            NameLable.text = mail.title;                
            content = mail.content;
        }
        if (mail.status == 0)
        {
            content = ColorUtil.SetTextColor(content, "653F1BFF");
        }
        else {
            content = ColorUtil.SetTextColor(content, "564739FF");
        }
        string temp = content;
		ContentLable.text = content;
		string wraptext;
		// Wrap returns false when the text overflows the label height; the part that fits then
		// loses its last three characters to make room for an ellipsis, so a fitting 40-character
		// text becomes 37 characters plus "...".
		bool checkresult = ContentLable.Wrap (temp,out wraptext,ContentLable.height);
		if (!checkresult) {
			wraptext = wraptext.Substring(0, wraptext.Length - 3);
			wraptext = wraptext + "...";
			ContentLable.text = wraptext;
		}
        read.gameObject.SetActive(!(mail.status == 0));
        Normal.gameObject.SetActive(mail.status == 0);

        // The claim button shows only when there are attachments and status is not 2, and the
        // delete button shows otherwise, so exactly one of the two is visible.
        GetBtn.gameObject.SetActive(mail.status != 2 && mail.attachments.Count>0);

        DeleteBtn.gameObject.SetActive(!GetBtn.gameObject.activeSelf);

        SetTextColor(mail.status);
    }

    private string GetDay(int seconds) 
    {
        string reslut;
        // Days truncates toward zero, so 90000 seconds gives 1 day and only values of -86400 or
        // less take the negative branch.
        System.TimeSpan ts = System.TimeSpan.FromSeconds(seconds);
        if (ts.Days<0)
        {
            reslut = LanguageRead.TextById("mail1017");
        }
        else
        {
            reslut = LanguageRead.TextById("mail1002", ts.Days);
        }

        return reslut;
    }

    public void SetTextColor(int read) 
    {
        if (read == 0)
        {
            // Both branches keep the same name colour, and status 0 changes only the outline and
            // tip colours.
            NameLable.color = new Color32(255, 247, 224, 255); 
            NameLable.effectColor = new Color32(136, 83, 24, 255);        
            TipsLable.color = new Color32(193, 63, 49, 255);
        }
        else 
        {
            NameLable.color = new Color32(255, 247, 224, 255);
            NameLable.effectColor = new Color32(89, 89, 89, 255);     
            TipsLable.color = new Color32(100, 100, 100, 255);
        }
    }
}
