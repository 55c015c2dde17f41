/*
 * Bridges the search (lottery) feature between server and UI. The constructor registers handlers
 * for messages 4105 and 4104. These handlers decode the payload, copy base info into the shared
 * GameData search data, and raise EventManager events for listeners. ReqBaseInfo and ReqDraw send
 * the requests whose replies arrive through those handlers.
 */
using OBRANOR.Config;
using UnityEngine;
using LanveTo;
public class SearchLogic:Singleton<SearchLogic>
{
    public SearchLogic()
    {
        // Registering in the constructor means the handlers exist as soon as the singleton
        // instance is first created.
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4105, ReBaseInfo);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4104, ReDrawResuit);
    }
    void ReDrawResuit(ByteArray bytes)
    {
        W2C_LOTTERY_DRAW_RESULT data =
                        Network.Instance.GetMsgReciever().RecvMsg<W2C_LOTTERY_DRAW_RESULT>(bytes);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ReSearchMerc,new object[]{data});
    }
    void ReBaseInfo(ByteArray bytes)
    {
        W2C_LOTTERY_RET_INFO data =
                Network.Instance.GetMsgReciever().RecvMsg<W2C_LOTTERY_RET_INFO>(bytes);
        // This block runs whenever the free count changes, so the type switch check and the
        // RunOutOfSearchFreeTimes event fire on any change, not only on reaching zero.
        if (Singleton<GameData>.Instance.searchData.FreeTimes != data.freeTimes)
        {
            Singleton<GameData>.Instance.searchData.FreeTimes = data.freeTimes;
            if (SearchItem.Curtype != null && SearchItem.Curtype.type == 1 &&Singleton<GameData>.Instance.searchData.FreeTimes==0)//if is free search and free count is zero
            {
                //switch to normal search
                SearchItem.Curtype = R2ConfigBase<int, R2CfgLotteryType>.dataMap.Get(2);
            }
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.RunOutOfSearchFreeTimes);
        }

        Singleton<GameData>.Instance.searchData.FreeTimes = data.freeTimes;
        Singleton<GameData>.Instance.searchData.luckyCount = data.luckPoint;
        Singleton<GameData>.Instance.searchData.countDown = data.lastFreeAddedTime;
        // Any value other than 1 counts as not the first time.
        Singleton<GameData>.Instance.searchData.Isfirst = data.isFirstTime == 1;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSearchBaseInfo);
    }

    //send request
    public void ReqBaseInfo()
    {
        C2W_LOTTERY_REQ_INFO data = new C2W_LOTTERY_REQ_INFO();
        Network.Instance.GetMsgSender().Send<C2W_LOTTERY_REQ_INFO>(data);
    }

    public void ReqDraw(int typeid)
    {
        C2W_LOTTERY_DRAW data = new C2W_LOTTERY_DRAW()
        {
            drawType=(byte)typeid
        };
        Network.Instance.GetMsgSender().Send<C2W_LOTTERY_DRAW>(data);
    }

}
