using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// Shows one guide step: its tip text, and the slider (pointing hand) over the button to tap. That
/// button is found by its path (ForceBtn) under the UI scale root; tapping it finishes the step.
/// </summary>
public class GuideWindow : WindowBase
{
    public UILabel tipsLabel;
    public GameObject sliderEffect;

    GameObject m_target;

    public void ShowStep(R2CfgGuideSteps step)
    {
        Unhook();
        gameObject.SetActive(true);
        if (tipsLabel != null)
            tipsLabel.text = LanguageRead.TextById(step.TipsText);
        GameObject root = Singleton<UIManager>.Instance.UIScaleRoot;
        Transform target = root == null || string.IsNullOrEmpty(step.ForceBtn) ? null : root.transform.Find(step.ForceBtn);
        m_target = target == null ? null : target.gameObject;
        if (m_target != null)
            UIEventListener.Get(m_target).onClick += OnTargetClick;
        if (sliderEffect != null)
        {
            sliderEffect.SetActive(m_target != null);
            if (m_target != null)
                sliderEffect.transform.position = m_target.transform.position;
        }
    }

    public bool GuideSliderEffectIsExist()
    {
        return sliderEffect != null && sliderEffect.activeInHierarchy;
    }

    void OnTargetClick(GameObject go)
    {
        Unhook();
        Singleton<GuideManager>.Instance.NextStep();
    }

    void Unhook()
    {
        if (m_target != null)
            UIEventListener.Get(m_target).onClick -= OnTargetClick;
        m_target = null;
    }

    public void EndGuideWindow()
    {
        Unhook();
        if (sliderEffect != null)
            sliderEffect.SetActive(false);
        Singleton<UIManager>.Instance.removeWindow(this);
    }
}
