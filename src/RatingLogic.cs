/*
 * Sends the player's rating choice and records the rating state that the server returns. A state
 * message opens or refreshes the praise window only after SendDoRating has set sendSign, and the
 * flag stays set until Init clears it.
 */
using UnityEngine;
using OBRANOR;
using LanveTo;
public class RatingLogic : Singleton<RatingLogic>
{
    public byte m_rateGP;
    public int m_gpSign;

    public byte m_rateFB;
    public int m_fbSign;

    bool sendSign = false;

    public RatingLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_RATING_STATE, RecvRatingStateCallback);
    }

    ~RatingLogic()
    {
        sendSign = false;
    }

    public void Init()
    {
        sendSign = false;
    }

    public void SendDoRating(int type)
    {
        C2W_DO_RATING msg = new C2W_DO_RATING();
        /*@ratetype
            1 gp好评
            2 gp中评
            3 gp差评
            4 fb好评
            5 fb中评
            6 fb差评
        */
        msg.ratetype = (byte)type;
        Network.Instance.GetMsgSender().Send<C2W_DO_RATING>(msg);
        Debug.Log("zz send do rating");

        sendSign = true;

    }


    public void RecvRatingStateCallback(ByteArray bytes)
    {
        W2C_RATING_STATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_RATING_STATE>(bytes);
        Debug.Log("zz recv rating state data");

        m_rateGP = msg.rateGP;
        m_rateFB = msg.rateFB;
        byte rtSet = msg.rtSet;
        // These are bit masks that are not shifted down. For example, an rtSet of 3 gives an
        // m_gpSign of 1 and an m_fbSign of 2, so m_fbSign is only ever 0 or 2.
        m_gpSign = rtSet & 0x01;
        m_fbSign = rtSet & 0x02;
        if (sendSign)
        {
            GuidelinesPraiseWindow guidelinesPraiseWindow =
                Singleton<UIManager>.Instance.getWindow<GuidelinesPraiseWindow>();
            // A praise window that is already loaded is refreshed with showUI; otherwise it is
            // opened as a dialog.
            if (guidelinesPraiseWindow != null)
            {//如果已经记载了评价小窗口
                guidelinesPraiseWindow.showUI();
            }
            else
            {//没有加载则加载评价小窗口
                Singleton<UIManager>.Instance.openDialogWindow<GuidelinesPraiseWindow>();
            }
        }
    }


}
