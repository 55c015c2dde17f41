using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// Shows the text of the companion bond that is held down in Relevancy.
/// </summary>
public class RelevancyPanel : MonoBehaviour
{
    public UILabel descLabel;

    public void Show(R2CfgMerCompanion cfg)
    {
        descLabel.text = LanguageRead.TextById(cfg.desc);
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
