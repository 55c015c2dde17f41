/*
 * Tracks and buys the golden apple. Two reply handlers store the latest info and effect messages
 * in EXPAppleData and fire UpdateEXPAppleInfo, and two static methods send the info and purchase
 * requests. ReqPayApple branches on the stored ableToBuy value to show a tip, check diamonds or
 * send the purchase, so the info reply must be stored before it is called.
 */
using OBRANOR;
using UnityEngine;
using LanveTo;

public class EXPAppleLogic : Singleton<EXPAppleLogic>  
{
    public EXPAppleLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(MessageOpcode.W2C_PAY_RET_APPLE_INFO, this.OnRespPayRetAppleInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(MessageOpcode.W2C_PAY_APPLE_EFFECT_INFO, this.OnRespPayAppleEffectInfo);
    }

    public void Init() 
    {}

    private void OnRespPayAppleEffectInfo(ByteArray bytes)
    {
        W2C_PAY_APPLE_EFFECT_INFO recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_PAY_APPLE_EFFECT_INFO>(bytes);
        EXPAppleData.Data.appleEffect = recv;


        // Both handlers raise the same event, so listeners cannot tell which reply arrived and
        // read both stored messages.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateEXPAppleInfo);
    }

    private void OnRespPayRetAppleInfo(ByteArray bytes)
    {
        W2C_PAY_RET_APPLE_INFO recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_PAY_RET_APPLE_INFO>(bytes);
        EXPAppleData.Data.appleInfo = recv;

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateEXPAppleInfo);
    }

    /// <summary>
    /// 请求金苹果信息
    /// </summary>
    public static void ReqAppleInfo()
    {
        C2W_PAY_REQ_APPLE_INFO msg = new C2W_PAY_REQ_APPLE_INFO();

        Network.Instance.GetMsgSender().Send(msg);
    }

    /// <summary>
    /// 购买金苹果
    /// </summary>
    /// <param name="appleType">金苹果类型：1:点金符 2:小额充值点金符</param>
    public static void ReqPayApple(byte appleType)
    {
        // When ableToBuy is 0 nothing is sent: a tip is shown for an active effect or a level gap,
        // and otherwise the call returns silently. A value other than 0, 1 or 2 also sends
        // nothing.
        if (EXPAppleData.Data.appleInfo.ableToBuy == 0)
        {
            if (EXPAppleData.IsAppleTakeEffect == true)     // 仍处于金苹果效果之中
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("goldapple1010"), R2Color.PROPOMPT_BAD);
            }
            else if (EXPAppleData.IsInLevelGap == true)     // 不处于免费时间段
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("goldapple1011"), R2Color.PROPOMPT_BAD);
            }

            return;
        }
        else if (EXPAppleData.Data.appleInfo.ableToBuy == 1)
        {
            // For type 1 the purchase is sent only if diamonds cover goldapple_price; for example,
            // a price of 100 with 80 diamonds shows the shortage tip and returns. Type 2 and any
            // other type are sent with no check.
            if (appleType == 1)
            {
                // The price is parsed from the config string on every call, and int.Parse throws
                // if the value is not an integer.
                int cost = int.Parse(OBRANOR.Config.R2cfgCommon.dataMap["goldapple_price"].value);
                if (Singleton<GameData>.Instance.playerData.iDiamond < cost)
                {
                    Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                    return;
                }
            }
            else if (appleType == 2)
            {
            }

            C2W_PAY_APPLE msg = new C2W_PAY_APPLE();
            msg.appleType = appleType;

            Network.Instance.GetMsgSender().Send(msg);
        }
        else if (EXPAppleData.Data.appleInfo.ableToBuy == 2)    // 需要消耗钻石购买金苹果
        {
            // With ableToBuy 2 only type 1 is bought, after the same diamond check. Type 2 shows
            // the same tips as ableToBuy 0 and sends nothing, and other types do nothing.
            if (appleType == 1)
            {
                int cost = int.Parse(OBRANOR.Config.R2cfgCommon.dataMap["goldapple_price"].value);
                if (Singleton<GameData>.Instance.playerData.iDiamond < cost)
                {
                    Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                    return;
                }

                // 购买金苹果
                C2W_PAY_APPLE msg = new C2W_PAY_APPLE();
                msg.appleType = appleType;

                Network.Instance.GetMsgSender().Send(msg);
            }
            else if (appleType == 2)
            {
                if (EXPAppleData.IsAppleTakeEffect == true)     // 仍处于金苹果效果之中
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("goldapple1010"), R2Color.PROPOMPT_BAD);
                }
                else if (EXPAppleData.IsInLevelGap == true)     // 不处于免费时间段
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("goldapple1011"), R2Color.PROPOMPT_BAD);
                }

                return;
            }
        }
    }


}
