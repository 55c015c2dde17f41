using UnityEngine;

/// <summary>
/// Settings kept on this device through PlayerPrefs: the last account and server, and the plain
/// values other modules store by key.
/// </summary>
public class SettingManager : Singleton<SettingManager>
{
    private const string AccountKey = "Account";
    private const string ServerIDKey = "ServerID";

    public void GetAccount(out string account)
    {
        account = PlayerPrefs.GetString(AccountKey, string.Empty);
    }

    public void SetAccount(string account)
    {
        SetString(AccountKey, account);
    }

    /// <summary>The last server entered, 0 when none.</summary>
    public int GetServerID()
    {
        return GetInt(ServerIDKey);
    }

    public void SetServerID(int serverId)
    {
        SetInt(ServerIDKey, serverId);
    }

    public string GetString(string key)
    {
        return PlayerPrefs.GetString(key, string.Empty);
    }

    public void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
}
