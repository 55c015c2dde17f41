using System;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// One draw pool of SearchWindow: its name, art, draws per tap and price (free, luck points or an
/// item), a draw button and a preview button; a time-limited pool (type 4) counts down to its end.
/// </summary>
public class SearchItem : MonoBehaviour
{
    /// <summary>The pool of the last draw tapped; the result panel's redraw uses it.</summary>
    public static R2CfgLotteryType Curtype;

    public UILabel nameLabel;
    public UILabel tipsLabel;
    public UITexture bgTex;
    public UILabel countLabel;
    public UILabel FreeLabel;
    public UILabel priceLabel;
    public UISprite PriceTp;
    public UILabel timeLabel;
    public UIButton drawBtn;
    public UIButton previewBtn;

    /// <summary>Called when a time-limited pool has ended, so the window can drop it.</summary>
    public Action<SearchItem> LimitTimeCallBack;

    R2CfgLotteryType m_lottery;

    void Awake()
    {
        EventDelegate.Add(drawBtn.onClick, OnDrawClick);
        EventDelegate.Add(previewBtn.onClick, OnPreviewClick);
    }

    public void Show(R2CfgLotteryType lottery)
    {
        m_lottery = lottery;
        nameLabel.text = LanguageRead.TextById(lottery.Name);
        tipsLabel.text = LanguageRead.TextById(lottery.TipsLan);
        Singleton<AssetCacheMgr>.Instance.LoadTexture(lottery.bgPath + ".png", bgTex);
        countLabel.text = "x" + lottery.drawTimes;
        timeLabel.gameObject.SetActive(lottery.type == 4);
        FreeLabel.gameObject.SetActive(lottery.type == 1);
        priceLabel.transform.parent.gameObject.SetActive(lottery.type != 1);
        if (lottery.type == 5)
        {
            PriceTp.atlas = AtlasManager.Instance.common1;
            PriceTp.spriteName = "LuckyValue_01";
            priceLabel.text = lottery.lp.ToString();
        }
        else if (lottery.type != 1)
        {
            // resCost[0] is "itemId,count".
            string[] price = lottery.resCost[0].Split(',');
            int itemId = int.Parse(price[0]);
            priceLabel.text = price[1];
            PriceTp.atlas = AtlasManager.Instance.getItemAtlas(itemId);
            PriceTp.spriteName = DictionaryExtend.Get<int, R2CfgItem>(R2ConfigBase<int, R2CfgItem>.dataMap, itemId).icon;
        }
    }

    void Update()
    {
        if (m_lottery == null || m_lottery.type != 4)
        {
            return;
        }
        TimeSpan left = SearchData.ParseTime(m_lottery.eTime) - Singleton<TimeManager>.Instance.GetServerTime();
        if (left > TimeSpan.Zero)
        {
            timeLabel.text = Singleton<TimeManager>.Instance.FormatTimeSpan(left);
        }
        else if (LimitTimeCallBack != null)
        {
            LimitTimeCallBack(this);
        }
    }

    void OnDrawClick()
    {
        Curtype = m_lottery;
        Singleton<SearchLogic>.Instance.ReqDraw(m_lottery.typeId);
    }

    void OnPreviewClick()
    {
        Singleton<UIManager>.Instance.getWindow<SearchWindow>().ShowPreviewPanel(m_lottery);
    }
}
