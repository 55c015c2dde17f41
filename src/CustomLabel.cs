/*
 * Extends the NGUI label so its text can come from a language ID and its look from a font-style
 * config row. Every enabled instance is kept in a static list, so UpdateAllText can reapply the
 * current font and look up the text again for all of them in one pass. Text passed to the public
 * SetTex is used as given. Text from a LanID is looked up again on every enable and every
 * UpdateAllText.
 */
using System.Collections.Generic;
using UnityEngine;
using OBRANOR.Config;
using OBRANOR;
public class CustomLabel : UILabel{

    //初始化方式1:编辑器－拉界面－挂这个脚本－设置对话ID
    //初始化方式2:Auto:lua脚本里设置字典ID
    //不用支持多语言的直接传值即可，至于动态变化的如“战斗力”可以在此基础上继续操作或者传入这个tex

    public  void  SetTex(string tex){
        text = tex;
    }
    /// <summary>
    /// Holds only enabled labels, because OnEnable adds and OnDisable removes, so UpdateAllText
    /// skips disabled ones.
    /// </summary>
    private static List<CustomLabel> LabelList = new List<CustomLabel>();
    public static void UpdateAllText()
    {
        for (int i = 0, max = LabelList.Count; i < max; i++)
        {
            LabelList[i].trueTypeFont = Singleton<GameData>.Instance.settingData.CurFont;
            // Calls the private overload, so labels without a LanID keep their current text and
            // only get the new font.
            LabelList[i].SetTex();
        }
    }

    [SerializeField]
    private string LanID = string.Empty;
    [SerializeField]
    private string styleID = string.Empty;

    protected override void OnEnable()
    {
        base.OnEnable();
        LabelList.Add(this);
        // The settings singleton is read only in play mode, so the label can also be enabled in
        // the editor.
        if (Application.isPlaying)
        {
            trueTypeFont = Singleton<GameData>.Instance.settingData.CurFont;
        }
        if (!string.IsNullOrEmpty(LanID))
        {
            SetTex();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        LabelList.Remove(this);
    }

    private void SetTex()
    {
        if (!string.IsNullOrEmpty(LanID))
        {
            text = LanguageRead.TextById(LanID);
        }
    }
    public void SetLanID(string id)
    {
        LanID = id;
        SetTex();
    }

    public void SetStyleID(string id)
    {
        styleID = id;
        SetStyleID();
    }

    private void SetStyleID()
    {
        if (!string.IsNullOrEmpty(styleID))
        {
            // Loads the style row by ID and copies its fields onto the label. Gradient colors are
            // parsed only when isGradient is 1, and effect settings only when Effect is nonzero,
            // so a row with Effect 0 leaves the earlier effect in place.
            var fontStyle = R2CfgFontStyle.dataMap.Get(styleID);
            this.fontStyle = (FontStyle)fontStyle.basestyle;
            fontSize = fontStyle.FontSize;
            alignment = (NGUIText.Alignment)fontStyle.Alignment;
            applyGradient = fontStyle.isGradient == 1;
            if (applyGradient)
            {
                gradientTop = NGUIText.ParseColor(fontStyle.GradientTop);
                gradientBottom = NGUIText.ParseColor(fontStyle.Gradientbottom);
            }
            if (fontStyle.Effect !=0)
            {
                effectStyle = (UILabel.Effect)fontStyle.Effect;
                effectDistance = new Vector2(fontStyle.effectValue, fontStyle.effectValue);
                effectColor = NGUIText.ParseColor(fontStyle.effectColor);
            }
            color = NGUIText.ParseColor(fontStyle.Color);
        }
    }
}
