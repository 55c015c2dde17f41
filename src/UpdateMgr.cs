using UnityEngine;

/// <summary>
/// Resource update before login (asset-bundle mode): shows its progress on the loading window,
/// then opens the login window. This project ships every resource with the client, so there is
/// nothing to download and the update is done as soon as it starts.
/// </summary>
public class UpdateMgr : MonoBehaviour
{
    public float Progress { get; private set; }

    public void InitMgr()
    {
        Singleton<UIManager>.Instance.openWindow<LoadingWindow>(delegate(LoadingWindow win)
        {
            win.ShowUpdateResource(this, "ver:" + GameManager.Instance.localVersion);
        });
        BeginUpdateRes();
    }

    public void BeginUpdateRes()
    {
        Progress = 1f;
        Singleton<UIManager>.Instance.ShowLoginWindow();
    }
}
