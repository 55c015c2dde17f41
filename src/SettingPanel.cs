/*
 * Settings panel showing the experience and gold rates, the experience still needed to level up,
 * and four toggles that mirror the white, green, blue and purple sell settings in GameData.
 * OnEnable copies the stored values into the toggles and requests the rates. The rates arrive
 * through the ExpGoldRateUpdate event, which is registered in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class SettingPanel : MonoBehaviour
{
    public UILabel Exp;
    public UILabel Glod;
    public UILabel Exp_lvup;
    public UIToggle white;
    public UIToggle green;
    public UIToggle blue;
    public UIToggle purple;

    void Awake()
    {
        // All four toggles share one handler, which compares the whole set of toggles rather than
        // just the one that changed.
        EventDelegate.Add(white.onChange,new EventDelegate.Callback(OnSellChange));
        EventDelegate.Add(green.onChange, new EventDelegate.Callback(OnSellChange));
        EventDelegate.Add(blue.onChange, new EventDelegate.Callback(OnSellChange));
        EventDelegate.Add(purple.onChange, new EventDelegate.Callback(OnSellChange));

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ExpGoldRateUpdate, OnExpGoldRateUpdate);
    }

    private void OnSellChange()
    {
        SettingData _data = Singleton<GameData>.Instance.settingData;
        // A request is sent only when at least one toggle differs from the stored settings, and it
        // always carries all four values.
        if (white.value != _data.white || green.value != _data.green || blue.value != _data.blue || purple.value != _data.purple)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1032"));
            Singleton<SettingLogic>.Instance.ReqSetSell(white.value, green.value, blue.value, purple.value);
        }
    }

    void OnEnable()
    {
        // SetValue writes the toggles, which can fire onChange. OnSellChange then compares against
        // those same stored values.
        SetValue();
        PlayerLogic.SendGetExpGoldRate();
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ExpGoldRateUpdate, OnExpGoldRateUpdate);
    }

    void OnExpGoldRateUpdate(params object[] par)
    {
        Exp.text = LanguageRead.TextById("chat1019", Utils.NumConvert(PlayerData.Data.expgoldRate.expRate, 0));
        Glod.text = LanguageRead.TextById("chat1019", Utils.NumConvert(PlayerData.Data.expgoldRate.goldRate, 0));
    }

    void SetValue()
    {
        var data = OBRANOR.Config.R2CfgRoleExp.dataMap.Get(Singleton<GameData>.Instance.playerData.iLv);
        // Remaining experience is the level's lvexp minus the current experience. For example,
        // lvexp 1000 and iExpr 350 show 650.
        Exp_lvup.text = Utils.NumConvert(data.lvexp - Singleton<GameData>.Instance.playerData.iExpr, 0);

        white.value = Singleton<GameData>.Instance.settingData.white;
        green.value = Singleton<GameData>.Instance.settingData.green;
        blue.value = Singleton<GameData>.Instance.settingData.blue;
        purple.value = Singleton<GameData>.Instance.settingData.purple;
    }

}
