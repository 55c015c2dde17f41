/*
 * Registers one handler per valley reply with the MessageDispatcher when the singleton is built.
 * The request methods only send empty messages. Each reply is decoded into ValleyData, and every
 * reply except round info fires an event so windows can redraw. A successful sign-up sends a fresh
 * info request, so the info update follows the sign-up event once the server answers.
 */
using LanveTo;

/// <summary>Valley battlefield: asks the server for the state, sign-up and ranking, and keeps the replies in ValleyData.</summary>
public class ValleyLogic : Singleton<ValleyLogic>
{
    /// <summary>
    /// Shared store of the decoded info, rank and round entries, which windows read.
    /// </summary>
    public ValleyData ValleyData = new ValleyData();

    public ValleyLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(ProtoID.W2C_VALLEY_INFO, RecvValleyInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(ProtoID.W2C_VALLEY_SIGN_UP, RecvValleySignUp);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(ProtoID.W2C_VALLEY_RANK, RecvValleyRank);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(ProtoID.W2C_VALLEY_ROUND_INFO, RecvValleyRound);
    }

    public void RequestValleyInfo()
    {
        Network.Instance.GetMsgSender().Send(new C2W_VALLEY_INFO());
    }

    public void RequestValleySignUp()
    {
        Network.Instance.GetMsgSender().Send(new C2W_VALLEY_SIGN_UP());
    }

    public void RequestValleyRank()
    {
        Network.Instance.GetMsgSender().Send(new C2W_VALLEY_RANK());
    }

    void RecvValleyInfo(ByteArray bytes)
    {
        W2C_VALLEY_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_VALLEY_INFO>(bytes);
        // ValleyData takes the message before the event fires, so listeners read the new state.
        ValleyData.RecvGeneralInfo(msg);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateValleyInfo);
    }

    /// <summary>The reply is one result byte, 0 for success; a success asks for the new state.</summary>
    void RecvValleySignUp(ByteArray bytes)
    {
        // The result is read straight from the bytes rather than through RecvMsg.
        bool success = bytes.ReadByte() == 0;
        if (success)
            RequestValleyInfo();
        // The event carries success as its one argument, so listeners hear of failures too. On
        // success the info request has already gone out by this point.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateValleySignUp, success);
    }

    void RecvValleyRank(ByteArray bytes)
    {
        // Each rank reply replaces the previous one whole.
        ValleyData.RankInfo = Network.Instance.GetMsgReciever().RecvMsg<W2C_VALLEY_RANK>(bytes);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateValleyRank);
    }

    void RecvValleyRound(ByteArray bytes)
    {
        // Round info is added through ValleyData rather than replaced, and no event fires, so
        // readers only see it on their next read.
        ValleyData.AddValleyRoundInfo(Network.Instance.GetMsgReciever().RecvMsg<W2C_VALLEY_ROUND_INFO>(bytes));
    }
}
