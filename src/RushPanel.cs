using UnityEngine;

/// <summary>
/// The medal rush of the roster screen: how many rushes are left today and the medals one yields;
/// rushing asks the server (MercLogic.RequestRush) and closes the panel.
/// </summary>
public class RushPanel : MonoBehaviour
{
    public UILabel timesLabel;
    public UILabel medalLabel;
    public UIButton rushButton;
    public UIButton closeButton;

    void Awake()
    {
        EventDelegate.Add(rushButton.onClick, OnRush);
        EventDelegate.Add(closeButton.onClick, () => gameObject.SetActive(false));
    }

    public void Show()
    {
        gameObject.SetActive(true);
        MercenaryData data = Singleton<GameData>.Instance.mercenaryData;
        timesLabel.text = data.MedalRushTimes.ToString();
        medalLabel.text = "x" + data.MedalSpeed;
        rushButton.isEnabled = data.MedalRushTimes > 0;
    }

    void OnRush()
    {
        if (Singleton<GameData>.Instance.mercenaryData.MedalRushTimes <= 0)
            return;
        Singleton<MercLogic>.Instance.RequestRush();
        gameObject.SetActive(false);
    }
}
