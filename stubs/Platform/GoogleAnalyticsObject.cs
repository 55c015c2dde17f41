// Stand-in for the Google Analytics SDK wrapper: logs each event.
using UnityEngine;

public class GoogleAnalyticsObject
{
    private static GoogleAnalyticsObject instance;

    public static GoogleAnalyticsObject Instance
    {
        get { return instance ?? (instance = new GoogleAnalyticsObject()); }
    }

    private void LogEvent(string name, object value)
    {
        Debug.Log("GoogleAnalytics " + name + ": " + value);
    }

    public void OpenStoreEvent(string productId) { LogEvent("OpenStore", productId); }

    public void PurchaseEvent(long diamond) { LogEvent("Purchase", diamond); }

    public void DungeonFirstPassEvent(string mapId) { LogEvent("DungeonFirstPass", mapId); }

    public void LoginServerEvent(string serverId) { LogEvent("LoginServer", serverId); }

    public void CreateCharacterEvent(string career) { LogEvent("CreateCharacter", career); }

    public void CharacterNameEvent(int edited) { LogEvent("CharacterName", edited); }
}
