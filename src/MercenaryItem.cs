using System;
using UnityEngine;

/// <summary>
/// Companion cell of the roster, squad and expedition lists: the MercItemBase view plus a selected
/// mark, a locked mark and a material bar (unlock material when not owned, next star when owned).
/// </summary>
public class MercenaryItem : MercItemBase
{
    public GameObject SelectObj;
    public GameObject LockedObj;
    public UISlider progress;
    public UILabel progressLabel;

    /// <summary>Called with this cell when it is clicked; hides the base cell's callback.</summary>
    public new Action<MercenaryItem> Callback;

    void OnClick()
    {
        if (Callback != null)
        {
            Callback(this);
        }
    }

    public void Show(MercenaryInfo merc, bool showProgress)
    {
        Show(merc);
        if (progress == null)
        {
            return;
        }
        string text = merc.OwnMercanry == null ? merc.UnlockItemNumString : merc.UpStarItemNumString;
        progress.gameObject.SetActive(showProgress && text != string.Empty);
        progress.value = merc.OwnMercanry == null ? merc.UnlockItemNumValue : merc.UpStarItemNumValue;
        progressLabel.text = text;
    }

    public void SetSelectStatus(bool selected)
    {
        SelectObj.SetActive(selected);
    }

    public void SetLockStatus(bool locked)
    {
        LockedObj.SetActive(locked);
    }
}
