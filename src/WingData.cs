/*
 * Holds the player's wing state: daily usage counters, the ten refine-sign slots, attribute and
 * feather lists, and the server's feather request and reply counts. Data resolves to GameData's
 * wingData on every read, so the static properties always reflect the instance GameData holds. The
 * Can* properties compare used counts against maximum counts. The reply and get checks also show a
 * red tip when the limit is reached.
 */
using LanveTo;
using System.Collections.Generic;

public class WingData
{
	public byte heavenFree;				//天界免费使用次数（12点刷新）
	public byte totalFree;				//总免费使用次数（12点刷新）
	public byte heavenDiamond;			//天界钻石使用次数
	public byte totalDiamond;			//总钻石使用次数
	public byte[] refineSigns = new byte[10];	//精炼符号列表（0为空，非0为符号ID）10个元素，对应10个属性栏位

	public int diamond;					//已获得钻石数量（每正午12点清零）

	public W2C_REQUEST_LIST featherRequestSource;
	public W2C_REPLY_LIST featherReplySource;

	public List<INFO_ATTR> attrList = new List<INFO_ATTR>();		//待刷新属性列表
	public List<INFO_FEATHER_DROP> featherDropList = new List<INFO_FEATHER_DROP>();	//羽毛信息-天界掉落
    public List<INFO_REQ_FEATHER> friendsRequestList = new List<INFO_REQ_FEATHER>();
    public List<INFO_REQ_FEATHER> friendsReplyList = new List<INFO_REQ_FEATHER>();

    public int featherId;

    public static WingData Data { get { return Singleton<GameData>.Instance.wingData; } }

    public short lv { get;  set; }
    /// <summary>
    /// Keeps the caller's list itself rather than a copy, so later changes to that list show here.
    /// </summary>
    public void UpdateFeatherInfoDropList(List<INFO_FEATHER_DROP> list)
    {
        featherDropList = list;
    }

    public void UpdateFriendsRequestList(List<INFO_REQ_FEATHER> list)
    {
        friendsRequestList = list;
    }

    public void UpdateFriendsReplyList(List<INFO_REQ_FEATHER> list)
    {
        friendsReplyList = list;
    }

    /// <summary>
    /// Reads featherRequestSource without a null check, so it must be set first; GetFeatherTimes
    /// and GetFeatherMax return 0 instead.
    /// </summary>
    public static int RequestFeatherTimes
    {
        get
        {
            return Data.featherRequestSource.reqNum;
        }
    }

    public static int RequestFeatherMax
    {
        get
        {
            return Data.featherRequestSource.reqNumMax;
        }
    }

    public static bool CanRequestFeather
    {
        get
        {
            return RequestFeatherTimes < RequestFeatherMax;
        }
    }

    public static int ReplyFeatherTimes
    {
        get
        {
            return Data.featherReplySource.repNum;
        }
    }

    public static int ReplyFeatherMax
    {
        get
        {
            return Data.featherReplySource.repNumMax;
        }
    }

    public static bool CanReplyFeather
    {
        get
        {
            // Each read at the limit shows the friend019 tip, even when the value is only being
            // checked.
            if (ReplyFeatherTimes >= ReplyFeatherMax)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("friend019"), R2Color.Red);
            }

            return ReplyFeatherTimes < ReplyFeatherMax;
        }
    }

    public static int GetFeatherTimes
    {
        get
        {
            if (Data.featherRequestSource == null)
                return 0;

            return Data.featherRequestSource.getNum;
        }
    }

    public static int GetFeatherMax
    {
        get
        {
            if (Data.featherRequestSource == null)
                return 0;

            return Data.featherRequestSource.getNumMax;
        }
    }

    public static bool CanGetFeather
    {
        get
        {
            // With featherRequestSource null both counts are 0, so 0 >= 0 shows the friend018 tip
            // and the result is false.
            if (GetFeatherTimes >= GetFeatherMax)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("friend018"), R2Color.Red);
            }

            return GetFeatherTimes < GetFeatherMax;
        }
    }
}
