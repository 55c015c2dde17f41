// Stand-in for the publisher SDK's help-desk campaigns (Helpshift): logs the player's tags.
using UnityEngine;

public class SplusSDK
{
    private static SplusSDK instance;

    public static SplusSDK Instance
    {
        get { return instance ?? (instance = new SplusSDK()); }
    }

    public void doHelpshiftCamPaigns(int level, string vip, int vipLevel, string registerDate)
    {
        Debug.Log("SplusSDK.doHelpshiftCamPaigns lv " + level + ", " + vip + " " + vipLevel + ", " + registerDate);
    }
}
