/*
 * Handles the client side of the hell mode: the constructor subscribes two server replies and an
 * activity-update event, and the Request methods send messages after local checks. An info reply
 * replaces the cached info in hellData, runs a one-shot callback left by RequestHellInfo and
 * raises HellInfoUpdate. A fight result patches the cached counters, opens a success or fail
 * dialog, raises HellFightResultUpdate and then asks for fresh info, so an info reply follows each
 * result. Before sending anything, fights, buys and shop purchases check the battle state,
 * diamonds or hell coins.
 */
using Assets.Scripts.Common;
using System;
using LanveTo;

public class HellLogic : Singleton<HellLogic>
{
    /// <summary>
    /// One-shot callback stored by RequestHellInfo and run, then cleared, by the next info reply. A
    /// second request before that reply overwrites it, and the null requests from
    /// ActivityUpdateHandler and HellFightResultHandle drop a pending one.
    /// </summary>
    private Action mCallback;

    public HellLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4144, new MessageDispatcher.GameMsgFunc(HellInfoHandle));
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4145, new MessageDispatcher.GameMsgFunc(HellFightResultHandle));
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateActivity, new EventManager.Event.EventDelegate(ActivityUpdateHandler));
    }

    void ActivityUpdateHandler(object[] par)
    {
        // No info request is sent while a battle is in the Fight state.
        if (BattleLogic.Instance.CurrentStatus == BattleStateStatus.Fight)
        {
            return;
        }

        RequestHellInfo(null);
    }

    void HellInfoHandle(LanveTo.ByteArray bytes)
    {
        LanveTo.W2C_HELL_INFO inof = Network.Instance.GetMsgReciever().RecvMsg<LanveTo.W2C_HELL_INFO>(bytes);
        Singleton<GameData>.Instance.hellData.curHellInfo = inof;

        if (mCallback != null)
        {
            mCallback();
            // Cleared after running, so one reply runs the callback at most once.
            mCallback = null;
        }

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.HellInfoUpdate);
    }

    private void HellFightResultHandle(LanveTo.ByteArray bytes)
    {
        var netResult = Network.Instance.GetMsgReciever().RecvMsg<LanveTo.W2C_HELL_FIGHT_RESULT>(bytes);
        Singleton<GameData>.Instance.hellData.curHellFightResult = netResult;

        // The counters are written into the cached info object, so curHellInfo must already be set
        // by an earlier info reply; lostCnt is narrowed to a byte.
        Singleton<GameData>.Instance.hellData.curHellInfo.leftCnt = netResult.leftCnt;
        Singleton<GameData>.Instance.hellData.curHellInfo.lostCnt = (byte)netResult.lostCnt;

        // A result of 1 takes the success path; any other value takes the fail path.
        if (netResult.result == 1)
        {
            Singleton<UIManager>.Instance.openDialogWindow<EliteSuccess>((cmpt) =>
            {
                // lastHellBossConfig is shown rather than curHellBossConfig, because
                // RequestHellFight saved the boss there just before sending the fight.
                cmpt.ShowHellSuccess(Singleton<GameData>.Instance.hellData.lastHellBossConfig);

                // Closing the success dialog reopens HellWindow.
                cmpt.CloseAction = () => { Singleton<UIManager>.Instance.openWindow<HellWindow>(); };
            });
        }
        else 
        {
            var monster = Singleton<GameData>.Instance.hellData.curHellBossConfig;
            // With no current boss config, no fail dialog opens.
            if (monster != null)
            {
                var model = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgModel>.dataMap.Get(monster.modelID);
                string bossIconName = model.avatar;
                Singleton<UIManager>.Instance.openDialogWindow<EliteFail>((cmpt) => 
                {
                    // The fail dialog's retry action calls RequestHellFight again, which repeats
                    // all of its checks.
                    cmpt.Show(bossIconName, () => { RequestHellFight(); },BattleTypeEnum.Hell);
                });
            }
        }

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.HellFightResultUpdate);
        // Fresh info is requested after every result; the null argument clears any pending
        // callback.
        RequestHellInfo(null);
    }

    /// <summary>
    /// Returns false when a check blocks the fight, after showing a tip or a purchase prompt.
    /// Returns true when the fight message was sent, and also when no info is cached yet, in which
    /// case nothing is sent.
    /// </summary>
    public bool RequestHellFight()
    {
        if (BattleLogic.Instance.CurrentStatus == BattleStateStatus.Fight)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Basic_1016"), R2Color.Red);
            return false;
        }

        var isMaxFloor = Singleton<GameData>.Instance.hellData.curHellInfo != null && Singleton<GameData>.Instance.hellData.isInHellMaxFloor;
        if (isMaxFloor)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("err1601"), R2Color.Red);
            return false;
        }

        // Without cached info, leftCnt cannot be checked; the method reports true but sends no
        // fight message.
        if (Singleton<GameData>.Instance.hellData.curHellInfo == null)
        {
            return true;
        }

        // With no attempts left, buying one is offered instead. E.g. at price 50, a player with 80
        // diamonds gets the confirm box and one with 30 gets the not-enough tip; either way no
        // fight starts.
        if (Singleton<GameData>.Instance.hellData.curHellInfo.leftCnt <= 0)
        {
            var nextPrice = Singleton<GameData>.Instance.hellData.buyChallengePrice;
            if(Singleton<GameData>.Instance.playerData.iDiamond >= nextPrice)
            {
                Singleton<MsgBoxMgr>.Instance.ShowIconBox((bool ok)=>
                {
                    if(ok)
                    {
                        Network.Instance.GetMsgSender().Send(new C2W_HELL_BUY());
                    }
                }, new ConfirmBoxMessage()
                {
                    Title = LanguageRead.TextById("hell1008"),
                    Content = LanguageRead.TextById("hell1009"),
                    iconName = "Diamond_s",
                    iconTips = "x" + nextPrice.ToString(),                    
                    bShowSelect = true,
                    selectboxPos = -70,
                    Type = ConfirmBoxType.OK_Cancel,                   
                }, ConfirmBoxID.BuyHellTimes);
            }
            else
            {
                Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
            }
            
            return false;
        }

        // Saved before sending, so the success dialog in HellFightResultHandle shows the boss this
        // fight was sent against.
        Singleton<GameData>.Instance.hellData.lastHellBossConfig = Singleton<GameData>.Instance.hellData.curHellBossConfig;

        Network.Instance.GetMsgSender().Send(new C2W_HELL_FIGHT());
        return true;
    }

    /// <summary>
    /// Same diamond check and confirm box as the no-attempts branch of RequestHellFight;
    /// C2W_HELL_BUY goes out only if the player confirms.
    /// </summary>
    public void RequestHellBuy()
    {
        var nextPrice = Singleton<GameData>.Instance.hellData.buyChallengePrice;
        if (Singleton<GameData>.Instance.playerData.iDiamond >= nextPrice)
        {
            Singleton<MsgBoxMgr>.Instance.ShowIconBox((bool ok) =>
            {
                if (ok)
                {
                    Network.Instance.GetMsgSender().Send(new C2W_HELL_BUY());
                }
            }, new ConfirmBoxMessage()
            {
                Title = LanguageRead.TextById("hell1008"),
                Content = LanguageRead.TextById("hell1009"),
                iconName = "Diamond_s",
                iconTips = "x" + nextPrice.ToString(),
                bShowSelect = true,
                selectboxPos = -70,
                Type = ConfirmBoxType.OK_Cancel,
            }, ConfirmBoxID.BuyHellTimes);
        }
        else
        {
            Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
        }
    }

    public void RequestHellInfo(Action callback)
    {
        mCallback = callback;
        Network.Instance.GetMsgSender().Send(new C2W_HELL_INFO());
    }

    public void RequestBuyHellShopItem(OBRANOR.Config.R2CfgHellShop shopConfig)
    {
        if(shopConfig == null)
        {
            return;
        }

        // Hell coins are checked locally: a shortfall shows a tip and sends nothing, otherwise the
        // purchase goes through ShopLogic under the hell shop type.
        if(Singleton<GameData>.Instance.playerData.iHellCoin < shopConfig.hellCoin)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("hell1013"), R2Color.Red);
            return;
        }

        Singleton<ShopLogic>.Instance.SendBuyItem(shopConfig.id, ShopType.HellShop);
    }

    public void Init()
    {

    }
}
