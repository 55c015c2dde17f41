/*
 * Checks the fallback order of LanguageRead.TextById, from the chosen language to English to the
 * id itself. It uses a text row put into the shared config map for this test only.
 */
using OBRANOR.Config;
using UnityEngine;
using Xunit;

public class LanguageTests
{
    [Fact]
    public void Texts_come_in_the_chosen_language_else_english_else_their_id()
    {
        // Preferences go to a new temporary file, so this run does not touch another run's prefs.
        PlayerPrefs.FilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".json");
        // The row has English and French columns only.
        R2ConfigBase<string, R2CfgLanText>.dataMap["test_lan"] = new R2CfgLanText { lanTextID = "test_lan", lan_en = "Hello {0}", lan_fr = "Bonjour {0}" };
        SettingData setting = Singleton<GameData>.Instance.settingData;
        SystemLanguage before = setting.CurLanguageType;
        try
        {
            setting.CurLanguageType = SystemLanguage.French;
            Assert.Equal("Bonjour Ann", LanguageRead.TextById("test_lan", "Ann"));
            // German has no column in the row, so the English text is formatted instead.
            setting.CurLanguageType = SystemLanguage.German;
            Assert.Equal("Hello Ann", LanguageRead.TextById("test_lan", "Ann"));
            // An id with no row comes back as it was given.
            Assert.Equal("no_such_text", LanguageRead.TextById("no_such_text"));
        }
        finally
        {
            // The language and the row are restored even when an assertion fails, because both are
            // shared with other tests.
            setting.CurLanguageType = before;
            R2ConfigBase<string, R2CfgLanText>.dataMap.Remove("test_lan");
        }
    }
}
