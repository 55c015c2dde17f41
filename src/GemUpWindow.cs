/*
 * Shows the upgrade panel for the gem whose bag entry is keyed by GameData.itemGuid. showUI reads
 * the gem's config for its gold cost, source item and count, and maximum luck. It colours the
 * owned and needed amounts red when short and green when enough, and fills the luck bar. The first
 * showUI sets the bar directly; later calls animate any increase with an iTween whose callbacks
 * update the bar and label. m_bUping blocks the up button from the first tween step until the
 * tween completes.
 */
using UnityEngine;
using OBRANOR;

public class GemUpWindow : WindowBase
{
    public GameObject gemNeedGo;
    public GameObject goldNeedGo;

    /// <summary>
    /// Bag entry of the gem being upgraded, set by showUI; while it is null the up button does
    /// nothing.
    /// </summary>
    private ConsumeItemBagData m_consumeItemBagData;

    private int m_gemNeedId;
    /// <summary>
    /// Bar fraction last written by the tween, compared in showUI with the new fraction to decide
    /// whether an increase should be animated.
    /// </summary>
    private float m_oldValue;
    /// <summary>
    /// Cached maximum luck so OnValueShowUpdate can rebuild the "current/max" label from a
    /// fraction.
    /// </summary>
    private int m_maxLuck;

    /// <summary>
    /// False until showUI has run once, so the first display sets bar and label directly and only
    /// later displays animate.
    /// </summary>
    private bool m_bShowSign = false;
    /// <summary>
    /// Written by showUI: true only when the player's gold covers the gem's gold cost; when false
    /// the up button shows the not-enough-gold tip instead of sending.
    /// </summary>
    private bool m_bJinbiSign = true;

    /// <summary>
    /// Set by each tween update and cleared on tween completion, so repeated clicks cannot send a
    /// compose request mid-animation.
    /// </summary>
    private bool m_bUping = false;

    private void Awake()
    {
        m_bJinbiSign = true;
        m_bShowSign = false;
        // Clicking the cost icons opens item tips; these listeners live on the inspector-assigned
        // objects, not on buttonEventBase.
        UIEventListener.Get(gemNeedGo).onClick = GemNeedGoClick;
        UIEventListener.Get(goldNeedGo).onClick = GoldNeedGoClick;
    }

    void Start()
    {
        showUI();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        string goName = go.name;

        switch (goName)
        {
            case "UpBtn":
                if (m_bUping || m_consumeItemBagData == null)
                {
                    return;
                }

                if (!m_bJinbiSign)
                {
                    Singleton<MsgBoxMgr>.Instance.GoldNotEnouthTips();
                    return;
                }

                Singleton<PackLogic>.Instance.SendGemCompose(m_consumeItemBagData.iItemID);
                break;
            default:
                break;
        }
    }

    public void showUI()
    {
        m_consumeItemBagData = Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData[Singleton<GameData>.Instance.itemGuid];
        if (m_consumeItemBagData == null)
        {
            return;
        }

        var gemData = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgGem>.dataMap.Get(m_consumeItemBagData.iItemID);
        int goldMoney = gemData.gold;
        // A fromID of 0 means no source item is needed, so the name, icon and owned count keep
        // their empty or zero defaults.
        short itemID = (short)gemData.fromID;
        m_gemNeedId = gemData.fromID;
        string itemName = string.Empty;
        string itemIcon = string.Empty;
        int itemNum = 0;
        if (itemID > 0)
        {
            var itemData = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(itemID);
            itemName = LanguageRead.TextById(itemData.lanNameID);
            itemIcon = itemData.icon;

            itemNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(itemID);
        }
        int itemNeedNum = gemData.fromNum;
        int maxFaith = gemData.maxLuck;
        m_maxLuck = maxFaith;

        UILabel nameLabel = transform.FindChild("Center/NameBg/Name").GetComponent<UILabel>();
        nameLabel.text = m_consumeItemBagData.strName;

        UISprite iconBg = transform.FindChild("Center/IconBg/Icon").GetComponent<UISprite>();
        iconBg.spriteName = m_consumeItemBagData.strIcon;

        UILabel goldNum = transform.FindChild("Center/GoldNum").GetComponent<UILabel>();
        string goldStr = string.Empty;
        long goldNumghz = Singleton<GameData>.Instance.playerData.iGold;
        // Example: 500 gold against a cost of 1000 gives a red "500/1000" and clears m_bJinbiSign;
        // 1000 or more gives green and sets it.
        if (goldMoney > goldNumghz)
        {
            goldStr = "[dd0000]" + Utils.NumConvert(goldNumghz) + "[ffffff]/" + Utils.NumConvert(goldMoney);
            m_bJinbiSign = false;
        }
        else
        {
            goldStr = "[00dd1f]" + Utils.NumConvert(goldNumghz) + "[ffffff]/" + Utils.NumConvert(goldMoney);
            m_bJinbiSign = true;
        }
        goldNum.text = goldStr;

        // gem num
        UISprite gemNeedSp = transform.FindChild("Center/GemNeedIcon").GetComponent<UISprite>();
        UILabel gemNeedNum = transform.FindChild("Center/GemNeedNum").GetComponent<UILabel>();
        GameObject goldIcon = transform.FindChild("Center/GoldIcon").gameObject;
        GameObject goldNumGo = transform.FindChild("Center/GoldNum").gameObject;

        if (itemID == 0) // isn't necessary
        {
            gemNeedSp.gameObject.SetActive(false);
            gemNeedNum.gameObject.SetActive(false);
            // With no source item the gold icon and amount are moved to world x 0; otherwise they
            // take the mirrored x of the gem-need sprite.
            goldIcon.transform.position = new Vector3 (0, goldIcon.transform.position.y, goldIcon.transform.position.z);
            goldNumGo.transform.position = new Vector3(0, goldNumGo.transform.position.y, goldNumGo.transform.position.z);
        }
        else
        {
            gemNeedSp.gameObject.SetActive(true);
            gemNeedNum.gameObject.SetActive(true);
            goldIcon.transform.position = new Vector3(-gemNeedSp.transform.position.x, goldIcon.transform.position.y, goldIcon.transform.position.z);
            goldNumGo.transform.position = new Vector3(-gemNeedSp.transform.position.x, goldNumGo.transform.position.y, goldNumGo.transform.position.z);
            gemNeedSp.spriteName = itemIcon;

            string gemNeedStr = string.Empty;
            // Red when short, e.g. owning 2 of 3 gives "[dd0000]2[ffffff]/3"; owning 3 or more
            // turns the owned count green.
            if (itemNeedNum > itemNum)
            {
                gemNeedStr = "[dd0000]" + itemNum + "[ffffff]/" + itemNeedNum;
            }
            else
            {
                gemNeedStr = "[00dd1f]" + itemNum + "[ffffff]/" + itemNeedNum;
            }
            gemNeedNum.text = gemNeedStr;
        }
        
        UILabel luckNum = transform.FindChild("Center/LuckNum").GetComponent<UILabel>();
        string luckStr = Singleton<GameData>.Instance.playerData.iGemLuck + "/" + maxFaith;
        // Later calls leave the label to the tween's OnValueShowUpdate unless luck is 0, where no
        // tween would write it.
        if (!m_bShowSign || Singleton<GameData>.Instance.playerData.iGemLuck == 0)
        {
            luckNum.text = luckStr;
        }

        UIProgressBar luckProgressBar = transform.FindChild("Center/ProgressBar").GetComponent<UIProgressBar>();
        // Example: luck 30 of 100 gives 0.3; luck 150 of 100 gives 1.5, clamped to a full bar.
        float newValue = (float)Singleton<GameData>.Instance.playerData.iGemLuck / (float)maxFaith;
        if (newValue > 1f)
        {
            newValue = 1f;
        }
        if (!m_bShowSign)
        {
            luckProgressBar.value = newValue;
        }

        // Only a rise after the first display animates, running from the bar's current value over
        // 0.2 seconds; a drop or equal value jumps straight to the new fraction.
        if (newValue > m_oldValue && m_bShowSign)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", luckProgressBar.value, "to", newValue, "time", 0.2f, "easetype", iTween.EaseType.easeInSine, "onupdate", "OnValueShowUpdate", "oncompletetarget", gameObject, "oncomplete", "OnShowComplete"));
        }
        else
        {
            luckProgressBar.value = newValue;
        }
        m_bShowSign = true;

        // Resetting the stored fraction at zero luck lets any later gain count as a rise and
        // animate again.
        if (Singleton<GameData>.Instance.playerData.iGemLuck == 0)
        {
            m_oldValue = 0f;
        }
    }

    /// <summary>
    /// Tween step: rebuilds the label from the fraction, e.g. 0.25 with maxLuck 100 gives "25/100",
    /// and records the fraction for the next comparison.
    /// </summary>
    private void OnValueShowUpdate(float newValue)
    {
        UILabel luckNum = transform.FindChild("Center/LuckNum").GetComponent<UILabel>();
        string luckStr = (int)(newValue * m_maxLuck) + "/" + m_maxLuck;
        luckNum.text = luckStr;

        UIProgressBar luckProgressBar = transform.FindChild("Center/ProgressBar").GetComponent<UIProgressBar>();
        luckProgressBar.value = newValue;

        m_oldValue = newValue;
        m_bUping = true;
    }

    private void OnShowComplete()
    {
        m_bUping = false;
    }

    private void GemNeedGoClick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>((c) =>
        {
            // Uses the source item id stored by the latest showUI.
            c.ShowUI(ItemType.ItemType_goods, m_gemNeedId, Input.mousePosition);
        });
    }
    private void GoldNeedGoClick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>((c) =>
        {
            c.ShowUI(ItemType.ItemType_goods, 1, Input.mousePosition);
        });
    }
}
