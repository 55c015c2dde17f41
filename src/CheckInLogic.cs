/*
 * Keeps the client's check-in state in step with the server. Both the query reply and the check-in
 * action reply carry full check-in info, which is loaded into checkInfo and then announced through
 * the UpdateCheckIn event.
 */
using LanveTo;
using UnityEngine;
public class CheckInLogic : Singleton<CheckInLogic>
{
	/// <summary>
	/// Stays null until the first reply arrives, so readers should wait for UpdateCheckIn.
	/// </summary>
	public CheckInfo checkInfo;

    public CheckInLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(MessageOpcode.W2C_CHECKIN_GET, RecvCheckGetCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(MessageOpcode.W2C_CHECKIN_DO, RecvCheckDoCallback); 
    }

    public void Init()
    {


    }

    public void SendCheckGet()
    {
        C2W_CHECKIN_GET msg = new C2W_CHECKIN_GET();
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send check get");
    }

    public void RecvCheckGetCallback(LanveTo.ByteArray bytes)
    {
        W2C_CHECKIN_GET msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_CHECKIN_GET>(bytes);
        Debug.Log("zz recv check get");
		// The first reply creates checkInfo; later replies reload the same instance, so references
		// held elsewhere see the new data.
		if(checkInfo == null){
			checkInfo = new CheckInfo();
			checkInfo.InitData(msg.checkInInfo);
		}
		else{
			checkInfo.InitData(msg.checkInInfo);
		}
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateCheckIn);
    }

    public void SendCheckDo(byte type)
    {
        C2W_CHECKIN_DO msg = new C2W_CHECKIN_DO();
        // opType is forwarded unchanged, and every reply is handled the same way whatever type was
        // sent.
        msg.opType = type;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send check do");
    }

    public void RecvCheckDoCallback(LanveTo.ByteArray bytes)
    {
        W2C_CHECKIN_DO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_CHECKIN_DO>(bytes);
        Debug.Log("zz recv check do");
		if(checkInfo == null){
			checkInfo = new CheckInfo();
			checkInfo.InitData(msg.checkInInfo);
		}
		else{
			checkInfo.InitData(msg.checkInInfo);
		}
        // Fired after the reload so that listeners read the updated state.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateCheckIn);
    }
}
