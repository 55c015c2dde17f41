/*
 * Downloads a JSON announcement from the resource server of the current define type. It shows the
 * announcement once for each distinct start time, and only while the current time lies in its
 * display interval. ShowUI opens the connect overlay and starts the download. A failed download, a
 * repeated start time, an empty text or a parse error removes the window. Destroying the window
 * hides the overlay and lets the first-login sequence continue.
 */
using LitJson;
using OBRANOR;
using OBRANOR.Config;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AnnouncementWindow : WindowBase {
    public GameObject UIGameObject;
    public UILabel AnnouncementContent;

    public override void OnAwake()
    {
        base.OnAwake();
        // The content stays hidden until ShowAnnouncement has something to display.
        UIGameObject.SetActive(false);
    }
    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<UIManager>.Instance.HideConnectWindow();
        Singleton<FirstLoginMgr>.Instance.CheckNext();
    }
    void Start () {
		
	}

    public void ShowUI()
    {
        Singleton<UIManager>.Instance.ShowConnectWindow();
        StartCoroutine(DownLoadAnnouncement());
    }

    IEnumerator DownLoadAnnouncement()
    {
        R2CfgPredefine data = OBRANOR.Config.R2ConfigBase<string, R2CfgPredefine>.dataMap.Get(
            Singleton<DefineManager>.Instance.curDefineType.ToString());
        WWW www = new WWW(data.ResourceServerPath+"Announcement.json");
        yield return www;
        // An error that is null or empty means success; the one second wait runs before the text
        // appears and the overlay is hidden.
        if(string.IsNullOrEmpty(www.error))
        {
            yield return new WaitForSeconds(1f);
            ShowAnnouncement(www.text);
            Singleton<UIManager>.Instance.HideConnectWindow();
        }
        else
        {
            Singleton<UIManager>.Instance.removeWindow(this, null);
        }
    }

    public void ShowAnnouncement(string content)
    {
        UIGameObject.SetActive(true);
        try
        {
            JsonData jd = JsonMapper.ToObject(content.Trim());
            string starttime = (string)jd["start"];
            string endtime = (string)jd["finish"];

            // The stored start time records which announcement was last shown. An equal value
            // means this one was already seen, so the window is removed.
            string starttimestring = PlayerPrefs.GetString("AnnouncementWindowStarTime");
            if (starttimestring != null && starttimestring.Length > 0)
            {
                if (starttimestring == starttime)
                {
                    Singleton<UIManager>.Instance.removeWindow(this, null);
                    return;
                }
                else
                {
                    PlayerPrefs.SetString("AnnouncementWindowStarTime", starttime);
                }
            }
            else
            {
                PlayerPrefs.SetString("AnnouncementWindowStarTime", starttime);
            }
            TimeKit.ServerTimeZone =(int)jd["timezone"];
            // Outside the display interval the previous stored start is written back, so an
            // announcement that is not yet due or has expired is not recorded as seen.
            if (TimeKit.CompareTimeWithNow(starttime) || !TimeKit.CompareTimeWithNow(endtime))
                //判断时间是否在显示区间
            {
                PlayerPrefs.SetString("AnnouncementWindowStarTime", starttimestring);
                return;
            }
            string content1 = string.Empty;
            // Text comes from the key named after the current language, and a missing or empty
            // entry falls back to the English key.
            if(((IDictionary)jd).Contains(Singleton<GameData>.Instance.settingData.CurLanguageType.ToString()))
            {
                content1 = (string)jd[Singleton<GameData>.Instance.settingData.CurLanguageType.ToString()];
                if(content1==string.Empty)
                {
                    content1 = (string)jd[LanguageType.English.ToString()];
                }
            }
            else
            {
                content1 = (string)jd[LanguageType.English.ToString()];
            }
          

            // The JSON text holds literal backslash-n pairs, which become real line breaks before
            // colour processing.
            string str = ColorUtil.DealWithLanguageText(content1.Replace("\\n","\n"));
            AnnouncementContent.text = str;
           
            if (str.Length == 0)
            {
                Singleton<UIManager>.Instance.removeWindow(this, null);
            }
        }
        catch (Exception e)
        {
            Singleton<UIManager>.Instance.removeWindow(this, null);
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }
    
}
