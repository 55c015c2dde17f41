/*
 * Drives the mercenary exploration feature from the client. One registered handler copies every
 * W2C_MER_EXPLORE_LIST reply into ExploreData.Data and fires UpdateExploreInfo. The static Req
 * methods send requests, and for paid actions they first show a diamond confirm box whose callback
 * checks the player's diamonds before sending. Prices are worked out on the client: a flat refresh
 * fee, a skip fee based on time left, and an expansion fee read from ExploreData.
 */
using OBRANOR;
using System;
using System.Collections.Generic;
using UnityEngine;
using LanveTo;

/// <summary>
/// 探险系统
/// </summary>
public class ExploreLogic : Singleton<ExploreLogic>
{
    /// <summary>
    /// Registering in the constructor means the list reply is handled only after the singleton has
    /// been created.
    /// </summary>
    public ExploreLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(Msg.W2C_MER_EXPLORE_LIST, OnRespMerExploreInfo);
    }
    public void Init()
    {

    }

    /// <summary>
    /// 获取探险数据
    /// </summary>
    private void OnRespMerExploreInfo(ByteArray bytes)
    {
        // The decoded reply goes whole into ExploreData.UpdateInfo, and only then are listeners
        // told to redraw.
        W2C_MER_EXPLORE_LIST msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MER_EXPLORE_LIST>(bytes);
        ExploreData.Data.UpdateInfo(msg);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateExploreInfo);
    }

    /// <summary>
    /// 请求探险数据
    /// </summary>
    /// <param name="refresh">刷新标识，0请求探险信息，1请求探险信息并刷新，2请求探险信息</param>
    public static void ReqMerExploreInfo(byte refresh = 0)
    {
        // Only refresh value 1 can cost diamonds; values 0 and 2 fall through to the plain
        // request.
        if (refresh == 1)
        {
            // Refreshing costs diamonds only while the free refresh time refreshTs is still in the
            // future; once that server time has passed, the refresh request is sent directly at no
            // charge.
            if (ExploreData.Data.exploreInfo.refreshTs > Singleton<TimeManager>.Instance.GetServerTime_UTC())
            {
                // The paid refresh price is fixed at 100 diamonds and is both shown in the box and
                // checked against iDiamond.
                int refreshPrice = 100;
                Singleton<MsgBoxMgr>.Instance.ShowIconBox((bool ok) =>
                {
                    if (ok)
                    {
                        // The diamond check runs when the player confirms, not when the box opens,
                        // so it uses the balance at that moment; on cancel nothing is sent.
                        if (Singleton<GameData>.Instance.playerData.iDiamond >= refreshPrice)
                        {
                            C2W_MER_EXPLORE_GET msg = new C2W_MER_EXPLORE_GET();
                            msg.refresh = refresh;
                            Network.Instance.GetMsgSender().Send(msg);
                        }
                        else
                        {
                            Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                        }
                    }
                }, new ConfirmBoxMessage()
                {
                    Title = LanguageRead.TextById("Basic_301"),
                    Content = LanguageRead.TextById("mercenaryexpedition1028"),
                    iconName = "Diamond_s",
                    iconTips = "x" + refreshPrice.ToString(),
                    bShowSelect = true,
                    selectboxPos = -70,
                    Type = ConfirmBoxType.OK_Cancel
                }, ConfirmBoxID.RefreshExplore);
                return;
            }
        }

        // Reached for refresh 0 or 2, and for 1 once the free refresh time has come.
        C2W_MER_EXPLORE_GET msg2 = new C2W_MER_EXPLORE_GET();
        msg2.refresh = refresh;
        Network.Instance.GetMsgSender().Send(msg2);
    }

    /// <summary>
    /// 执行探险任务
    /// </summary>
    public static bool ReqDoMercExplore(LanveTo.INFO_MER_EXPLORE_ING taskInfo,
        List<Int16> mercIds)
    {
        // Two checks come before sending: at least one mercenary must be chosen, and
        // ExploreData.GetQuestReward must return a non-empty reward for this team. A true result
        // only means the request went out.
        if (mercIds.Count == 0)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("mercenaryexpedition1016"), R2Color.Yellow);
            return false;
        }

        List<string> questReward = ExploreData.GetQuestReward(taskInfo, mercIds);
        if (questReward.Count == 0)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("mercenaryexpedition1029"), R2Color.Yellow);
            return false;
        }

        // The caller's mercIds list is assigned to the message directly.
        C2W_MER_EXPLORE_DO requestDat = new C2W_MER_EXPLORE_DO();
        requestDat.taskId = taskInfo.taskId;
        requestDat.merId = mercIds;

        Network.Instance.GetMsgSender().Send(requestDat);
        return true;
    }

    /// <summary>
    /// 完成探险任务(加速)
    /// </summary>
    public static void ReqCompleteMercExploer(LanveTo.INFO_MER_EXPLORE_ING taskInfo)
    {
        // A task whose deadline is still ahead can only be finished early for diamonds; a task
        // already past its deadline is completed by a direct free request.
        if (taskInfo.deadline > Singleton<TimeManager>.Instance.GetServerTime_UTC())
        {
            // deadline is cast to int before the server time is subtracted.
            int leftSec = (int)taskInfo.deadline - Singleton<TimeManager>.Instance.GetServerTime_UTC();
            // The skip fee is 10 diamonds per started 600-second block; for example, 1250 s left
            // gives ceil(2.08) = 3 blocks, which costs 30.
            int skipPrice = Mathf.CeilToInt(leftSec/600f) * 10;

            Singleton<MsgBoxMgr>.Instance.ShowIconBox((bool ok) => {
                if (ok)
                {
                    if (Singleton<GameData>.Instance.playerData.iDiamond >= skipPrice)
                    {
                        C2W_MER_EXPLORE_COMPLETE msg = new C2W_MER_EXPLORE_COMPLETE();
                        msg.taskId = taskInfo.taskId;
                        Network.Instance.GetMsgSender().Send(msg);
                    }
                    else
                    {
                        Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                    }
                }
            }, new ConfirmBoxMessage()
            {
                Title = LanguageRead.TextById("mercenaryexpedition1020"),
                Content = LanguageRead.TextById("mercenaryexpedition1021"),
                iconName = "Diamond_s",
                iconTips = "x" + skipPrice.ToString(),
                bShowSelect = true,
                selectboxPos = -70,
                Type = ConfirmBoxType.OK_Cancel
            }, ConfirmBoxID.SkipExplore);
            return;
        }

        C2W_MER_EXPLORE_COMPLETE requestDat = new C2W_MER_EXPLORE_COMPLETE();
        requestDat.taskId = taskInfo.taskId;
        Network.Instance.GetMsgSender().Send(requestDat);
    }

    /// <summary>
    /// 扩建探险队列
    /// </summary>
    public static void ReqExpandMerExplore()
    {
        // The price table is indexed by the current queue maximum minus 2, so a maximum of 2 reads
        // ExpandPrices[0] and a maximum of 3 reads ExpandPrices[1].
        int index = ExploreData.Data.exploreInfo.taskDoMax - 2;
        int expandPrice = ExploreData.Data.ExpandPrices[index];
        Singleton<MsgBoxMgr>.Instance.ShowIconBox((bool ok) =>
        {
            if (ok)
            {
                // As with the other paid actions, the diamond balance is checked only after OK;
                // the expand request carries no fields.
                if (Singleton<GameData>.Instance.playerData.iDiamond >= expandPrice)
                {
                    C2W_MER_EXPLORE_EXPAND msg = new C2W_MER_EXPLORE_EXPAND();
                    Network.Instance.GetMsgSender().Send(msg);
                }
                else
                {
                    Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                }
            }
        }, new ConfirmBoxMessage()
        {
            Title = LanguageRead.TextById("mercenaryexpedition1026"),
            Content = LanguageRead.TextById("mercenaryexpedition1025"),
            iconName = "Diamond_s",
            iconTips = "x" + expandPrice.ToString(),
            bShowSelect = true,
            selectboxPos = -70,
            Type = ConfirmBoxType.OK_Cancel
        }, ConfirmBoxID.SkipExplore);
    }
}
