using LanveTo;
using UnityEngine;

/// <summary>
/// Mail screen: a personal and a system tab, their detail views and the write panel.
/// </summary>
public class MailWindow : WindowBase
{
    public UIToggle personalTab;
    public UIToggle systemTab;
    public PersonalMailPanel personalPanel;
    public SystemMailListPanel systemPanel;
    public PersonalMailDetail personalDetail;
    public SystemMailDetail systemDetail;
    public SysmailDetail_NoneAtt systemDetailNoneAtt;
    public WriteMailPanel writePanel;

    public override void OnAwake()
    {
        base.OnAwake();
        personalDetail.gameObject.SetActive(false);
        systemDetail.gameObject.SetActive(false);
        systemDetailNoneAtt.gameObject.SetActive(false);
        writePanel.gameObject.SetActive(false);
        EventDelegate.Add(personalTab.onChange, OnTabChange);
        EventDelegate.Add(systemTab.onChange, OnTabChange);
        OnTabChange();
    }

    private void OnTabChange()
    {
        personalPanel.gameObject.SetActive(personalTab.value);
        systemPanel.gameObject.SetActive(!personalTab.value);
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        if (go.name == "CloseBtn")
            Singleton<UIManager>.Instance.removeWindow(this);
    }

    public void ShowPerMailDetail(INFO_MAIL_PERSONAL mail, System.Action deleteCallback)
    {
        personalDetail.Show(mail, deleteCallback);
    }

    public void ShowSysMailDetail(INFO_MAIL_SYSTEM mail, System.Action deleteCallback)
    {
        if (mail.attachments.Count > 0)
            systemDetail.Show(mail, deleteCallback);
        else
            systemDetailNoneAtt.Show(mail, deleteCallback);
    }

    /// <summary>Opens the write panel with no recipient chosen.</summary>
    public void ShowMailWindow()
    {
        ShowMailWindow(string.Empty, 0);
    }

    /// <summary>
    /// Opens the write panel addressed to a player; type 1 comes from a player's profile, 2 is a
    /// reply. Both are personal mail, so the personal tab is shown beneath.
    /// </summary>
    public void ShowMailWindow(string recipientName, int type)
    {
        Singleton<GameData>.Instance.mailData.writeMailInfo.recipientName = recipientName;
        if (type != 0)
            personalTab.value = true;
        writePanel.Show();
    }
}
