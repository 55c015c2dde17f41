// Stand-in for the platform sign-in SDK wrapper (login, account binding, event tracking, payment): logs each call; a
// bind is answered as the sign-in service answers it, to the game's GameManager object.
using UnityEngine;

public static class PlatformSdkLogin
{
    public enum LoginType
    {
        android_auto
    }

    public enum SdkTrackEventType
    {
        helpshift_faq,
        adjust_mapID
    }

    // No outside sign-in here: the game's own account panel does the login.
    public static void Login(LoginType type)
    {
        Debug.Log("PlatformSdkLogin.Login " + type + ": no platform sign-in, the account panel logs in");
    }

    /// <summary>The sign-in service binds the device's account of accountType ("3" the game's account service, "4"
    /// Facebook) and answers as the native SDK does, with a message to the GameManager object: OnSdkBindAccount(accountType).</summary>
    public static void SdkBindAccount(string accountType)
    {
        Debug.Log("PlatformSdkLogin.SdkBindAccount " + accountType + ": bound");
        GameObject manager = GameObject.Find("GameManager");
        if (manager != null)
            manager.SendMessage("OnSdkBindAccount", accountType, SendMessageOptions.DontRequireReceiver);
    }

    public static void SdkTrackEvent(SdkTrackEventType type, int value = 0)
    {
        Debug.Log("PlatformSdkLogin.SdkTrackEvent " + type + " " + value);
    }

    // No store here: the order stays unpaid and no purchase completes.
    public static void SdkPay(int productID, string orderID)
    {
        Debug.Log("PlatformSdkLogin.SdkPay " + productID + " order " + orderID + ": no store, unpaid");
    }
}
