/*
 * Client-side handling of the suit-shard grab mode: the constructor wires six server replies to
 * handlers, and the public Req methods build and send the matching requests. Grab and revenge
 * requests share a rule: with no grab attempts left, the player is either refused at the purchase
 * cap or asked to confirm before the request goes out. Shared state lives in GameData's suitData:
 * target lists and the current target are written here and read back when results arrive. Each
 * result opens a win or lose dialog whose retry button calls the same request method again, so
 * every retry passes the attempt check again.
 */
using UnityEngine;
using LanveTo;
using System.Collections.Generic;
using OBRANOR.Config;

public class SuitGrabLogic : Singleton<SuitGrabLogic>
{
    /// <summary>
    /// Registration happens in the constructor, so the handlers are live as soon as this instance
    /// exists; Init has no body.
    /// </summary>
    public SuitGrabLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)eMsgOperateCode.pk_SUITSHARD_RET_ROB_INFO, RecGradBaseInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)eMsgOperateCode.pk_SUITSHARD_RET_ROB_TARGET_INFO, RecGradTargetInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)eMsgOperateCode.pk_SUITSHARD_ROB_RESULT, RecRobResult);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)eMsgOperateCode.pk_SUITSHARD_RET_ROB_REC, RecRobbedResult);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)eMsgOperateCode.pk_SUITSHARD_RET_PLAYER_SHARD_INFO, RecShardInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)eMsgOperateCode.pk_SUITSHARD_ROB_TARGET_RESULT, RecRevengeResult);
    }
    public void Init()
    {
    }
    //复仇返回
    void RecRevengeResult(ByteArray bytes)
    {
        // Revenge results carry the opponent's career and sex in the message, so the icon is built
        // from them rather than from a cached target, unlike RecRobResult.
        W2C_SUITSHARD_ROB_TARGET_RESULT msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SUITSHARD_ROB_TARGET_RESULT>(bytes);
        string iconname = PlayerData.GetPlayerIconByCareer((int)msg.career, (int)msg.sex);
        // rs of zero or below is treated as a loss; any positive value is a win.
        if (msg.rs <= 0)
        {
            Singleton<UIManager>.Instance.openDialogWindow<EliteFail>(c =>
            {
                c.Show(iconname, delegate ()
                {
                    // Retry goes back through ReqRobShardInfo, which checks remaining attempts
                    // again and may ask the player to confirm.
                    ReqRobShardInfo(msg.pid, msg.itemId);
                }, BattleTypeEnum.SuitGrab);

                c.CloseAction = delegate () {
                    // Closing the dialog reopens SuitComposeWindow on its rt tab, while the plain
                    // grab result reopens it without choosing a tab.
                    Singleton<UIManager>.Instance.openWindow<SuitComposeWindow>((w) => { w.SetTab(w.rt); });
                };

            });
        }
        else
        {
            // The list stays empty when no shard was won, so a win can show only msg.reward.
            List<SuccessItem> itemlits = new List<SuccessItem>();
            if (msg.shardNum > 0)
            {
                itemlits.Add(new SuccessItem { ItemID = msg.itemId, Count = msg.shardNum });
            }

            Singleton<UIManager>.Instance.openDialogWindow<EliteSuccess>(c =>
            {
                c.ShowSuit(iconname, itemlits, delegate ()
                {
                    ReqRobShardInfo(msg.pid, msg.itemId);
                }, msg.reward);
            
                c.CloseAction = delegate ()
                {
                    Singleton<UIManager>.Instance.openWindow<SuitComposeWindow>((w) => { w.SetTab(w.rt); });
                };
            });
        }
    }
    //回复玩家抢夺符令信息
    void RecShardInfo(ByteArray bytes)
    {
        W2C_SUITSHARD_RET_PLAYER_SHARD_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SUITSHARD_RET_PLAYER_SHARD_INFO>(bytes);

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.OnGetPlayerShardInfo, msg);
    }
    //抢夺记录返回
    void RecRobbedResult(ByteArray bytes)
    {
        // Record data is broadcast first; the badge decision below comes after it.
        W2C_SUITSHARD_RET_ROB_REC msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SUITSHARD_RET_ROB_REC>(bytes);
        //抢夺记录
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.OnGetRobbedSuitRecordInfo, msg);
        
        bool show = false;
        // The stored value is the robTime the badge is compared against: for a stored 1000 and a
        // first record at 1200 the badge shows, at 1200 or below it does not.
        int playerTime = Singleton<SettingManager>.Instance.GetInt("INFO_SUITSHARD_ROB_REC_Time");
        // An empty record list leaves show false. Only the first record is compared, so the result
        // depends on which record the server lists first.
        if (msg.recList.Count > 0)
        {
            INFO_SUITSHARD_ROB_REC rec = msg.recList[0];
            int time = rec.robTime;
            if (time > playerTime)
                show = true;
            else
                show = false;
        }

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.Suit_Record, show);
    }
    //抢夺结果返回
    void RecRobResult(ByteArray bytes)
    {
        W2C_SUITSHARD_ROB_RESULT msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SUITSHARD_ROB_RESULT>(bytes);
        // The target is looked up by the id in the reply, and its career and sex supply the dialog
        // icon.
        INFO_SUITSHARD_ROBTARGET target = Singleton<GameData>.Instance.suitData.GetTarget(msg.targetId);
        string iconname = PlayerData.GetPlayerIconByCareer((int)target.career, (int)target.sex);
        if (msg.rs <= 0)
        {
            Singleton<UIManager>.Instance.openDialogWindow<EliteFail>(c =>
            {
                c.Show(iconname,
                delegate ()
                {
                    // Retry reuses the same item and target through ReqRob, so the attempt check
                    // and confirmation apply again.
                    ReqRob(msg.itemId, target.tid);
                },
                BattleTypeEnum.SuitGrab);

                c.CloseAction = delegate () {
                    Singleton<UIManager>.Instance.openWindow<SuitComposeWindow>();
                };
            });
        }
        else
        {
            List<SuccessItem> itemlits = new List<SuccessItem>();
            if (msg.shardNum > 0)
            {
                itemlits.Add(new SuccessItem { ItemID = msg.itemId, Count = msg.shardNum });
            }

            Singleton<UIManager>.Instance.openDialogWindow<EliteSuccess>(c =>
            {
                c.ShowSuit(iconname, itemlits, delegate ()
                {
                    ReqRob(msg.itemId, target.tid);
                },msg.reward);
                c.CloseAction = delegate () {
                    Singleton<UIManager>.Instance.openWindow<SuitComposeWindow>();
                };
            });
        }
    }
    //目标信息返回
    void RecGradTargetInfo(ByteArray bytes)
    {
        W2C_SUITSHARD_RET_ROB_TARGET_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SUITSHARD_RET_ROB_TARGET_INFO>(bytes);
        // Pairs with ShowConnectWindow in ReqGrabTargetInfo, which is shown only for refresh 0;
        // hiding runs on every reply either way.
        Singleton<UIManager>.Instance.HideConnectWindow();
        // The list is stored before the event fires, so listeners that read suitData see the new
        // targets.
        Singleton<GameData>.Instance.suitData.CurTargetList = msg.targets;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSuitRobtarget,msg);
    }
    //基础信息返回
    void RecGradBaseInfo(ByteArray bytes)
    {
        W2C_SUITSHARD_ROB_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SUITSHARD_ROB_INFO>(bytes);
        Singleton<GameData>.Instance.suitData.SetBaseInfo(msg);
    }
    //请求抢夺基本信息
    public void ReqSuitGrabBaseInfo()
    {
        C2W_SUITSHARD_REQ_ROB_INFO req = new C2W_SUITSHARD_REQ_ROB_INFO();
        Network.Instance.GetMsgSender().Send(req);
    }
    //请求抢夺对象信息
    public void ReqGrabTargetInfo(byte refresh, int id)
    {
        if (refresh == 0)
        {
            Singleton<UIManager>.Instance.ShowConnectWindow();
        }
        C2W_SUITSHARD_REQ_ROB_TARGET_INFO req = new C2W_SUITSHARD_REQ_ROB_TARGET_INFO()
        {
            refresh = refresh,
            shardId = (short)id
        };
        Network.Instance.GetMsgSender().Send(req);
    }
    //购买抢夺次数
    public void ReqBuyGrabTimes()
    {
        C2W_SUITSHARD_ADD_ROB_TIMES req = new C2W_SUITSHARD_ADD_ROB_TIMES();
        // The cap comes from the common config entry "suitpvpnub"; int.Parse throws if that value
        // is not an integer.
        int limit = int.Parse(DictionaryExtend.Get(R2ConfigBase<string, R2cfgCommon>.dataMap, "suitpvpnub").value);
        // Once buyTimes reaches the cap, the player gets the err3006 tip and nothing is sent.
        if (Singleton<GameData>.Instance.suitData.buyTimes >= limit)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("err3006"), R2Color.cRed);
            return;
        }
        Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("suitpvp1007"), LanguageRead.TextById("suitpvp1008"), ok =>
        {
            if (ok)
            {
                Network.Instance.GetMsgSender().Send(req);
            }
        }, 2, "x" + 50 * Mathf.Ceil(((Singleton<GameData>.Instance.suitData.buyTimes + 1)) / 2f));
    }
    //请求抢夺
    public void ReqRob(int freg, int targetid)
    {
        C2W_SUITSHARD_ROB_SHARD req = new C2W_SUITSHARD_ROB_SHARD()
        {
            shardId = (short)freg,
            targetId = targetid
        };
        // With attempts left the request goes straight out; otherwise the purchase cap and
        // confirmation below apply.
        if (Singleton<GameData>.Instance.suitData.robTimes <= 0)
        {
            int limit = int.Parse(DictionaryExtend.Get(R2ConfigBase<string, R2cfgCommon>.dataMap, "suitpvpnub").value);
            if (Singleton<GameData>.Instance.suitData.buyTimes >= limit)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("err3006"), R2Color.cRed);
                return;
            }
            Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("suitpvp1007"), LanguageRead.TextById("suitpvp1008"), ok =>
            {
                if (ok)
                {
                    // After confirmation the grab request itself is sent; no
                    // C2W_SUITSHARD_ADD_ROB_TIMES message goes out from this method.
                    Network.Instance.GetMsgSender().Send(req);
                    // CurRobTarget is recorded only when a request was actually sent, through the
                    // same GetTarget lookup that RecRobResult uses.
                    Singleton<GameData>.Instance.suitData.CurRobTarget = Singleton<GameData>.Instance.suitData.GetTarget(targetid);
                }
            }, 2, "x" + 50 * Mathf.Ceil(((Singleton<GameData>.Instance.suitData.buyTimes + 1)) / 2f));
        }
        else
        {
            Network.Instance.GetMsgSender().Send(req);
            Singleton<GameData>.Instance.suitData.CurRobTarget = Singleton<GameData>.Instance.suitData.GetTarget(targetid);
        }
    }
    //更换防守编队
    public void ReqChangeMercQueID(int id)
    {
        // The queue index is narrowed to byte, so ids above 255 wrap.
        C2W_SUITSHARD_SET_DEFENSE_MER_QUE req = new C2W_SUITSHARD_SET_DEFENSE_MER_QUE()
        {
            queIdx = (byte)id
        };
        Network.Instance.GetMsgSender().Send(req);
    }
    //请求查看玩家符令信息
    public void PlayerShardInfo(int pid)
    {
        C2W_SUITSHARD_REQ_PLAYER_SHARD_INFO req = new C2W_SUITSHARD_REQ_PLAYER_SHARD_INFO()
        {
            pid = pid
        };
        Network.Instance.GetMsgSender().Send(req);
    }
    //请求查看玩家被抢夺记录
    public void PlayerRobbedRecordInfo()
    {
        C2W_SUITSHARD_REQ_ROB_REC req = new C2W_SUITSHARD_REQ_ROB_REC();
        Network.Instance.GetMsgSender().Send(req);
    }
    //请求复仇
    public void ReqRobShardInfo(int pid, int fid)
    {
        // Same attempt and cap logic as ReqRob, but no CurRobTarget is stored, because the revenge
        // reply names its own opponent.
        C2W_SUITSHARD_ROB_TARGET_PLAYER req = new C2W_SUITSHARD_ROB_TARGET_PLAYER()
        {
            targetId = pid,
            shardId = (short)fid
        };
        if (Singleton<GameData>.Instance.suitData.robTimes <= 0)
        {
            int limit = int.Parse(DictionaryExtend.Get(R2ConfigBase<string, R2cfgCommon>.dataMap, "suitpvpnub").value);
            if (Singleton<GameData>.Instance.suitData.buyTimes >= limit)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("err3006"), R2Color.cRed);
                return;
            }
            Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("suitpvp1007"), LanguageRead.TextById("suitpvp1008"), ok =>
            {
                if (ok)
                {
                    Network.Instance.GetMsgSender().Send(req);
                    // The friend-equipment and ranking windows are closed only after a request is
                    // sent; a refused or cancelled request leaves them open.
                    Singleton<UIManager>.Instance.removeWindow<FriendEquipWindow>();
                    Singleton<UIManager>.Instance.removeWindow<RankingListPanel>();
                }
            }, 2, "x" + 50 * Mathf.Ceil(((Singleton<GameData>.Instance.suitData.buyTimes + 1)) / 2f));
        }
        else
        {
            Network.Instance.GetMsgSender().Send(req);
            Singleton<UIManager>.Instance.removeWindow<FriendEquipWindow>();
            Singleton<UIManager>.Instance.removeWindow<RankingListPanel>();
        }
    }
}
