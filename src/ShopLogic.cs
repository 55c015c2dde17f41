/*
 * Drives the in-game shops over the network. Init registers handlers for shop refresh (4078), buy
 * results (4150) and gold-purchase crit results (4172), and the Send methods build request packets
 * tagged with a ShopType byte. A refresh reply is stored in GameData shop data and then pushed to
 * whichever shop windows are open, opening the stone-shop or limited-shop window when needed.
 * Handlers are not registered in the constructor, so Init must run before shop replies arrive.
 * MoneyType and GetSpriteByMoneyType map currency kinds to UI sprite names.
 */
using Assets.Scripts.Common;
using UnityEngine;
using LanveTo;
using OBRANOR.Config;

public class ShopLogic : Singleton<ShopLogic>
{
	/// <summary>
	/// The first seven kinds take 0 to 6 implicitly, the experience kinds are fixed at 7 to 9, and
	/// ID_RMB and PRICE are aliases of ID_CASH with value 0.
	/// </summary>
	public enum MoneyType
	{
        ID_CASH,        //神魄 Greenbacks
		ID_GOLD,		//金钱
		ID_DIAMOND,		//钻石
		ID_HONOR,		//荣誉
		ID_MELT,		//熔炼值
		ID_PRESTIGE,    // 名声
        ID_GUILDGOLD,   //公会经验

        ID_EXPR=7,
		ID_VIP_EXPR=8,			//VIP经验
		ID_SKILL_EXPR=9,		//技能经验
        ID_RMB = ID_CASH, PRICE = ID_CASH, // real money: the price is the R2CfgPay row whose gift is the item
	}

	/// <summary>
	/// Guards Init so the three handlers are registered once, even if Init is called repeatedly.
	/// </summary>
	private bool bInit=false;

    public ShopLogic()
    {
    }

    public string GetSpriteByMoneyType(MoneyType type)
    {
        string sprite = string.Empty;
        // ID_RMB and PRICE share ID_CASH's value, so they also map to "Greenbacks". Kinds with no
        // case, such as ID_MELT, ID_PRESTIGE or the experience kinds, return an empty string.
        switch(type)
        {
            case MoneyType.ID_CASH:
                sprite = "Greenbacks";
                break;
            case MoneyType.ID_HONOR:
                sprite = "gold_3";
                break;
            case MoneyType.ID_DIAMOND:
                sprite = "gold_2";
                break;
            case MoneyType.ID_GOLD:
                sprite = "Gold_s";
                break;
            case MoneyType.ID_GUILDGOLD:
                sprite = "gold_6";
                break;
        }
        return sprite;
    }
    public void Init()
    {
        if (!bInit)
        {
            Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4078, RefreshShop);
            Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4150, UpdateBuy);
            Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4172, OnRespBuyGoldCrit);
            bInit = true;
        }
    }

    void OnRespBuyGoldCrit(ByteArray bytes)
    {
        W2C_SHOP_BUY_GOLD_CRIT packet =
        Network.Instance.GetMsgReciever().RecvMsg<W2C_SHOP_BUY_GOLD_CRIT>(bytes);

        // A crit value of 1 plays no effect; any other value is passed to the gold window if it is
        // open.
        if (packet.crit == 1) return;
        
        BuyGoldWindow win = Singleton<UIManager>.Instance.getWindow<BuyGoldWindow>();
        if (win != null)
        {
            win.ShowBurstFx(packet.crit);
        }

    }

    public void RefreshShop(ByteArray bytes)
	{
        W2C_SHOP_REFRESH packet =
		Network.Instance.GetMsgReciever().RecvMsg<W2C_SHOP_REFRESH>(bytes);

        // The data is stored before any window refreshes, so each window reads the new items when
        // it updates.
        Singleton<GameData>.Instance.shopData.UpdateShopItems(packet);

        ShopWindow storeWin = Singleton<UIManager>.Instance.getWindow<ShopWindow>();
        if (storeWin != null)
        {
            storeWin.UpdateItems();
        }

        WorldShopWindow worldStore = Singleton<UIManager>.Instance.getWindow<WorldShopWindow>();
        if (worldStore != null)
        {
            worldStore.UpdateItems();
        }

        BuyGoldWindow goldStore = Singleton<UIManager>.Instance.getWindow<BuyGoldWindow>();
        if (goldStore != null)
        {
            goldStore.UpdateInfo();
        }

        TimeShopWindow timeStore = Singleton<UIManager>.Instance.getWindow<TimeShopWindow>();
        if (timeStore != null)
        {
            timeStore.UpdateItems();
        }
       
        LuckyNineShop luckyStore = Singleton<UIManager>.Instance.getWindow<LuckyNineShop>();
        if (luckyStore != null)
        {
            luckyStore.UpdateRewardItems();
        }

        // Stone-shop and limited-shop replies open their window if it is closed. EX-shop replies
        // only refresh windows already open, along with the EX-shop item-detail window.
        if (packet.ShopType == (byte)ShopType.StoneShop)
        {
            StoneShopWindow stoneShop = Singleton<UIManager>.Instance.getWindow<StoneShopWindow>();
            if (stoneShop != null)
            {
                stoneShop.UpdateWindow();
            }
            else
            {
                Singleton<UIManager>.Instance.openDialogWindow<StoneShopWindow>();
            }
        }
        if (packet.ShopType == (byte) ShopType.EXShop)
        {
            EXShopWindow EXShop = Singleton<UIManager>.Instance.getWindow<EXShopWindow>();
            if (EXShop != null)
            {
                EXShop.UpdateWindow();
            }
            EXShopItemDetailWindow EXItemDetail =
                    Singleton<UIManager>.Instance.getWindow<EXShopItemDetailWindow>();
            if (EXItemDetail != null)
            {
                EXItemDetail.RefreshWindow();
            }
        }
        if (packet.ShopType == (byte)ShopType.LimiteShop)
        {
            ActivityTimeShopWindow actTimeShopWindow = Singleton<UIManager>.Instance.getWindow<ActivityTimeShopWindow>();
            if (actTimeShopWindow != null)
            {
                actTimeShopWindow.UpdateUI();
            }
            else
            {
                Singleton<UIManager>.Instance.openWindow<ActivityTimeShopWindow>();
            }
            ActivityTimeShopItemDetailWindow actTimeShopItemDetail = Singleton<UIManager>.Instance.getWindow<ActivityTimeShopItemDetailWindow>();
            if (actTimeShopItemDetail != null)
            {
                actTimeShopItemDetail.RefreshWindow();
            }
        }
	}

    public void UpdateBuy(ByteArray bytes)
    {
        W2C_SHOP_BUY packet =
            Network.Instance.GetMsgReciever().RecvMsg<W2C_SHOP_BUY>(bytes);

        // Only the LuckyNineShop window consumes buy results; when it is closed, the reply is
        // decoded and dropped.
        LuckyNineShop win = 
            Singleton<UIManager>.Instance.getWindow<LuckyNineShop>();
        if (win != null)
        {
            win.UpdateGetReward(packet.itemId,packet.num,packet.param);
        }
    }

	public void SendInitShop(ShopType type)
	{
		C2W_SHOP_GET packet = new C2W_SHOP_GET();	
		// Convert.ToByte on the enum throws OverflowException if its value lies outside 0 to 255.
		packet.ShopType = System.Convert.ToByte(type);
		Network.Instance.GetMsgSender().Send<C2W_SHOP_GET>(packet);
	}

	public void SendRefreshShop(ShopType type)
	{
		C2W_SHOP_REFRESH packet = new C2W_SHOP_REFRESH();
		packet.ShopType = System.Convert.ToByte(type);
		Network.Instance.GetMsgSender().Send<C2W_SHOP_REFRESH>(packet);
	}

	public void SendBuyItem(int index, ShopType type)
	{
		LanveTo.C2W_SHOP_BUY packet = new LanveTo.C2W_SHOP_BUY();
		packet.ShopType = System.Convert.ToByte(type);
		// The index must be 0 to 255, or Convert.ToByte throws OverflowException.
		packet.index = System.Convert.ToByte(index);
		Network.Instance.GetMsgSender().Send<LanveTo.C2W_SHOP_BUY>(packet);
	}

	public void SendBuyAll(ShopType type)
	{
		LanveTo.C2W_SHOP_BUY_ALL packet = new LanveTo.C2W_SHOP_BUY_ALL();
		packet.ShopType = System.Convert.ToByte(type);
		Network.Instance.GetMsgSender().Send<LanveTo.C2W_SHOP_BUY_ALL>(packet);
	}

    public static void SendBuyEXShopItem(int shopItemIndex)
    {
        // Adds one to the caller's index before sending, so the first list entry, index 0, goes
        // out as 1.
        Singleton<ShopLogic>.Instance.SendBuyItem(shopItemIndex + 1, ShopType.EXShop);
    }

    public static void SendBuyActivityTimeShopItem(int shopItemIndex)
    {
        // Uses the same shift as the EX shop, so list index 4 is sent as 5.
        Singleton<ShopLogic>.Instance.SendBuyItem(shopItemIndex + 1, ShopType.LimiteShop);
    }

    [System.Obsolete]
    public void LoadedEquipAltasRes(GameObject obj)
	{
	}

    /// <summary>
    /// Refreshes the items of the ShopWindow if it is open, and does nothing otherwise.
    /// </summary>
    [System.Obsolete]
    public void LoadedPackAltasRes(GameObject obj)
    {
        ShopWindow shopWindow = Singleton<UIManager>.Instance.getWindow<ShopWindow>();
        if (shopWindow != null)
        {
            shopWindow.UpdateItems();
        }
    }

}
