using System.Collections.Generic;
using LanveTo;

/// <summary>Recharge state: the first-recharge gift (W2C_FIRST_PAY_GIFT) and the time-sale offer (W2C_CHARGE_DISCOUNT_INFO).</summary>
public class RechargeData
{
    public FirstRechargeState mFirstChargeState = FirstRechargeState.NotCharge;
    public List<INFO_EQUIP> mFirstRechageRewardEquipList = new List<INFO_EQUIP>();
    public List<INFO_ITEM> mFirstRechageRewardItemList = new List<INFO_ITEM>();
    /// <summary>The gift's rewards as bag entries, by their guid, for the detail windows.</summary>
    public Dictionary<int, EquipBagData> mFirstRechageRewardEquipDic = new Dictionary<int, EquipBagData>();
    public Dictionary<int, ConsumeItemBagData> mFirstRechageRewardItemDic = new Dictionary<int, ConsumeItemBagData>();

    /// <summary>The time-sale product (an R2CfgPay key), -1 when none is offered.</summary>
    public int mProducId = -1;
    public bool mIsCharged;
    public bool mNeedToPopup;

    public void SetFirstCharged(W2C_FIRST_PAY_GIFT msg)
    {
        mFirstChargeState = (FirstRechargeState)msg.state;
        mFirstRechageRewardEquipList = msg.equips;
        mFirstRechageRewardItemList = msg.items;
        mFirstRechageRewardEquipDic.Clear();
        foreach (INFO_EQUIP e in msg.equips)
        {
            EquipBagData data = new EquipBagData();
            data.DataParse(e);
            mFirstRechageRewardEquipDic[e.itemGuid] = data;
        }
        mFirstRechageRewardItemDic.Clear();
        foreach (INFO_ITEM i in msg.items)
        {
            ConsumeItemBagData data = new ConsumeItemBagData();
            data.DataParse(i);
            mFirstRechageRewardItemDic[i.itemGuid] = data;
        }
    }

    public void SetDiscountInfo(W2C_CHARGE_DISCOUNT_INFO msg)
    {
        mProducId = msg.productId;
        mIsCharged = msg.charged == 1;
        mNeedToPopup = mProducId != -1 && !mIsCharged;
    }

    /// <summary>Starts the platform payment of the order the server issued.</summary>
    public void PayForSDK(int productID, string orderID)
    {
        PlatformSdkLogin.SdkPay(productID, orderID);
    }
}
