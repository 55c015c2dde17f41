/*
 * Runs in-app purchases and the recharge offer state. SendPayOrderRequest asks the server for an
 * order. The order reply masks any open recharge or time-sales window and hands the product and
 * order ids to rechageData.PayForSDK. A result message of 1 removes the masks, refreshes the
 * windows and reports the purchase. Discount and first-pay messages update rechageData and refresh
 * whichever related windows are currently open. Handlers are registered in Init rather than in the
 * constructor, so nothing here is received until Init has been called.
 */
using OBRANOR;
using OBRANOR.Util;
using LanveTo;
using UnityEngine;

public class RechargeLogic : Singleton<RechargeLogic> {

    public RechargeLogic()
    {
    }
    
    public void Init()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_PAY_ORDER, RecvPayOrderCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_PAY_RESULT, RecvPayResultCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_CHARGE_DISCOUNT_INFO, RecvChargeDiscountInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_FIRST_PAY_GIFT, RecvFirstRechargeInfo);

    }

    #region GooglePlay内购

   /// <summary>
   /// 发送支付订单请求
   /// </summary>
    public void SendPayOrderRequest(int productId)
    {
        C2W_PAY msg = new C2W_PAY();
        msg.productID = productId;
        Network.Instance.GetMsgSender().Send<C2W_PAY>(msg);
        Debug.Log("----------------------------------  SendPayOrderRequest  -------------------------------");
    }

    /// <summary>
    /// 收到服务端返回订单信息
    /// </summary>
    public void RecvPayOrderCallback(ByteArray bytes)
    {
        W2C_PAY_ORDER msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_PAY_ORDER>(bytes);
        Debug.Log("---RecvPayOrderCallback : " + msg.orderID + " with Product : " + msg.productID);
        // A null or empty orderID does nothing: no mask is set and PayForSDK is not called.
        if (!string.IsNullOrEmpty(msg.orderID))
        {
            // Each window is masked only if getWindow returns one, so windows that are not open
            // are skipped.
            RechargeWindow rechargeWindow = Singleton<UIManager>.Instance.getWindow<RechargeWindow>();
            if (rechargeWindow != null)
            {
                rechargeWindow.SetMarsk(true);
            }

            TimeSalesWindow timeSalesWindow = Singleton<UIManager>.Instance.getWindow<TimeSalesWindow>();
            if(timeSalesWindow != null)
            {
                timeSalesWindow.SetMarsk(true);
            }
            Singleton<GameData>.Instance.rechageData.PayForSDK(msg.productID, msg.orderID);
        } 
    }
    /// <summary>
    /// 收到支付结果
    /// </summary>
    public void RecvPayResultCallback(ByteArray bytes)
    {
        W2C_PAY_RESULT msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_PAY_RESULT>(bytes);
        Debug.Log("---RecvPayResultCallback : " + msg.orderID);
        // Only a result of 1 is handled as success; any other value just writes a log line with
        // the order id.
        if (msg.result == 1)         // 支付成功
        {
            RechargeWindow rechargeWindow = Singleton<UIManager>.Instance.getWindow<RechargeWindow>();
            if (rechargeWindow != null)
            {
                rechargeWindow.SetMarsk(false);
                rechargeWindow.UnenableDouble();
                rechargeWindow.UpdateItems();
            }

            TimeSalesWindow timeSalesWindow = Singleton<UIManager>.Instance.getWindow<TimeSalesWindow>();
            if (timeSalesWindow != null)
            {
                timeSalesWindow.SetMarsk(false);
            }

            TipsManager.Instance.ShowTips(LanguageRead.TextById("err1018"), R2Color.C15);
            // Wrapped so that an analytics exception is logged and the trade window is still
            // destroyed afterward.
            try
            {
                GoogleAnalyticsObject.Instance.PurchaseEvent(msg.diamond);
            }
            catch(System.Exception e)
            {
                Debug.LogError(e.Message + "\n" + e.StackTrace);
            }

            DevilTradeWindow devilTradeWindow = Singleton<UIManager>.Instance.getWindow<DevilTradeWindow>();
            if (devilTradeWindow != null)
            {
                devilTradeWindow.destoryWindow();
            }
        }
        else           // 支付失败 
        {
            Debug.Log("***************  支付失败 订单ID：" + msg.orderID + "******************");

        }
    }
    #endregion


    #region 折扣信息

    public void SendChargeInfo()
    {
        C2W_CHARGE_INFO msg = new C2W_CHARGE_INFO();
        Network.Instance.GetMsgSender().Send<C2W_CHARGE_INFO>(msg);
    }
    public void RecvChageInfo(ByteArray bytes)
    {
    }
    #endregion


    #region  充值优惠 + 首充礼包

    public void RecvChargeDiscountInfo(ByteArray bytes)
    {
        W2C_CHARGE_DISCOUNT_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_CHARGE_DISCOUNT_INFO>(bytes);
        Debug.Log("--- RecvChargeDiscountInfo --------- ");
        Singleton<GameData>.Instance.rechageData.SetDiscountInfo(msg);
        //发消息给活动界面改变相应按钮的状态
        bool isBuy = false;
        // A charged value of 1 makes ChangeBtnState receive false; any other value makes it
        // receive true.
        if (msg.charged == 1)
        {
            isBuy = true;
        }
        TimeSalesWindow timeSalesWindow = Singleton<UIManager>.Instance.getWindow<TimeSalesWindow>();
        if(timeSalesWindow != null)
        {
            timeSalesWindow.DiscountInfo();
            timeSalesWindow.ChangeBtnState(!isBuy);

            timeSalesWindow.ChangeBtnState(!isBuy);
        }

        
        // The main town refreshes its activity buttons after each discount update, since
        // rechageData was changed just above.
        MainTownWindow mainTownWindow = Singleton<UIManager>.Instance.getWindow<MainTownWindow>();
        if (mainTownWindow != null)
        {
            mainTownWindow.ShowCurActivitysBtn();
        }
        
    }

    public void RecvFirstRechargeInfo(ByteArray bytes)
    {
        W2C_FIRST_PAY_GIFT msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_FIRST_PAY_GIFT>(bytes);
        Debug.Log("--- RecvFirstRechargeInfo --------- ");

        // The first-pay state is stored before any open main town, first recharge or VIP window is
        // refreshed from it.
        Singleton<GameData>.Instance.rechageData.SetFirstCharged(msg);


        MainTownWindow mainTownWindow = Singleton<UIManager>.Instance.getWindow<MainTownWindow>();
        if (mainTownWindow != null)
        {
            mainTownWindow.ShowCurActivitysBtn();
        }

        FirstRechargeWindow firstRechargeWindow = Singleton<UIManager>.Instance.getWindow<FirstRechargeWindow>();
        if(firstRechargeWindow != null)
        {
            firstRechargeWindow.ChangeBtnState();
            firstRechargeWindow.ChangeBtnState();
        }

        VIPWindow vipWindow = Singleton<UIManager>.Instance.getWindow<VIPWindow>();
        if(vipWindow != null)
        {
            vipWindow.UpdateVipInfo();
        }
    }
    #endregion
}
