/*
 * A row view for a personal mail inside MailWrapPanel. UpdateItem reads an INFO_MAIL_PERSONAL from
 * its node and fills the labels, the read or unread marker, the colours and the avatar. A click on
 * an unread mail sends a read request and redraws the row, then opens the detail popup. A delete
 * in that popup reaches the panel through CallBack, and an UpdateSysMailItem event naming this
 * mailId redraws the row.
 */
using UnityEngine;
using System.Collections.Generic;
using LanveTo;
using OBRANOR;
using OBRANOR.Config;


public class PersonalMailItem : MailWrapItemBase
{
	public UILabel NameLable;
	public UILabel ContentLable;
	public UILabel TipsLable;
	public	UILabel LvLable;

	public UISprite Icon;

	public GameObject Normal;
	public GameObject read;
	private INFO_MAIL_PERSONAL mail;
    // Use this for initialization
    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = OnItemClick;
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSysMailItem, OnUpdateItem);

    }

    void OnItemClick(GameObject go)
    {
        // Status 0 is treated as unread here and in UpdateItem, where it shows Normal and hides
        // read.
        if (this.mail.status == 0)
        {
            Singleton<MailLogic>.Instance.RequestReadPerMail(this.mail);
            UpdateItem(this.Node);
        }
        Singleton<UIManager>.Instance.getWindow<MailWindow>().ShowPerMailDetail(this.mail, OutDeleteCallback);
    }
   
    /// <summary>
    /// Passes the detail popup's delete to CallBack, which MailWrapPanel sets to its DeleteItem, so
    /// the row leaves the list.
    /// </summary>
    void OutDeleteCallback(){
        CallBack(this);
    }
    void OnDeleteBtnClick()
    {
        CallBack(this);
        Singleton<MailLogic>.Instance.RequestDeletePerMail(this.mail);
    }

    void OnUpdateItem(params object[] par)
    {
        if (par.Length > 0)
        {
            if (par[0] != null)
            {
                // The first event argument must be a boxed int; any other type throws
                // InvalidCastException.
                int mailId = (int)par[0];
                if (mailId == this.mail.mailId)
                {
                    UpdateItem(this.Node);
                }
            }
        }
    }

    void OnGetBtnClick()
    {

    }


    public override void UpdateItem(LinkedListNode<object> node)
    {
        base.UpdateItem(node);

        try
        {
            // The node's value must be an INFO_MAIL_PERSONAL, since the lines below read its
            // fields directly.
            this.mail = node.Value as INFO_MAIL_PERSONAL;
        }
        catch
        {
            Debug.Log("sdad");
        }

        LvLable.text = LanguageRead.TextById("Basic_302") + this.mail.lv;
        TipsLable.text = LanguageRead.TextById("mail1003");
        NameLable.text = this.mail.fromName;
        read.gameObject.SetActive(this.mail.status != 0);
        Normal.gameObject.SetActive(this.mail.status == 0);
        ContentLable.text = this.mail.content;
        SetTextColor(this.mail.status);
        OBRANOR.Config.R2CfgHero mCfg = DictionaryExtend.Get<int, OBRANOR.Config.R2CfgHero>(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgHero>.dataMap, (int)this.mail.career);
        if (mCfg != null)
        {
            Icon.spriteName = DictionaryExtend.Get<int, OBRANOR.Config.R2CfgModel>(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgModel>.dataMap, mCfg.modelID[ (int)this.mail.sex]).avatar;
        }
        else
        {
            Debug.Log("数据错误");
        }

    }

    /// <summary>
    /// Status 0 uses the unread palette and any other value the read one. The name colour is the
    /// same in both; only its outline and the other labels change.
    /// </summary>
    public void SetTextColor(int read)
    {
        if (read == 0)
        {
            NameLable.color = new Color32(255, 247, 224, 255);
            NameLable.effectColor = new Color32(136, 83, 24, 255);
            ContentLable.color = new Color32(101, 63, 27, 255);
            TipsLable.color = new Color32(193, 63, 49, 255);
        }
        else
        {
            NameLable.color = new Color32(255, 247, 224, 255);
            NameLable.effectColor = new Color32(89, 89, 89, 255);
            ContentLable.color = new Color32(86, 71, 57, 255);
            TipsLable.color = new Color32(100, 100, 100, 255);
        }
    }


}
