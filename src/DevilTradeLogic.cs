/*
 * Handles the server's trade activation notice by storing the decoded message in DevilTradeData
 * and opening the trade dialog when that window is not already present.
 */
using OBRANOR;
using UnityEngine;
using LanveTo;

public class DevilTradeLogic : Singleton<DevilTradeLogic> {
    public DevilTradeLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(MessageOpcode.W2C_PAY_DEAMON_DEAL_ACTIVATED, this.OnRespDeamonDealActived);
    }

    public void Init()
    {}

    private void OnRespDeamonDealActived(LanveTo.ByteArray bytes)
    {
        W2C_PAY_DEAMON_DEAL_ACTIVATED msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_PAY_DEAMON_DEAL_ACTIVATED>(bytes);

        DevilTradeData.Data.tradeData = msg;

        DevilTradeWindow win = Singleton<UIManager>.Instance.getWindow<DevilTradeWindow>();
        // An existing window gets no refresh call here; only the stored tradeData changes.
        if (win == null)
        {
            Singleton<UIManager>.Instance.openDialogWindow<DevilTradeWindow>();
        }
        
    }
}
