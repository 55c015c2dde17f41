using System;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// One companion bond of a mercenary; holding it down shows the bond in the RelevancyPanel.
/// </summary>
public class RelevancyBtn : MonoBehaviour
{
    private R2CfgMerCompanion companion;
    private Action<bool, R2CfgMerCompanion> onPress;

    public void Init(int companionId, Action<bool, R2CfgMerCompanion> pressCallback)
    {
        companion = R2ConfigBase<int, R2CfgMerCompanion>.dataMap.Get(companionId);
        onPress = pressCallback;
        gameObject.SetActive(true);
        UIEventListener.Get(gameObject).onPress = OnPress;
    }

    private void OnPress(GameObject go, bool press)
    {
        if (onPress != null)
            onPress(press, companion);
    }
}
