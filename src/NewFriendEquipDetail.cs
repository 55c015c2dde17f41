/*
 * Shows one equipment slot of the friend currently being viewed and opens a detail window for it.
 * The slot's body part, set in partType, is the key for each lookup into the friend data held by
 * GameData. ShowUI reads that data. If nothing is equipped it hides every part of the slot;
 * otherwise it fills the icon, quality border, level, strengthen level, up to four gem sockets and
 * the effect objects. The slot redraws whenever an UpdateFriendInfo event fires while the
 * component is enabled, and OnClick passes the same part to EquipDetailWindow.
 */
using System;
using System.Linq;
using UnityEngine;
using Assets.Scripts.R2Core;
using LanveTo;

public class NewFriendEquipDetail : MonoBehaviour
{
    /// <summary>
    /// Body part this slot displays. Its integer value goes to FindEquipData, FindEquipSoulData and
    /// the detail window, so two slots set to the same part show the same item.
    /// </summary>
    public ItemBodyPartType partType;
    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        // The slot is subscribed only while enabled, so a disabled slot does not redraw when
        // friend info changes.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateFriendInfo, UpdateInfoUIHandel);
    }
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateFriendInfo, UpdateInfoUIHandel);
    }
    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateFriendInfo, UpdateInfoUIHandel);
    }
    /// <summary>
    /// Ignores the event arguments and redraws from the current friend data.
    /// </summary>
    void UpdateInfoUIHandel(params object[] par)
    {
        ShowUI();
    }
    private void OnClick()
    {
        // An empty slot opens nothing. Otherwise the window receives only the friend equip type
        // and the part, and looks the item up itself.
        EquipBagData equipData = Singleton<GameData>.Instance.friendData.FindEquipData((int)partType);
        if (equipData == null)
        {
            return;
        }
        Singleton<UIManager>.Instance.openDialogWindow<EquipDetailWindow>((ui) =>
        {           
            ui.showEquipDetailByType(EquipDetailType.equipFriend, (int)partType);
        });
    }
    public void ShowUI()
    {
        EquipBagData equipData = Singleton<GameData>.Instance.friendData.FindEquipData((int)partType);

        // Every child is looked up by name on each call. Icon, Kuang, EquipLv, StrenthLv, Gems
        // with Gem1 to Gem4 and their Sprite children, Effect and Effect2 have to exist, or the
        // FindChild and GetComponent chain throws. SealFrame and SealFx may be absent, because
        // they are null-checked below.
        UISprite equipIcon = transform.FindChild("Icon").gameObject.GetComponent<UISprite>();
        UISprite equipBorder = transform.FindChild("Kuang").gameObject.GetComponent<UISprite>();
        UILabel equipLvLab = transform.FindChild("EquipLv").gameObject.GetComponent<UILabel>();
        UILabel strengthLvLab = transform.FindChild("StrenthLv").gameObject.GetComponent<UILabel>();

        GameObject spriteParent = transform.FindChild("Gems").gameObject;
        UISprite gemSprite1 = transform.FindChild("Gems/Gem1").gameObject.GetComponent<UISprite>();
        UISprite gemIcon1 = transform.FindChild("Gems/Gem1/Sprite").gameObject.GetComponent<UISprite>();
        UISprite gemSprite2 = transform.FindChild("Gems/Gem2").gameObject.GetComponent<UISprite>();
        UISprite gemIcon2 = transform.FindChild("Gems/Gem2/Sprite").gameObject.GetComponent<UISprite>();
        UISprite gemSprite3 = transform.FindChild("Gems/Gem3").gameObject.GetComponent<UISprite>();
        UISprite gemIcon3 = transform.FindChild("Gems/Gem3/Sprite").gameObject.GetComponent<UISprite>();
        UISprite gemSprite4 = transform.FindChild("Gems/Gem4").gameObject.GetComponent<UISprite>();
        UISprite gemIcon4 = transform.FindChild("Gems/Gem4/Sprite").gameObject.GetComponent<UISprite>();

        GameObject equipSoulEffect = transform.FindChild("Effect").gameObject;
        GameObject orangeEquipEffect = transform.FindChild("Effect2").gameObject;

        Transform SealFrame = transform.FindChild("SealFrame");
        Transform SealFx = transform.FindChild("SealFx");

        if (null != equipIcon)
        {

            // For an empty slot every display part, gem socket and effect is hidden, so nothing
            // from an earlier item stays visible.
            if (equipData == null)
            {
                equipIcon.spriteName = "equip_0";
                equipIcon.gameObject.SetActive(false);
                equipBorder.gameObject.SetActive(false);
                equipLvLab.gameObject.SetActive(false);
                strengthLvLab.gameObject.SetActive(false);

                spriteParent.SetActive(false);
                gemSprite1.gameObject.SetActive(false);
                gemIcon1.gameObject.SetActive(false);
                gemSprite2.gameObject.SetActive(false);
                gemIcon2.gameObject.SetActive(false);
                gemSprite3.gameObject.SetActive(false);
                gemIcon3.gameObject.SetActive(false);
                gemSprite4.gameObject.SetActive(false);
                gemIcon4.gameObject.SetActive(false);

                equipSoulEffect.SetActive(false);
                orangeEquipEffect.SetActive(false);
                if (SealFrame != null) SealFrame.gameObject.SetActive(false);
                if (SealFx != null) SealFx.gameObject.SetActive(false);

            }
            else
            {
                equipIcon.gameObject.SetActive(true);
                equipIcon.spriteName = equipData.strIcon;
                // Quality is one-based: an iQuality of 1 picks itemQualityPicNames[0], and 6 picks
                // entry 5.
                equipBorder.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[equipData.iQuality - 1];
                equipBorder.gameObject.SetActive(true);
                // The level text is the localized Basic_302 prefix followed by the number, for
                // example the prefix plus "35" for iLv 35. The strengthen level shows as "+3" for
                // iStrenLv 3.
                equipLvLab.text = LanguageRead.TextById("Basic_302") + equipData.iLv.ToString();
                equipLvLab.gameObject.SetActive(true);
                strengthLvLab.text = "+" + equipData.iStrenLv.ToString();
                strengthLvLab.gameObject.SetActive(true);

                spriteParent.SetActive(true);
                // Sockets up to gems.Count are shown and the rest are hidden; with three gems,
                // Gem1 to Gem3 show and Gem4 is hidden. In a shown socket a gem id of 0 displays
                // only the frame. Any other id shows the icon named in gemIconNames at the same
                // index.
                for (int i = 1; i <= 4; i++)
                {
                    UISprite gemBorder = transform.FindChild("Gems/Gem" + i).GetComponent<UISprite>();
                    if (null != gemBorder)
                    {
                        if (i <= equipData.gems.Count)
                        {
                            gemBorder.gameObject.SetActive(true);
                            UISprite gemIcon = transform.FindChild("Gems/Gem" + i + "/Sprite").gameObject.GetComponent<UISprite>();
                            if (equipData.gems[i - 1] != 0)
                            {
                                gemIcon.spriteName = equipData.gemIconNames[i - 1];
                                gemIcon.gameObject.SetActive(true);
                            }
                            else
                            {
                                gemIcon.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            gemBorder.gameObject.SetActive(false);
                        }
                    }
                }

                // Effect shows only when the friend has equip soul data for this part. Effect2
                // shows only for an iQuality of 6.
                equipSoulEffect.SetActive(Singleton<GameData>.Instance.friendData.FindEquipSoulData((int)partType) != null);
                orangeEquipEffect.SetActive(equipData.iQuality == 6);

                // The seal visuals follow the item's IsInSeal and IsUnSeal flags, and prefabs
                // without these children skip them.
                if (SealFrame != null) SealFrame.gameObject.SetActive(equipData.IsInSeal);
                if (SealFx != null) SealFx.gameObject.SetActive(equipData.IsUnSeal);
            }
        }
    }
}
