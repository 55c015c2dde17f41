using UnityEngine;

/// <summary>
/// First login panel: shows the chosen server and leads on to the account panel or to the server
/// list. No platform sign-in here; logging in is the account panel's job.
/// </summary>
public class SdkLoginPanel : MonoBehaviour
{
    public UILabel serverLabel;
    public UIButton loginBtn;
    public UIButton serverBtn;

    void Awake()
    {
        EventDelegate.Add(loginBtn.onClick, () => Singleton<UIManager>.Instance.getWindow<LoginWindow>().ShowAccountPanel());
        EventDelegate.Add(serverBtn.onClick, () => Singleton<UIManager>.Instance.getWindow<LoginWindow>().ShowServerListpanel());
    }

    public void Show()
    {
        serverLabel.text = ServerListPanel.ServerName(Singleton<GameData>.Instance.curSeverID);
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
