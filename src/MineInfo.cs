/*
 * Plain data holders. MineInfo carries one mine's timers, ownership share and defender count, and
 * MsgData copies a server message record, converting its numeric type to MsgInfoType.
 */
using OBRANOR;
using static CommEnum;
using LanveTo;

public class MineInfo
{
    //倒计时剩余
    public float ReciveTime;
    //是否采集
    public bool isMining;
    //军械库0,内城1
    public MineWarfareType mineType;
    //矿号
    public int mineNum;
    //占矿比率
    public short percent;
    //采矿剩余时间
    public int restRTime;
    //可攻击剩余时间
    public int restATime;
    //矿上驻守数量
    public byte curDefender;
}

public class MsgData
{
    //消息类型
    public MsgInfoType eMsgType { get; set; }

    //消息多语言id
    public string iMsgLanId { get; set; }

    //消息内容
    public string strMsgContent { get; set; }

    //消息参数
    public string strMsgParams { get; set; }

    /// <summary>
    /// The record is not checked for null, so a null argument throws here.
    /// </summary>
    public void DataParse(INFO_MSG data)
    {
        eMsgType = (MsgInfoType)data.msgType;
        iMsgLanId = data.msgLanId;
        strMsgContent = data.msgContent;
        strMsgParams = data.msgParams;
    }
}
