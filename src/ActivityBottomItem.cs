/*
 * Shows one activity as a bottom-list entry and reports clicks on it. ShowUI stores the given
 * ActivityData and fills up to two item icon slots from its icon list, drawing a quality frame
 * only for item ids of 20000 and above. It then sets the instruction label from the language table
 * and shifts the label right when the second slot is visible. Awake wires the background click to
 * OnBgClick, which passes the stored activity id to callback. Clicks do nothing until ShowUI has
 * run.
 */
using UnityEngine;
using System;
using Assets.Scripts.R2Core;

public class ActivityBottomItem : MonoBehaviour
{
    public GameObject bg;
    //物品背景1
    public UISprite iconBg1;
    //物品背景2
    public UISprite iconBg2;
    //说明
    public UILabel instuction;
    //角标
    public UISprite jiaobiao;
    //点击回调方法
    public Action<byte> callback;

    /// <summary>
    /// The data from the last ShowUI call. It stays null until then, and OnBgClick ignores clicks
    /// while it is null.
    /// </summary>
    public ActivityData m_ActivityData;

    void Awake()
    {
        // Assigning onClick with "=" replaces any click handler already set on the background
        // listener.
        UIEventListener.Get(bg).onClick = OnBgClick;
    }

    public void ShowUI(ActivityData data)
    {
        m_ActivityData = data;
        // A null icon list takes the else branch and hides both slots.
        if (data.iconList != null)
        {
            // An empty list hides slot 1, and the Count < 2 check further down then hides slot 2
            // as well.
            if (data.iconList != null && data.iconList.Count < 1) {
                iconBg1.gameObject.SetActive (false);
            } else {
                iconBg1.gameObject.SetActive(true);
                UISprite icon1 = iconBg1.transform.FindChild("Icon").GetComponent<UISprite>();
                UISprite kuan1 = iconBg1.transform.FindChild("Kuang").GetComponent<UISprite>();
                int itemId = data.iconList[0];
                // 设置图标
                icon1.atlas = AtlasManager.Instance.getItemAtlas(itemId);
                // Only ids of 20000 and above get a frame. For example, 5000 and 15000 hide it
                // while 25000 shows it, so the first two branches have the same effect.
                if (itemId < 10000) {
                    kuan1.gameObject.SetActive(false);
                } else if (itemId < 20000) {
                    kuan1.gameObject.SetActive(false);
                } else {
                    kuan1.gameObject.SetActive(true);
                }
                var item1 = OBRANOR.Config.R2CfgItem.dataMap.Get(itemId);
                // For an unknown id, an error is logged and the icon keeps its previous sprite
                // name, although its atlas has already been changed above.
                if (item1 != null) {
                    icon1.spriteName = item1.icon;
                    // The item's quality is used as an index into itemQualityPicNames. The frame
                    // sprite is only set when the frame is visible.
                    if (kuan1.gameObject.activeSelf) kuan1.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[item1.quality];
                }
                else {
                    OBRANOR.Util.LoggerHelper.Error("物品不存在id=" + itemId);
                }
            }
            // The second slot needs at least two entries and always shows the item at index 1.
            if (data.iconList.Count < 2)
            {
                iconBg2.gameObject.SetActive(false);
            }
            else
            {
                iconBg2.gameObject.SetActive(true);
                UISprite icon2 = iconBg2.transform.FindChild("Icon").GetComponent<UISprite>();
                UISprite kuan2 = iconBg2.transform.FindChild("Kuang").GetComponent<UISprite>();

                int itemId = data.iconList[1];
                // 设置图标
                icon2.atlas = AtlasManager.Instance.getItemAtlas(itemId);
                if (itemId < 20000)
                {
                    kuan2.gameObject.SetActive(false);
                }
                else
                {
                    kuan2.gameObject.SetActive(true);
                }

                if (OBRANOR.Config.R2CfgItem.dataMap.ContainsKey(itemId))
                {
                    var item2 = OBRANOR.Config.R2CfgItem.dataMap.Get(itemId);
                    icon2.spriteName = item2.icon;
                    if (kuan2.gameObject.activeSelf) kuan2.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[item2.quality];
                }
                else
                {
                    OBRANOR.Util.LoggerHelper.Error("物品不存在id=" + itemId);
                }
            }

        }
        else
        {
            iconBg1.gameObject.SetActive(false);
            iconBg2.gameObject.SetActive(false);
        }
        // An empty title id hides the instruction label entirely.
        if (data.strTitleLanID == string.Empty)
        {
            instuction.gameObject.SetActive(false);
        }
        else
        {
            instuction.gameObject.SetActive(true);
            // For type id 6, the fixed text key "coo_1_59" is shown instead of the activity's own
            // title id.
            if (data.iTypeId == 6)
            {
                instuction.text = LanguageRead.TextById("coo_1_59");
            }
            else
            {
                instuction.text = LanguageRead.TextById(data.strTitleLanID);
            }
            // The label is offset by half the second slot's width. For example, a width of 80
            // places it at x = 40, and with one slot it stays at the origin.
            if (iconBg2.gameObject.activeSelf)
            {
                instuction.transform.localPosition = new Vector3(iconBg2.localSize.x / 2, 0, 0);
            }
            else
            {
                instuction.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
        // The corner badge is hidden on every ShowUI.
        jiaobiao.gameObject.SetActive(false);
    }

    void OnBgClick(GameObject go)
    {
        if (m_ActivityData == null)
        {
            return;
        }
        callback(m_ActivityData.iActivityId);
    }
}
