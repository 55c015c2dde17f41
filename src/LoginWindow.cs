/*
 * Drives the login screen by switching between the SDK login, server list, account and
 * role-creation panels, and by showing an announcement over them. On open it asks for the server
 * list and shows the SDK login panel once the list returns. Start runs a once-a-second clock,
 * shows the local version, preloads hero skeleton data and downloads the announcement JSON. A
 * valid announcement closes the login panels until its confirm button brings the SDK login panel
 * back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OBRANOR;
using OBRANOR.Config;
using LitJson;


public class LoginWindow : WindowBase
{
    // 账号登录
    public SdkLoginPanel sdkLoginPanel;
    public ServerListPanel serverListPanel;
    public AccountPanel accountpanel;
    //创建角色
    public CreatRolePanel creatrole;

    public GameObject login;
    public GameObject Announcement;
    public UILabel AnnouncementContent;

    #region WindowBase的相关方法
    public LoginWindow()
    {
    }

    // 窗口刚打开或生成的时候执行的脚本
    public override void OnAwake()
    {
        base.OnAwake();
        // Paired with the unregister in doDestroy, so the handler does not outlive the window.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ShowRoleCreatPanel, ShowCreatRolePanel);
        // ShowSdkLoginPanel is passed as the callback, so the SDK panel appears only after
        // GetServerList calls it.
        ServerListManager.Instance.GetServerList(ShowSdkLoginPanel);//显示sdk登录界面
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ShowRoleCreatPanel, ShowCreatRolePanel);
    }

    void Start()
    {
        // Calls ShowTime at once and then every second.
        InvokeRepeating("ShowTime", 0, 1);
        UILabel ver = login.transform.FindChild("Version").GetComponent<UILabel>();
        ver.text = "ver:" + GameManager.Instance.localVersion;
        StartCoroutine(LoadMode());
        StartCoroutine(DownLoadAnnouncement());
    }

    IEnumerator LoadMode()
    {
        int i = 1;
        string path = string.Empty;
        // Yielding a plain int waits one frame, so each load starts on its own frame.
        yield return 10;
        while (i <= 3)
        {
            // Hero ids 1 to 3 are read, and each needs at least two modelID entries; each model
            // name becomes a path such as "Spine/x/x_SkeletonData".
            string model = R2ConfigBase<int, R2CfgModel>.dataMap.Get(R2ConfigBase<int, R2CfgHero>.dataMap.Get(i).modelID[0]).model;
            path = "Spine/" + model + "/" + model + "_SkeletonData";
            Singleton<AssetCacheMgr>.Instance.LoadResource<SkeletonDataAsset>(path, c =>
            {
                c.GetSkeletonData(true);
            });
            yield return 10;
            model = R2ConfigBase<int, R2CfgModel>.dataMap.Get(R2ConfigBase<int, R2CfgHero>.dataMap.Get(i).modelID[1]).model;
            path = "Spine/" + model + "/" + model + "_SkeletonData";
            Singleton<AssetCacheMgr>.Instance.LoadResource<SkeletonDataAsset>(path, c =>
            {
                c.GetSkeletonData(true);
            });
            ++i;
            yield return 10;
        }
    }
    IEnumerator DownLoadAnnouncement()
    {
        // The announcement URL comes from the predefine row keyed by the current define type's
        // name.
        R2CfgPredefine data = R2ConfigBase<string, R2CfgPredefine>.dataMap.Get(Singleton<DefineManager>.Instance.curDefineType.ToString());
        WWW www = new WWW(data.ResourceServerPath + "Announcement.json");
        yield return www;
        // On a download error nothing is shown; on success it waits one second before showing.
        if (string.IsNullOrEmpty(www.error))
        {
            yield return new WaitForSeconds(1f);
            ShowAnnouncement(www.text);
        }
    }

    public void ShowAnnouncement(string content)
    {
        JsonData json = (JsonData)JsonMapper.ToObject(content.Trim());
        try
        {
            string start = (string)json["start"];
            string finish = (string)json["finish"];
            TimeKit.ServerTimeZone = (int)json["timezone"];
            // Returns without showing when CompareTimeWithNow is true for start or false for
            // finish; timezone is set first so both checks use it.
            if (TimeKit.CompareTimeWithNow(start) || !TimeKit.CompareTimeWithNow(finish))
            {
                return;
            }
            string curContent = string.Empty;
            // Falls back to the "English" entry when the current language key is missing or its
            // text is empty.
            if (((IDictionary)json).Contains(Singleton<GameData>.Instance.settingData.CurLanguageType.ToString()))
            {
                curContent = (string)json[Singleton<GameData>.Instance.settingData.CurLanguageType.ToString()];
                if (curContent == string.Empty)
                {
                    curContent = (string)json["English"];
                }
            }
            else
            {
                curContent = (string)json["English"];
            }
            // Literal backslash-n pairs in the JSON text are turned into real line breaks.
            AnnouncementContent.text = ColorUtil.DealWithLanguageText(curContent.Replace(@"\n", "\n"));
            // The login panels are closed while the announcement is up, and Announcement_Confirm
            // reopens the SDK panel.
            sdkLoginPanel.Close();
            serverListPanel.Close();
            accountpanel.Close();
            Announcement.SetActive(true);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }
    public void ShowSelectedPanel()
    {
        sdkLoginPanel.Close();
        serverListPanel.Close();
        accountpanel.Close();
        Announcement.SetActive(false);
    }
    //显示服务器选择面板
    public void ShowServerListpanel()
    {
        sdkLoginPanel.Close();
        serverListPanel.Show();
        Announcement.SetActive(false);
    }

    //显示账户登陆面板
    public void ShowAccountPanel()
    {
        sdkLoginPanel.Close();
        serverListPanel.Close();
        accountpanel.Show();
        Announcement.SetActive(false);
    }
    //显示SDK登陆面板
    public void ShowSdkLoginPanel()
    {
        sdkLoginPanel.Show();
        serverListPanel.Close();
        accountpanel.Close();
        Announcement.SetActive(false);
    }
    //显示创建角色的面板
    public void ShowCreatRolePanel(params object[] par)
    {
        creatrole.Show();
        login.SetActive(false);
    }

    public void Login(string account)
    {
        // A null or empty account is logged and ignored.
        if (string.IsNullOrEmpty(account))
        {
            Debug.LogError("登录之前请输入帐号名");
            return;
        }
        // The name is stored in login data and settings before SysLogin.Login runs.
        Singleton<GameData>.Instance.loginData.AccName = account;
        Singleton<SettingManager>.Instance.SetAccount(account);
        Singleton<SysLogin>.Instance.Login();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "Announcement_Confirm":
                ShowSdkLoginPanel();
                break;
            case "Service":
                PlatformSdkLogin.SdkTrackEvent(PlatformSdkLogin.SdkTrackEventType.helpshift_faq, (int)SERVICE_OPERATE_TYPE.LOGIN);
                break;
        }
    }
    public void ShowCover(bool showSign)
    {
        GameObject coverPanel = transform.FindChild("CoverPanel").gameObject;
        if (coverPanel == null)
        {
            return;
        }
        coverPanel.SetActive(showSign);
    }
    #endregion
    private void ShowTime()
    {
        // The labels are looked up again on every tick.
        UILabel YearTime = login.transform.FindChild("TimePanel/BgBlack/YearTime").GetComponent<UILabel>();
        UILabel HourTime = login.transform.FindChild("TimePanel/BgBlack/HourTime").GetComponent<UILabel>();
        DateTime dt = DateTime.UtcNow;
        // Months 4 to 9 use UTC minus 4 hours and the rest use UTC minus 5; for example 15 July at
        // 12:00 UTC shows 08:00.
        if (dt.Month > 3 && dt.Month < 10)
        {
            dt = dt.AddHours(-4);
        }
        else
        {
            dt = dt.AddHours(-5);
        }
        int year = dt.Year;
        int mouth = dt.Month;
        int day = dt.Day;
        int hour = dt.Hour;
        int minute = dt.Minute;
        int second = dt.Second;
        string tempmouth = getTimeStr(mouth);
        string tempday = getTimeStr(day);
        string hourday = getTimeStr(hour);
        string minuteday = getTimeStr(minute);
        string seconddday = getTimeStr(second);
        // The date shows as day-month-year, so 5 March 2024 reads "05-03-2024".
        YearTime.text = string.Format("{0}-{1}-{2}", tempday, tempmouth, year);
        HourTime.text = string.Format("{0}:{1}:{2}", hourday, minuteday, seconddday);
    }

    /// <summary>
    /// Pads values below 10 with a leading zero, so 7 becomes "07" and 12 stays "12".
    /// </summary>
    private string getTimeStr(int time)
    {
        string temp = string.Empty;
        if (time < 10)
        {
            temp = string.Format("0{0}", time);
        }
        else
        {
            temp = string.Format("{0}", time);
        }
        return temp;
    }
}

#region 内部方法和属性
/// <summary>
/// Holds the server groups as an array field, and is marked Serializable so it can be serialized.
/// </summary>
[Serializable]
public class ServerList
{
    public ServerGroup[] groups;
}
#endregion
