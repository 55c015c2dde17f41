using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// Downloads the server list (JSON of a ServerList) from the serverListPath of the current
/// R2CfgPredefine row, and keeps the server the player will enter: the last one entered on this
/// device, else the first of the list.
/// </summary>
public class ServerListManager : Singleton<ServerListManager>
{
    public List<ServerGroup> Groups = new List<ServerGroup>();

    public ServerGroup.Server CurServer;

    /// <summary>onLoaded runs when the download has finished, also when it failed (the list is then empty).</summary>
    public void GetServerList(Action onLoaded)
    {
        GameManager.Instance.StartCoroutine(Download(onLoaded));
    }

    private IEnumerator Download(Action onLoaded)
    {
        R2CfgPredefine data = R2ConfigBase<string, R2CfgPredefine>.dataMap.Get(Singleton<DefineManager>.Instance.curDefineType.ToString());
        WWW www = new WWW(data.serverListPath);
        yield return www;
        Groups.Clear();
        CurServer = null;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("Server list " + data.serverListPath + ": " + www.error);
        }
        else
        {
            ServerList list = JsonMapper.ToObject<ServerList>(www.text);
            if (list.groups != null)
                Groups.AddRange(list.groups);
            CurServer = FindServer(Singleton<SettingManager>.Instance.GetServerID());
            if (CurServer == null && Groups.Count > 0 && Groups[0].servers != null && Groups[0].servers.Length > 0)
                CurServer = Groups[0].servers[0];
        }
        if (onLoaded != null)
            onLoaded();
    }

    private ServerGroup.Server FindServer(int id)
    {
        for (int i = 0; i < Groups.Count; i++)
        {
            if (Groups[i].servers == null)
                continue;
            for (int j = 0; j < Groups[i].servers.Length; j++)
            {
                if (Groups[i].servers[j].id == id)
                    return Groups[i].servers[j];
            }
        }
        return null;
    }
}
