/*
 * Settings popup. OnAwake syncs the music toggle with the audio mute flag, wires the close,
 * language, music and two account-binding buttons, subscribes to UpdateSettingUI and shows the
 * current language name. Start and every UpdateSettingUI event refresh the binding buttons,
 * disabling and greying each one whose account is already bound. doDestroy unsubscribes the
 * handler that OnAwake registered.
 */
using UnityEngine;

public class SettingWindow : WindowBase
{
    public UIToggle MusicTogger;
    public CustomLabel LangTx;

    /// <summary>
    /// 语言选择界面
    /// </summary>
    public LanChosePanel chosePanel;

    public UIButton CloseBtn;
    public UIButton LanBtn;

    public UIButton fbBtn;
    public UIButton r2Btn;

    public override void OnAwake()
    {
        base.OnAwake();
        // The toggle mirrors AudioMute, and OnMusicChange writes it back through SetMute, so a
        // checked toggle means muted.
        MusicTogger.value = AudioManager.Instance.AudioMute;

        EventDelegate.Add(CloseBtn.onClick, OnCloseClick);
        EventDelegate.Add(LanBtn.onClick, OnLanClick);
        EventDelegate.Add(MusicTogger.onChange, OnMusicChange);
        EventDelegate.Add(fbBtn.onClick, OnFbClick);
        EventDelegate.Add(r2Btn.onClick, OnR2Click);

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSettingUI, ShowSettingUI);
        UpdateUI();
    }

    void UpdateUI()
    {
        // The language name entry is keyed by the string form of the current language type.
        var cd = OBRANOR.Config.R2ConfigBase<string, OBRANOR.Config.R2cfgLantype>
            .dataMap.Get(Singleton<GameData>.Instance.settingData.CurLanguageType.ToString());
        LangTx.SetTex(cd.value);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        // Pairs with the RegisterEvent in OnAwake, so a destroyed window is no longer called back.
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSettingUI, ShowSettingUI);
    }

    // Use this for initialization
    void Start()
    {
        uiBindUpdate();
    }

    void OnMusicChange()
    {
        AudioManager.Instance.SetMute(MusicTogger.value);
    }

    void OnLanClick()
    {
        chosePanel.Show();
    }

    /// <summary>
    /// Refreshes the language label before closing the chooser, so the new choice shows at once.
    /// </summary>
    public void CloseLanChosePanel()
    {
        UpdateUI();
        chosePanel.close();
    }

    void OnCloseClick()
    {
        Singleton<UIManager>.Instance.removeWindow(this);
    }

    /// <summary>
    /// Both binding buttons call the same SDK entry and differ only in the string argument.
    /// </summary>
    void OnFbClick()
    {
        PlatformSdkLogin.SdkBindAccount("4");
    }

    void OnR2Click()
    {
        PlatformSdkLogin.SdkBindAccount("3");
    }

    public void ShowSettingUI(params object[] par)
    {
        uiBindUpdate();
    }

    private void uiBindUpdate()
    {
        Debug.Log("SettingWindow uiBindUpdate,isBindFb:"+ Singleton<GameData>.Instance.loginData.isBindFb + ",isSdkBindFb:" + Singleton<GameData>.Instance.loginData.isSdkBindFb + ",isBindR2:" + Singleton<GameData>.Instance.loginData.isBindR2 + ",isSdkBindR2:" + Singleton<GameData>.Instance.loginData.isSdkBindR2);
        UILabel fbLabel = fbBtn.transform.FindChild("Label").GetComponent<UILabel>();
        UISprite fbSp = fbBtn.GetComponent<UISprite>();
        // A value of 1 in either isBindFb or isSdkBindFb counts as bound; the button is then
        // disabled, greyed and relabelled with setting004, and otherwise re-enabled with
        // setting003.
        if (Singleton<GameData>.Instance.loginData.isBindFb == 1 || Singleton<GameData>.Instance.loginData.isSdkBindFb == 1)
        {
            fbBtn.enabled = false;
            Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(fbSp, true);
            fbLabel.text = LanguageRead.TextById("setting004");
        }
        else
        {
            fbBtn.enabled = true;
            Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(fbSp, false);
            fbLabel.text = LanguageRead.TextById("setting003");
        }

        UILabel r2Label = r2Btn.transform.FindChild("Label").GetComponent<UILabel>();
        UISprite r2Sp = r2Btn.GetComponent<UISprite>();
        // Same rule for the second button, using the R2 flags.
        if (Singleton<GameData>.Instance.loginData.isBindR2 == 1 || Singleton<GameData>.Instance.loginData.isSdkBindR2 == 1)
        {
            r2Btn.enabled = false;
            Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(r2Sp, true);
            r2Label.text = LanguageRead.TextById("setting004");
        }
        else
        {
            r2Btn.enabled = true;
            Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(r2Sp, false);
            r2Label.text = LanguageRead.TextById("setting003");
        }
    }
}
