/*
 * Shows the outcome of a lottery draw. ShowResult stores the server result and starts the fly
 * animation. Each onFlyEnd callback places the next reward at the landing object's position, and
 * the bottom buttons appear once every entry has landed. Merc rewards open a MercGainWindow;
 * further ones are queued while that window is open and shown one at a time as each window closes.
 * The redraw button checks the cost of the current lottery (SearchItem.Curtype) before requesting
 * another draw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using OBRANOR;
using OBRANOR.Config;
using LanveTo;
using UnityEngine;


public class SearchResultPanelMerc : MonoBehaviour
{
    public Transform resultParent;
    public GameObject itemPrefab;
    public SearchResultAnimation resultAni;
    public UIButton okButton;
    public UIButton reDrawButton;
    public GameObject bottomPart;

    /// <summary>
    /// m_result holds the draw being displayed, and curIndex is the next entry of m_result.info
    /// that OnFlyEnd will place.
    /// </summary>
    private W2C_LOTTERY_DRAW_RESULT m_result;
    private int curIndex;
    public UILabel FreeLabel;
    public UILabel priceLabel;
    public UILabel countLabel;
    public UISprite PriceTp;
    /// <summary>
    /// Merc ids waiting for the open MercGainWindow to close, consumed from the front.
    /// </summary>
    private List<Int16> newMercId = new List<short>();

    void Awake()
    {
        resultAni.onFlyEnd = OnFlyEnd;

        EventDelegate.Add(reDrawButton.onClick, ReDrawClick);
        EventDelegate.Add(okButton.onClick, OnClose);
    }

    void OnEnable()
    {
        // The event is registered while enabled, so the price buttons refresh only while the panel
        // is visible. OnDestroy unregisters it again.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.RunOutOfSearchFreeTimes, RunOutOfFree);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.RunOutOfSearchFreeTimes, RunOutOfFree);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.RunOutOfSearchFreeTimes, RunOutOfFree);
    }

    void RunOutOfFree(object[] par)
    {
        UpdateBtn();
    }

    void OnClose()
    {
        // Both the placed items and the effects are removed, so the next ShowResult starts from
        // empty parents.
        U3DUtils.RemoveAllChild(resultParent);
        U3DUtils.RemoveAllChild(resultAni.fxParent);

        gameObject.SetActive(false);
    }
    void ReDrawClick()
    {
        U3DUtils.RemoveAllChild(resultParent);
        U3DUtils.RemoveAllChild(resultAni.fxParent);

        gameObject.SetActive(false);
        R2CfgLotteryType Mlottery = DictionaryExtend.Get<int, R2CfgLotteryType>(R2ConfigBase<int, R2CfgLotteryType>.dataMap, SearchItem.Curtype.typeId);
        // A type 3 lottery costs an item, given in resCost[0] as "itemId,count". Any shortfall can
        // be paid at resDiamond per missing item; for example, with 10 needed, 7 owned and
        // resDiamond 50, the box shows "x150" and the draw needs 150 diamonds.
        if (Mlottery.type == 3)
        {
            string[] pricedetail = Mlottery.resCost[0].Split(',');
            int haveNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(Int16.Parse(pricedetail[0]));
            int needNum = int.Parse(pricedetail[1]);

            if (haveNum >= needNum)
            {
                Singleton<SearchLogic>.Instance.ReqDraw(SearchItem.Curtype.typeId);
            }
            else
            {

                Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("buchong1002"), LanguageRead.TextById("lotteryname1012"), ok =>
                {
                    if (ok)
                    {
                        // This recomputes the same shortfall price shown in the box before
                        // checking the player's diamonds.
                        int price = (needNum - haveNum) * Mlottery.resDiamond;
                        if (Singleton<GameData>.Instance.playerData.iDiamond >= price)
                        {
                            Singleton<SearchLogic>.Instance.ReqDraw(SearchItem.Curtype.typeId);
                        }
                        else
                        {
                            Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                        }
                    }
                }, "Diamond_s", "x" + (needNum - haveNum) * Mlottery.resDiamond);
            }
        }
        else
        {
            // Other lottery types send the request without a cost check here.
            Singleton<SearchLogic>.Instance.ReqDraw(SearchItem.Curtype.typeId);
        }
    }

    IEnumerator DelayDraw()
    {
        yield return new WaitForEndOfFrame();
    }

    public void ShowResult(W2C_LOTTERY_DRAW_RESULT result)
    {
        AudioManager.Instance.PlayAudio(15);
        // curIndex is reset and the bottom part hidden before the animation starts, because
        // OnFlyEnd indexes m_result.info by curIndex and reveals the bottom part after the last
        // entry.
        curIndex = 0;
        bottomPart.SetActive(false);
        m_result = result;

        gameObject.SetActive(true);

        resultAni.PlayResultAni();
        UpdateBtn();
    }

    void UpdateBtn()
    {
        countLabel.text = "x" + SearchItem.Curtype.drawTimes;

        // Type 1 shows only the free label. Type 5 shows the lp value with the lucky-value sprite.
        // Any other type shows the count from resCost[0] ("itemId,count") together with that
        // item's icon.
        if (SearchItem.Curtype.type == 1)
        {
            FreeLabel.gameObject.SetActive(true);
            priceLabel.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            FreeLabel.gameObject.SetActive(false);
            priceLabel.transform.parent.gameObject.SetActive(true);
            if (SearchItem.Curtype.type == 5)
            {
                PriceTp.atlas = AtlasManager.Instance.common1;
                PriceTp.spriteName = "LuckyValue_01";
                priceLabel.text = SearchItem.Curtype.lp.ToString();
            }
            else
            {
                string[] pricedetail = SearchItem.Curtype.resCost[0].Split(',');
                priceLabel.text = pricedetail[1];
                SetIcon(int.Parse(pricedetail[0]));
            }
        }
    }

    void SetIcon(int itemid)
    {
        // The price sprite takes the item's atlas and the icon name from its R2CfgItem config.
        R2CfgItem iteminfo = DictionaryExtend.Get<int, R2CfgItem>(R2ConfigBase<int, R2CfgItem>.dataMap, itemid);
        PriceTp.atlas = AtlasManager.Instance.getItemAtlas(itemid);
        PriceTp.spriteName = iteminfo.icon;
    }

    void OnFlyEnd(GameObject go)
    {
        // Each landed fly creates one result item under resultParent, at the fly object's local
        // position.
        GameObject obj = Instantiate(itemPrefab);
        obj.gameObject.SetActive(true);
        obj.transform.SetParent(resultParent);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = go.transform.localPosition;

        var item = obj.GetComponent<SearchResultItem>();
        var data = m_result.info[curIndex];

        item.ShowItem(data);
        // An lType 1 entry passes its id to the merc window flow; any other entry plays sound 18.
        if (data.lType == 1)
        {
            ShowNewMerc(data.id);
        }
        else
        {
            AudioManager.Instance.PlayAudio(18);
        }

        ++curIndex;

        // The OK and redraw buttons appear only after the last entry of m_result.info has been
        // placed.
        if (curIndex == m_result.info.Count)
        {
            bottomPart.SetActive(true);
        }
    }

    void ShowNewMerc(Int16 mercid)
    {
        var win = Singleton<UIManager>.Instance.getWindow<MercGainWindow>();

        // If a MercGainWindow is already open, the id is queued. Otherwise a window opens and its
        // close callback drains the queue.
        if (win != null)
        {
            newMercId.Add(mercid);
        }
        else
        {
            Singleton<UIManager>.Instance.openWindow<MercGainWindow>((c) =>
            {
                c.ShowMerc(mercid);
                c.onwindowClose = ShowNextNewMerc;

            });
        }
    }

    void ShowNextNewMerc(GameObject go)
    {
        // Each closing window opens the next queued merc, so the chain stops once newMercId is
        // empty.
        if (newMercId.Count > 0)
        {
            StartCoroutine(DelayShowNew());
        }
    }

    IEnumerator DelayShowNew()
    {
        // The next window opens two frames after the previous one closed.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        Singleton<UIManager>.Instance.openWindow<MercGainWindow>((c) =>
        {
            c.ShowMerc(newMercId[0]);
            c.onwindowClose = ShowNextNewMerc;


            // The id is removed only inside the open callback, after ShowMerc has read it from the
            // head of the queue.
            newMercId.RemoveAt(0);
        });
    }
}
