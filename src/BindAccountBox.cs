/*
 * A small window with two account-binding buttons. Each click passes its own code to
 * PlatformSdkLogin.SdkBindAccount and then closes the window by its GameObject name. Destroying
 * the window tells FirstLoginMgr to move on to its next step.
 */
using UnityEngine;

public class BindAccountBox : WindowBase
{
    public UIButton fbBtn;
    public UIButton r2Btn;

    public override void OnWindowOpened()
    {
        base.OnWindowOpened();
        EventDelegate.Add(this.fbBtn.onClick, new EventDelegate.Callback(this.OnFbClick));
        EventDelegate.Add(this.r2Btn.onClick, new EventDelegate.Callback(this.OnR2Click));
    }

    public override void doDestroy()
    {
        base.doDestroy();
        // Runs whenever doDestroy runs, so the first-login flow advances whichever way the window
        // was closed.
        Singleton<FirstLoginMgr>.Instance.CheckNext();
        EventDelegate.Remove(this.fbBtn.onClick, new EventDelegate.Callback(this.OnFbClick));
        EventDelegate.Remove(this.r2Btn.onClick, new EventDelegate.Callback(this.OnR2Click));
    }

    private void OnFbClick()
    {
        PlatformSdkLogin.SdkBindAccount("4");
        Singleton<UIManager>.Instance.removeWindowByName(base.gameObject.name, null);
    }

    private void OnR2Click()
    {
        PlatformSdkLogin.SdkBindAccount("3");
        Singleton<UIManager>.Instance.removeWindowByName(base.gameObject.name, null);
    }
}
