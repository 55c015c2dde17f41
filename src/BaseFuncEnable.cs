/*
 * Greys out and disables a button while the function set by funcID is locked, and restores it when
 * the function unlocks. Awake collects all child sprites and labels, including inactive ones, and
 * records each label's original colour. It then looks up the function's config and, only if the
 * config is found, subscribes to UpdateFuncEnable and applies the current state at once. Clicking
 * while locked shows the config's disable tip. OnDestroy unsubscribes.
 */
using UnityEngine;
using OBRANOR.Config;

public class BaseFuncEnable : MonoBehaviour
{
    //Sprite
    public UISprite[] SpriteList = null;
    //Label
    private CustomLabel[] LabelList = null;
    private Color[] LabelColors = null;
    //button
    public UIWidgetContainer button;
    public int funcID;
    private bool FuncLocked;
    private R2CfgFuncEnable r2CfgFuncEnable;

    public void Awake()
    {
        // SpriteList is public, but this line overwrites it, so any value set in the inspector is
        // replaced.
        SpriteList = GetComponentsInChildren<UISprite>(true);
        LabelList = GetComponentsInChildren<CustomLabel>(true);
        // The colours are stored at the same index as their labels so the restore step can match
        // them one to one.
        LabelColors = new Color[LabelList.Length];
        for (int i = 0; i < LabelList.Length; i++)
        {
            LabelColors[i] = LabelList[i].color;
        }
        r2CfgFuncEnable = R2CfgFuncEnable.dataMap.Get(funcID);
        if (r2CfgFuncEnable != null)
        {
            Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateFuncEnable, UpdateUIHandel);
            UpdateUIHandel();
        }
    }

    void UpdateUIHandel(params object[] par)
    {
        // Without a button nothing changes and FuncLocked stays false, so OnClick never shows a
        // tip.
        if (button != null)
        {
            // Unlocking clears FuncLocked, re-enables the button and restores sprite and label
            // colours.
            if (!GameLogic.CheckFuncEnable(funcID))
            {
                button.enabled = false;
                for (int i = 0; i < SpriteList.Length; i++)
                {
                    Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(SpriteList[i], true);
                }
                for (int i = 0; i < LabelList.Length; i++)
                {
                    LabelList[i].color = Color.gray;
                }
                FuncLocked = true;
            }
            else
            {
                // Sprites and colours are only restored when leaving the locked state, so the
                // first update of an already unlocked function leaves the labels untouched.
                if (FuncLocked)
                {
                    button.enabled = true;
                    for (int i = 0; i < SpriteList.Length; i++)
                    {
                        Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(SpriteList[i], false);
                    }
                    for (int i = 0; i < LabelList.Length; i++)
                    {
                        LabelList[i].color = LabelColors[i];
                    }
                }
                FuncLocked = false;
            }
        }
    }

    void OnClick()
    {
        // FuncLocked can only become true through UpdateUIHandel, which only runs after the config
        // was found, so r2CfgFuncEnable is set whenever this branch runs.
        if (button != null && FuncLocked == true)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById(r2CfgFuncEnable.disableTip), R2Color.Yellow);
        }
    }

    void OnDestroy()
    {
        // This also runs when Awake never registered the handler, because no config was found.
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateFuncEnable, UpdateUIHandel);
    }
}
