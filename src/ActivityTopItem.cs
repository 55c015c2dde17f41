/*
 * Shows one activity as a top-list banner, with a background sprite from the ActivityBG atlas and
 * an optional localized label. ShowUI stores the data, draws the banner and attaches the click
 * handler to the label's object. UpdateData swaps the stored data without redrawing. OnBgClick
 * either forwards the activity id to callback or shows a tip, depending on the stored data.
 */
using UnityEngine;
using System;
using Assets.Scripts.R2Core;

public class ActivityTopItem : MonoBehaviour
{
    public UISprite bg;
    public CustomLabel lanTex;
    public Action<byte> callback;

    public ActivityData m_ActivityData;

    void Awake()
    {
    }

    public void ShowUI(ActivityData data)
    {
        m_ActivityData = data;
        U3DUtils.ChangeSpriteAtls(bg.transform, AtlasManager.Instance.ActivityBG, data.strPicture);
        // An empty or null strLanPicture leaves the label's previous text in place.
        if (!string.IsNullOrEmpty(data.strLanPicture))
        {
            lanTex.text = LanguageRead.TextById(data.strLanPicture);
        }

        // The click is taken from the label's object, not from bg, and is reassigned on every
        // ShowUI.
        UIEventListener.Get(lanTex.gameObject).onClick = OnBgClick;
    }

    public void UpdateData(ActivityData data)
    {
        m_ActivityData = data;

    }

    public void ChangeTexture(Texture texture)
    {
        bg.mainTexture = texture;
    }

    public void ChangeLanTexture(Material texture)
    {
        lanTex.material = texture;
    }


    void OnBgClick(GameObject go)
    {
        if (m_ActivityData == null)
        {
            return;
        }

        // A type id of 0 makes the entry unclickable. Otherwise the activity id is passed to the
        // assigned callback.
        if (m_ActivityData.iTypeId != 0)
        {
            // When iAward is 2, a yellow tip built from sDetailContent is shown instead of calling
            // the callback.
            if (m_ActivityData.iAward != 2)
            {
                if (callback != null)
                {
                    callback(m_ActivityData.iActivityId);
                }
            }
            else
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById(m_ActivityData.sDetailContent), R2Color.Yellow);
                return;
            }      
        }
    }
}
