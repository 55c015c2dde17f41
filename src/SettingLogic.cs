/*
 * Handles the settings screen's server traffic: auto-sell preferences and account binding state.
 * Incoming messages 4066 and 4132 are decoded and written into GameData setting and login data.
 * ReqSetSell and SendAccountBind send the matching requests. A received bind state can itself send
 * further bind messages before the settings UI is told to refresh.
 */
using LanveTo;
using System;
public class SettingLogic:Singleton<SettingLogic>
{

    public SettingLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4066, ReceiveSellMsg);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4132, ReceiveBindState);
    }
    public void Init()
    {

    }

    void ReceiveSellMsg(ByteArray bytes)
    {
        W2C_AUTO_SELL info = Network.Instance.GetMsgReciever().RecvMsg<W2C_AUTO_SELL>(bytes);
        Singleton<GameData>.Instance.settingData.SetSellData(info);
    }

    public void ReqSetSell(bool white,bool green,bool blue,bool purple)
    {
        // Each flag goes out as a byte, 1 for true and 0 for false.
        C2W_AUTO_SELL_SET info = new C2W_AUTO_SELL_SET()
        {
            white = white?(byte)1:(byte)0,
            green = green?(byte)1:(byte)0,
            blue = blue?(byte)1:(byte)0,
            purple = purple?(byte)1:(byte)0,
        };
        Network.Instance.GetMsgSender().Send<C2W_AUTO_SELL_SET>(info);

    }

    public void SendAccountBind(byte setType,string bindType)
    {
        C2W_ACCOUNT_BIND_SUCCESS info = new C2W_ACCOUNT_BIND_SUCCESS();
        info.setType = setType;
        // Byte.Parse throws if the string is not a whole number from 0 to 255, so callers must
        // pass a numeric string such as "3".
        info.bindType = Byte.Parse(bindType);
        Network.Instance.GetMsgSender().Send<C2W_ACCOUNT_BIND_SUCCESS>(info);
        UnityEngine.Debug.Log("zz send account bind");
        UnityEngine.Debug.Log(string.Format("zz send account bind,setType:{0},bindType:{1}", setType, bindType));
    }

    void ReceiveBindState(ByteArray bytes)
    {
        W2C_ACCOUNT_BIND_STATE info = Network.Instance.GetMsgReciever().RecvMsg<W2C_ACCOUNT_BIND_STATE>(bytes);
        byte stype = info.stype;
        byte r2 = info.r2;
        byte facebook = info.facebook;
        UnityEngine.Debug.Log(string.Format("zz receive account bind,r2:{0},fb:{1}", r2, facebook));
        // The server's bind flags are stored first, because the checks below compare them with the
        // SDK-side flags.
        Singleton<GameData>.Instance.loginData.isBindR2 = r2;
        Singleton<GameData>.Instance.loginData.isBindFb = facebook;
        //first time no bind use this wish
        if(Singleton<GameData>.Instance.loginData.isSdkBindR2==1)
        {
            if(Singleton<GameData>.Instance.loginData.isBindR2==0)
            {
                Singleton<SettingLogic>.Instance.SendAccountBind(0, "3");
            }
        }
        if (Singleton<GameData>.Instance.loginData.isSdkBindFb == 1)
        {
            if (Singleton<GameData>.Instance.loginData.isBindFb == 0)
            {
                Singleton<SettingLogic>.Instance.SendAccountBind(0, "4");
            }
        }
        //first time no bind use this wish

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSettingUI);
        // Only stype 1 shows the confirmation tip, and it follows the UI refresh event.
        if (stype == 1)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("setting008"),(R2Color)(short)R2Color.Type.LIME);
        }
    }
}
