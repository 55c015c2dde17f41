/*
 * Window that presents a newly gained mercenary. ShowMerc reads the mercenary's config and plays
 * one of two sounds by original star count. It then animates the stars in, sets the name and loads
 * the Spine skeleton into Actor asynchronously. Start shows or hides shareFB and seeds its toggle
 * from fbSign[2]. Pressing Confirm writes the toggle back, shares when it is set, closes the
 * window and raises OnMercGainClose. Destroying the window invokes onwindowClose and sets
 * newMercnaryID to 0.
 */
#region Using Directives

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion

public class MercGainWindow : WindowBase
{
    public SkeletonAnimation Actor;
    public UILabel Name;

    public GameObject starPrefab;
    public Transform starParent;
    public GameObject shareFB;
    int m_iMercId;

   void Start()
    {
        // shareFB is visible only when loginType is "4", but the toggle is seeded from fbSign[2]
        // in both cases.
        if (Singleton<GameData>.Instance.loginData.loginType == "4")
        {
            shareFB.SetActive(true);
        }
        else
        {
            shareFB.SetActive(false);
        }
        UIToggle shareSelect = shareFB.transform.FindChild("Select").GetComponent<UIToggle>();
         shareSelect.value = Singleton<GameData>.Instance.fbSign[2];
    }
    public UIEventListener.VoidDelegate onwindowClose;
    /// <summary>
    /// This runs however the window is destroyed, so listeners are told and newMercnaryID is reset
    /// each time.
    /// </summary>
    public void OnDestroy()
    {
        if (onwindowClose != null)
        {
            onwindowClose(gameObject);
        }
        Singleton<GameData>.Instance.mercenaryData.newMercnaryID = 0;
    }

    public void ShowMerc(int mercId)
    {
        var merc = DictionaryExtend.Get(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgMercenary>.dataMap, mercId);
        // An id with no config entry returns here, leaving the window with no sound, stars, name
        // or model.
        if (merc == null)
            return;
        if (merc.oriStar <= 3)
        {
            AudioManager.Instance.PlayAudio(16);
        }
        else
        {
            AudioManager.Instance.PlayAudio(17);
        }
        StartCoroutine(ShowStars(merc.oriStar));
        Name.text = LanguageRead.TextById(merc.lanNameID);

        var model = DictionaryExtend.Get(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgModel>.dataMap, merc.modelID).model;

        Singleton<AssetCacheMgr>.Instance.LoadResource("Spine/" + model + "/" + model + "_SkeletonData.asset", (SkeletonDataAsset asset) =>
        {
            Actor.name = model;
            Actor.skeletonDataAsset = asset;
            Actor.Reset();
            Actor.loop = true;
            Actor.AnimationName = "idle";
            // Puts the skeleton one sorting step above this window's panel so it draws over the
            // panel.
            Actor.GetComponent<Renderer>().sortingOrder = GetComponent<UIPanel>().sortingOrder + 1;
        });
        // Kept for the share call made on Confirm.
        m_iMercId = mercId;

    }

    IEnumerator ShowStars(int starNum)
    {
        yield return new WaitForSeconds(0.5f);

        // startX centres a row of stars spaced 100 units apart. For 3 stars it is -100, which
        // places them at x -100, 0 and 100. A count outside 1 to 5 starts at 0.
        int startX = 0;
        switch (starNum)
        {
            case 1:
                startX = 0;
                break;
            case 2:
                startX = -50;
                break;
            case 3:
                startX = -100;
                break;
            case 4:
                startX = -150;
                break;
            case 5:
                startX = -200;
                break;
        }
        for (int i = 0; i < starNum; ++i)
        {
            GameObject go_star = Instantiate(starPrefab) as GameObject;
            go_star.SetActive(true);
            go_star.transform.SetParent(starParent);
            go_star.transform.localPosition = new Vector3(startX + i * 100, 450f, 0);
            go_star.transform.localScale = Vector3.one;
            // After an initial 0.5 s delay, each star appears 0.1 s after the one before.
            yield return new WaitForSeconds(0.1f);
        }
    }

   
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        if (go.name == "Confirm")
        {
            if (Singleton<GameData>.Instance.loginData.loginType == "4")
            {
                UIToggle shareSelect = shareFB.transform.FindChild("Select").GetComponent<UIToggle>();

                // The toggle is stored back before sharing, so the next window starts with the
                // same choice.
                Singleton<GameData>.Instance.fbSign[2] = shareSelect.value;

                if (Singleton<GameData>.Instance.fbSign[2])
                {
                    FacebookObject.Instance.ShareLinks(string.Format(LanguageRead.TextById("FaceBookShare3002"), Name.text), FacebookObject.fbType.type4, m_iMercId);
                }
            }
            Singleton<UIManager>.Instance.removeWindow(this);
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.OnMercGainClose);
        }
    }
}
