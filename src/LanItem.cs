/*
 * Represents one entry of the language picker. Show stores a SystemLanguage name, labels the entry
 * from the R2cfgLantype config and checks its toggle if it is the current language. Switching the
 * toggle on later stores that language, refreshes all labels, clears the chat messages, resets the
 * guide, closes the picker and raises UpdateCurLanguageType.
 */
using OBRANOR.Config;
using UnityEngine;

public class LanItem : MonoBehaviour
{
    public UIToggle toggle;
    public UILabel Tex;

    private string lantex;
    private bool isfirst;
	void Awake () {
        isfirst = true;

        EventDelegate.Add(toggle.onChange, OnValueChange);
	}

    void OnValueChange()
    {
        // The first onChange after Awake is ignored, so an initial change, such as Show checking
        // the current language, does not apply a language switch.
        if (isfirst)
        {
            isfirst = false;
            return;
        }

        if (toggle.value)
        {
            isfirst = false;
            // lantex must be a SystemLanguage member name, because Enum.Parse throws for any other
            // string.
            Singleton<GameData>.Instance.settingData.CurLanguageType = (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), lantex);
            Debug.Log("----------------- OnValueChange AutoLogon -----------------");
            CustomLabel.UpdateAllText();
            Singleton<Common>.Instance.DelayNetWork();
            Singleton<GameData>.Instance.chatData.ClearBattleMsg();
            Singleton<GameData>.Instance.chatData.ClearChatMsg();
            Singleton<UIManager>.Instance.getWindow<SettingWindow>().CloseLanChosePanel();
            Singleton<GuideManager>.Instance.ClearCurStoryGuide();
            Singleton<GuideManager>.Instance.ShowGuideGameOver();
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateCurLanguageType);
        }
    }

    public void Show(string tex)
    {
        gameObject.SetActive(true);
        lantex = tex;
        if ((SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), lantex) == Singleton<GameData>.Instance.settingData.CurLanguageType)
        {
            toggle.value = true;
        }
        // The same key that was parsed as a SystemLanguage also looks up the config entry, whose
        // value supplies the visible text.
        var lanType = DictionaryExtend.Get<string, R2cfgLantype>(R2ConfigBase<string, R2cfgLantype>.dataMap, tex);
        Tex.text = lanType.value;
    }

}
