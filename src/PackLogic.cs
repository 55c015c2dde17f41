/*
 * Handles the client side of bag and item traffic. Each Send method builds one request message and
 * hands it to the network sender, and the constructor binds each server reply command to a Recv
 * callback on the shared MessageDispatcher. The callbacks decode the reply, write capacity,
 * currencies, equipment and consumable stacks into the GameData singleton, then fire EventManager
 * events or refresh open windows so the UI redraws. Several callbacks compare incoming totals with
 * the stored ones to show gain tips and fly-to-bag animations, so that comparison must come before
 * the write. After equipment changes, InitEquipBagKeyList rebuilds the derived key lists from the
 * bag dictionary, and EquipClassify or EquipSmeltClassify then sorts the unequipped keys into
 * per-quality lists. The smelt selection helpers keep a list of at most six chosen keys in step
 * with each item's bSmeltSign flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanveTo;

/// <summary>
/// 包裹逻辑
/// </summary>
public class PackLogic : Singleton<PackLogic>
{
    /// <summary>
    /// Binds each server-to-client command id to the matching Recv method, so none of these
    /// handlers run until this constructor has executed.
    /// </summary>
    public PackLogic()
    {
        //装备背包
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_EQUIP_BAG, RecvEquipBagCallback);
        //提升背包容量
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_BAG_EXPAND, RecvBagExpCallback);
        //背包删除
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_EQUIP_BAG_DELETE, RecvDeleteEquipCallback);
        //装备出售
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_EQUIP_SELL, RecvSellEquipCallback);
        //背包物品更新
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_EQUIP_BAG_UPDATE, RecvEquipBagUpdateCallback);
        //装备锁定
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_EQUIP_LOCK, RecvEquipLockCallback);
        //消耗道具背包
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_ITEM_BAG, RecvConsumeItemBagCallback);
        //消耗道具背包物品更新（pck）
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_ITEM_BAG_UPDATE, RecvConsumeItemUpdateCallback);
        //消耗道具背包物品删除（pck）
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_ITEM_BAG_DELETE, RecvConsumeItemDeleteCallback);
        //物品合成
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_GEM_COMPOSE, RecvGemComposeCallback);
        //物品分解
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_GEM_DECOMPOSE, RecvGemDecomposeCallback);
        //物品链式合成
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_COMPOSE, RecvComposeCallback);
        //使用礼包
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_USE_GIFT, RecvUseGiftCallback);
        //使用物品
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_USE_ITEM, RecvUseItemCallback);
        //熔炼装备结果
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_MELT_RESULT, RecvMeltResultCallback);
		//普通打造 普通打造刷新装备
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_MAKE_NORMAL_REFRESH_EQUIP, RecvMakeNormalRefreshEquipCallback);
		//普通打造 普通打造刷新道具
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_MAKE_NORMAL_REFRESH_ITEM, RecvMakeNormalRefreshItemCallback);
		//普通打造
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_MAKE_NORMAL, RecvMakeNormalCallback);
		//特殊打造刷新
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_MAKE_SPECIAL_REFRESH, RecvMakeSpecialRefreshCallback);
		//特殊打造
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_MAKE_SPECIAL, RecvMakeSpecialCallback);
		//飞升打造刷新
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_MAKE_SOUL_REFRESH, RecvMakeSoulRefreshCallback);
		//飞升打造
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_MAKE_SOUL, RecvMakeSoulCallback);
		//道具数量更新
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_UPDATE_ITEM_NUM, RecvUpdateItemNumCallback);
		//同类型最大时装数
		Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)CMD.CMD_W2C_SUIT_MAX, RecvSuitMaxNumCallback);
	}

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {

    }
	#region 装备背包


	/// <summary>
	/// 请求装备背包数据
	/// </summary>
	public void SendEquipBag()
    {
        // The bag request carries no fields; the data comes back later in RecvEquipBagCallback,
        // not as a return value.
        C2W_EQUIP_BAG info = new C2W_EQUIP_BAG();

		//发送
		Network.Instance.GetMsgSender().Send<C2W_EQUIP_BAG>(info);

        Debug.Log("zz send load equip bag");
    }


    /// <summary>
    /// 请求装备背包数据的回调
    /// </summary>
    public void RecvEquipBagCallback(ByteArray bytes)
    {
        // Full bag snapshot of capacity plus every equipment entry, handed to InitData, unlike the
        // UpdateItems and DeleteItems calls the incremental callbacks use.
        W2C_EQUIP_BAG msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_EQUIP_BAG>(bytes);

		Debug.Log("zz recv equip bag data");

        //保存数据
        Int16 capcity = msg.capcity;
        List<INFO_EQUIP> infoEquips = msg.equips;
        Singleton<GameData>.Instance.capcity = capcity;
        Singleton<GameData>.Instance.equipBagListData.InitData(infoEquips);
		// Key lists are rebuilt right after InitData so they match the new snapshot; EquipClassify
		// is not run here, so the quality lists keep their previous contents.
		InitEquipBagKeyList();
        
        //检查角色装备
        if (!Singleton<GameData>.Instance.equipBagListData.InitSign() && infoEquips.Count == 0)
        {
            // Reached when InitSign() is false and the snapshot is empty: data and key lists are
            // already stored, but no pack event, equip window refresh or red-dot event fires.
            return;
        }

        //回调界面更新装备数据
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);

		// The equip window is refreshed only if it is open; a null result from getWindow just
		// skips the step.
		EquipWindow equipWin = UIManager.Instance.getWindow<EquipWindow>();
		if (equipWin != null )
		{
			equipWin.ShowUIEquip();
		}

        //主界面红点
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMainNewSign);

    }

	/// <summary>
	/// 请求增加背包容量
	/// </summary>
	public void SendBagExp()
	{
		// The expansion request has no fields; the new capacity comes back in RecvBagExpCallback.
		C2W_BAG_EXPAND info = new C2W_BAG_EXPAND ();

		//发送
		Network.Instance.GetMsgSender().Send<C2W_BAG_EXPAND> (info);

		Debug.Log ("zz send exp bag");
	}

	/// <summary>
	/// 请求增加背包容量回调
	/// </summary>
	public void RecvBagExpCallback(ByteArray bytes)
	{
		// capcity in the reply is the new total and is written over the stored value, not added to
		// it.
		W2C_BAG_EXPAND msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_BAG_EXPAND>(bytes);

		Debug.Log("zz recv bag exp data");

		// The success tip is shown on every expand reply, before the capacity is stored.
		TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1026"),(R2Color)15);

		Singleton<GameData>.Instance.capcity = msg.capcity;

		//回调
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);

		// If the common pop-up is open it is redrawn so it reflects the new capacity.
		CommonPopWindow win = UIManager.Instance.getWindow<CommonPopWindow>();
		if( win != null)
		{
			win.UiSHow();
		}

	}

	/// <summary>
	/// 请求装备背包物品删除
	/// </summary>
	public void RecvDeleteEquipCallback(ByteArray bytes)
	{
		
		// delArray holds the keys of equipment to remove from the bag dictionary.
		W2C_EQUIP_BAG_DELETE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_EQUIP_BAG_DELETE>(bytes);

		Debug.Log("zz recv equip delete data");

		//保存数据
		List<int> itemsDelete = msg.delArray;
		Singleton<GameData>.Instance.equipBagListData.DeleteItems(itemsDelete);
		// Order matters: the key lists are rebuilt after deletion, and EquipClassify reads
		// equipBagKeyList, so it must come after InitEquipBagKeyList.
		InitEquipBagKeyList();
		EquipClassify();

		//回调界面更新装备数据
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);

	}

	/// <summary>
	/// 请求出售装备
	/// </summary>
	public void sendSellEquip(List<int> keyList)
	{
		// keyList holds the bag keys to sell and is placed in the request as given; the outcome
		// comes back in RecvSellEquipCallback.
		C2W_EQUIP_SELL info = new C2W_EQUIP_SELL ();

		info.upArray = keyList;

		//发送
		Network.Instance.GetMsgSender().Send<C2W_EQUIP_SELL> (info);

		Debug.Log ("zz send equip sell");
	}

	/// <summary>
	/// 请求出售装备回调
	/// </summary>
	public void RecvSellEquipCallback(ByteArray bytes)
	{

		// The reply carries absolute totals for gold, melt and item stacks, not deltas, so gains
		// are derived by subtracting the values still stored in GameData.
		W2C_EQUIP_SELL msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_EQUIP_SELL>(bytes);

		Debug.Log("zz recv equip sell data");


		//保存数据
		Int64 gold = msg.gold;
		Int32 melt = msg.melt;
		List<INFO_ITEM> updateItems = msg.updateItems;

		//保存数据
		Int64 addedGold = gold - Singleton<GameData>.Instance.playerData.iGold;
		// Example: stored gold 1200 and reply gold 1500 give addedGold 300 and a +300 gold tip; an
		// unchanged total shows nothing.
		if( addedGold != 0)
		{
			TipsManager.Instance.ShowTips((int)Currency.GOLD, (Int32)addedGold);
		}

		Int32 addedMelt = melt - Singleton<GameData>.Instance.playerData.iMelt;
		if( addedMelt != 0)
		{
			TipsManager.Instance.ShowTips((int)Currency.MELT, addedMelt);
		}

		// Per-item change, for example stored stack 4 and reply stack 7 gives 3. Ids below 10000
		// show a numeric tip, and other ids play a fly-to-bag animation only while MainWindow is
		// open. Any nonzero change is shown, including a drop.
		for(int i=0; i<updateItems.Count; i++)
		{	
			
			Int16 itemID = updateItems[i].itemId;
			Int32 itemNum = updateItems[i].stack;
			Int32 itemNumOld = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID (itemID);

			Int32 itemAddedNum = itemNum - itemNumOld;

			if (itemAddedNum != 0) 
			{	
				if (itemID < 10000) {
					TipsManager.Instance.ShowTips ((int)itemID, itemAddedNum);
				} else if(UIManager.Instance.getWindow<MainWindow>() != null)
				{
					TipsManager.Instance.ShowItemMoveToPack(itemID,UIManager.Instance.getWindow<MainWindow>().transform,4f);
				}

			}

		}

		// Deletion and all the stored totals are written only after every delta above has been
		// computed; writing first would make each difference zero.
		List<int> itemsDelete = msg.delArray;
		Singleton<GameData>.Instance.equipBagListData.DeleteItems(itemsDelete);
		InitEquipBagKeyList();
		EquipClassify();

		//回调界面更新装备数据
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);

		// The totals overwrite the stored values here, after the tips, and UpdateSmeltNum tells
		// listeners the melt figure changed.
		Singleton<GameData>.Instance.playerData.iGold = gold;
		Singleton<GameData>.Instance.playerData.iMelt = melt;
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSmeltNum);

		// Consumable stacks are merged and the consumable key list is rebuilt before
		// UpdatePackConsume fires, so listeners read the refreshed keys.
		Singleton<GameData>.Instance.consumeItemBagListData.UpdateItems(updateItems);
		InitConsumeItemBagKeyList();
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackConsume);


	}

	/// <summary>
	/// 请求装备背包物品更新
	/// </summary>
	public void RecvEquipBagUpdateCallback(ByteArray bytes)
	{

		W2C_EQUIP_BAG_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_EQUIP_BAG_UPDATE>(bytes);

		Debug.Log("zz recv equip update data");

		// When msg.op is one of GameData.opType the update is applied without animations;
		// otherwise newly arrived equipment is animated.
		if( !GameData.opType .Contains( msg.op) )
		{
			int count = 0;
			for (int i = 0; i < msg.upArray.Count; i++) 
			{	
				INFO_EQUIP itemEquip = msg.upArray[i];
				// Equipment whose guid is already in the bag is an in-place change, not an
				// arrival, so it gets no animation. This check needs the old dictionary, which is
				// why it runs before UpdateItems.
				if(Singleton<GameData>.Instance.equipBagListData.m_equipBagListData.ContainsKey(itemEquip.itemGuid)){
					continue;
				}

				if(UIManager.Instance.getWindow<MainWindow>() != null)
				{	
					// count grows only while MainWindow is open. After the 20th animation the rest
					// are skipped but the loop keeps going, so with 25 new items only 20 animate.
					count++;
					if(count > 20)
					{
						continue;
					}
					TipsManager.Instance.ShowItemMoveToPack(itemEquip.itemId,UIManager.Instance.getWindow<MainWindow>().transform,4f);
				}
			}
		}

		//保存数据
		List<INFO_EQUIP> itemsUpdate = msg.upArray;

		// Merges the changed entries, then rebuilds the key lists and the quality lists, in that
		// order, from the updated dictionary.
		Singleton<GameData>.Instance.equipBagListData.UpdateItems(itemsUpdate);
		InitEquipBagKeyList();
		EquipClassify();

		//回调界面更新装备数据
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);

		//主界面红点
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMainNewSign);

	}

	/// <summary>
	/// 请求装备锁定
	/// </summary>
	public void SendEquipLock(Int32 iUId)
	{
		// iUId is the item's bag guid; the resulting lock state comes back in the reply and is
		// stored there, not flipped locally.
		C2W_EQUIP_LOCK info = new C2W_EQUIP_LOCK ();

		info.itemGuid = iUId;

		//发送
		Network.Instance.GetMsgSender().Send<C2W_EQUIP_LOCK> (info);

		Debug.Log ("zz send equip lock");
	}

	/// <summary>
	/// 请求装备锁定回调
	/// </summary>
	public void RecvEquipLockCallback(ByteArray bytes)
	{
		
		W2C_EQUIP_LOCK msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_EQUIP_LOCK>(bytes);

		Debug.Log("zz recv equip lock data");

		//保存数据
		Int32 iUId = msg.itemGuid;
		Byte iLocked = msg.locked;

		// locked 0 plays the cancel sound with tip Backpack1027, and 1 plays the confirm sound
		// with tip Backpack1028; any other value gets no tip or sound but is still stored below.
		if (iLocked == 0) 
		{
			TipsManager.Instance.ShowTips (LanguageRead.TextById("Backpack1027"), (R2Color)15);
            AudioManager.Instance.PlayAudio(GameConst.UI_AUDIO_BUTTON_CLICK_CANCEL);
		} 
		else if (iLocked == 1) 
		{
			TipsManager.Instance.ShowTips (LanguageRead.TextById("Backpack1028"), (R2Color)15);
            AudioManager.Instance.PlayAudio(GameConst.UI_AUDIO_BUTTON_CLICK_SURE);
		}

		// Indexes the bag data directly, so the guid must already be a key there.
		Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[iUId].iLocked = iLocked;

		//回调界面更新装备数据
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);

	}

	#endregion


	#region 消耗道具背包

	/// <summary>
	/// 请求消耗道具背包数据
	/// </summary>
	public void SendConsumeItemBag()
	{
		// Request for the full consumable bag; the reply is handled by RecvConsumeItemBagCallback.
		C2W_ITEM_BAG info = new C2W_ITEM_BAG ();

		//发送
		Network.Instance.GetMsgSender().Send<C2W_ITEM_BAG> (info);

		Debug.Log ("zz send consume item bag");
	}

	/// <summary>
	/// 请求消耗道具背包数据回调
	/// </summary>
	public void RecvConsumeItemBagCallback(ByteArray bytes)
	{

		W2C_ITEM_BAG msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_ITEM_BAG>(bytes);

		Debug.Log("zz recv consume item bag data");

		//保存数据
		List<INFO_ITEM> infoItems = msg.items;
		// The festival-reward check runs right after InitData so it sees the new stacks, and the
		// key list is rebuilt before UpdatePackConsume fires.
		Singleton<GameData>.Instance.consumeItemBagListData.InitData(infoItems);
		Singleton<ActivityLogic>.Instance.CheckHasFestivalReward ();
		InitConsumeItemBagKeyList();

		//回调界面更新道具数据
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackConsume);

	}

	/// <summary>
	/// 请求消耗道具背包物品更新回调
	/// </summary>
	public void RecvConsumeItemUpdateCallback(ByteArray bytes)
	{

		W2C_ITEM_BAG_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_ITEM_BAG_UPDATE>(bytes);

		Debug.Log("zz recv consume item update data");


		// Gain tips are skipped when msg.op is in GameData.opType; the data update below runs
		// either way.
		if( !GameData.opType .Contains (msg.op) )
		{
			int count = 0;
			for(int i=0; i<msg.upArray.Count; i++)
			{	
				INFO_ITEM itemInfo = msg.upArray[i];
				Int16 itemID = itemInfo.itemId;
				Int32 itemNum = itemInfo.stack;
				// Read before UpdateItems below, so this is the previous stack. Only increases
				// give feedback: 10 to 12 shows +2, while 12 to 10 shows nothing.
				Int32 itemNumOld = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID (itemID);

				Int32 itemAddedNum = itemNum - itemNumOld;

				if (itemAddedNum > 0) 
				{	
					if (itemID < 10000) {
						TipsManager.Instance.ShowTips ((int)itemID, itemAddedNum);
					} else if(UIManager.Instance.getWindow<MainWindow>() != null)
					{
						// The 20-animation cap counts only ids of 10000 and above while MainWindow
						// is open; numeric tips for lower ids are not capped.
						count++;
						if(count > 20)
						{
							continue;
						}
						TipsManager.Instance.ShowItemMoveToPack(itemID,UIManager.Instance.getWindow<MainWindow>().transform,4f);
					}
				}

			}
		}

		//保存数据
		List<INFO_ITEM> itemsUpdate = msg.upArray;
		Singleton<GameData>.Instance.consumeItemBagListData.UpdateItems(itemsUpdate);
		// Same post-change sequence as the full snapshot: festival check, key list rebuild, then
		// the consume-pack event.
		Singleton<ActivityLogic>.Instance.CheckHasFestivalReward ();
		InitConsumeItemBagKeyList();

		//回调界面更新装备数据
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackConsume);

		// UpdateMercMedalcount fires once per entry whose itemId equals medalID, so it does not
		// fire when the medal is untouched.
		for (int i = 0; i < msg.upArray.Count; i++) {
			if (msg.upArray [i].itemId == Singleton<GameData>.Instance.medalID) {
				Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercMedalcount);
			}
		}
		
		// UpdateGoodsDetail fires last, after the stored stacks and the key list are current.
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateGoodsDetail);

	}

	/// <summary>
	/// 请求消耗道具背包物品删除回调
	/// </summary>
	public void RecvConsumeItemDeleteCallback(ByteArray bytes)
	{

		// delArray lists consumable keys to remove. The same festival check, key rebuild and
		// events as an update then run, but with no gain tips.
		W2C_ITEM_BAG_DELETE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_ITEM_BAG_DELETE>(bytes);

		Debug.Log("zz recv consume item delete data");

		//保存数据
		List<int> itemsDelete = msg.delArray;
		Singleton<GameData>.Instance.consumeItemBagListData.DeleteItems(itemsDelete);
		Singleton<ActivityLogic>.Instance.CheckHasFestivalReward ();
		InitConsumeItemBagKeyList();

		//回调界面更新装备数据
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackConsume);

		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateGoodsDetail);

	}

	#endregion


	#region 物品合成

	/// <summary>
	/// 请求物品合成
	/// </summary>
	public void SendGemCompose(Int16 gemItemId)
	{
		// Asks the server to compose the given gem item id; the result arrives in
		// RecvGemComposeCallback.
		C2W_GEM_COMPOSE info = new C2W_GEM_COMPOSE ();

		info.itemId = gemItemId;

		//发送
		Network.Instance.GetMsgSender().Send<C2W_GEM_COMPOSE>(info);

		Debug.Log ("zz send gem compose");
	}

	/// <summary>
	/// 请求物品合成回调
	/// </summary>
	public void RecvGemComposeCallback(ByteArray bytes)
	{

		W2C_GEM_COMPOSE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GEM_COMPOSE>(bytes);

		Debug.Log("zz recv gem compose data");

		//保存数据
		Byte successSign = msg.success;
		Int16 luck = msg.luck;
		Int32 itemGuid = msg.targetitemGuid;
		// Luck is stored on every reply, success or not. The target guid is stored only when
		// success is 1, so a failed attempt leaves the previous itemGuid in place.
		Singleton<GameData>.Instance.playerData.iGemLuck = luck;
		if (successSign == 1) {
			Singleton<GameData>.Instance.itemGuid = itemGuid;
		}

        //UI界面更新
        GemUpWindow gemUp = UIManager.Instance.getWindow<GemUpWindow>();

		// The gem-up window, if open, redraws after the values above are stored, which is why
		// storing comes first.
		if( gemUp != null)
		{
			gemUp.showUI();
		}


	}


	/// <summary>
	/// 请求物品分解
	/// </summary>
	public void SendGemDecompose(Int16 gemItemId, Int32 num)
	{
		C2W_GEM_DECOMPOSE info = new C2W_GEM_DECOMPOSE ();

		info.itemId = gemItemId;
		// num is cast to Int16 to fit the request's num field.
		info.num = (Int16)num;

		//发送
		Network.Instance.GetMsgSender().Send<C2W_GEM_DECOMPOSE>(info);

		Debug.Log ("zz send gem decompose");
	}

	/// <summary>
	/// 请求物品分解回调
	/// </summary>
	public void RecvGemDecomposeCallback(ByteArray bytes)
	{
		// The reply payload is not read; this handler only fires UpdateGemDecompose.
		Debug.Log("zz recv gem decompose data");

		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateGemDecompose);
	}

	#endregion

	#region 物品链式合成
	/// <summary>
	/// 请求物品合成
	/// </summary>
	public void SendCompose(Int16 itemId , int num = 1)
	{
		// num defaults to 1 and goes into the count field unchanged.
		C2W_COMPOSE info = new C2W_COMPOSE ();

		info.itemId = itemId;
		info.count = num;

		//发送
		Network.Instance.GetMsgSender().Send<C2W_COMPOSE>(info);

		Debug.Log ("zz send compose");
	}

	/// <summary>
	/// 请求物品合成回调
	/// </summary>
	public void RecvComposeCallback(ByteArray bytes)
	{
		// No payload is decoded; the reply only triggers the compose, goods-detail and wing
		// refresh events, in that order.
		Debug.Log("zz recv compose data");

		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateCompose);
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateGoodsDetail);
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateWing);
	}
	#endregion
	#region 使用礼包
	/// <summary>
	/// 请求使用礼包
	/// </summary>
	public void SendUseGift(Int16 itemId, Int16 useNum = 1)
	{
		// useNum defaults to 1; both values go into the request unchanged.
		C2W_USE_GIFT info = new C2W_USE_GIFT ();

		info.itemId = itemId;
		info.num = useNum;

		//发送
		Network.Instance.GetMsgSender().Send<C2W_USE_GIFT>(info);

		Debug.Log ("zz send use gift");
	}

	/// <summary>
	/// 请求使用礼包回调
	/// </summary>
	public void RecvUseGiftCallback(ByteArray bytes)
	{
		// The gift reply is not decoded; only the goods-detail refresh fires.
		Debug.Log("zz recv use gift data");

		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateGoodsDetail);
	}

	#endregion

	#region 使用道具
	/// <summary>
	/// 请求使用道具
	/// </summary>
	public void SendUseItem(Int16 itemId, Int16 useNum = 1)
	{
		C2W_USE_ITEM info = new C2W_USE_ITEM ();

		info.itemId = itemId;
		info.num = useNum;

		//发送
		Network.Instance.GetMsgSender().Send<C2W_USE_ITEM>(info);

		Debug.Log ("zz send use item");
	}

	/// <summary>
	/// 请求使用道具回调
	/// </summary>
	public void RecvUseItemCallback(ByteArray bytes)
	{

		W2C_USE_ITEM msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_USE_ITEM>(bytes);

		Debug.Log("zz recv use item data");

		// The reply's items are shown in GoodsGetWindow through the callback handed to
		// openDialogWindow.
		UIManager.Instance.openDialogWindow<GoodsGetWindow>( ( windowJL ) => {
			windowJL.showOpenBagUI(msg.items);
		});

		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateGoodsDetail);
	}

		
	#endregion

	#region 熔炼装备
	/// <summary>
	/// 请求熔炼装备
	/// </summary>
	public void SendMeltResult(List<int> keyList)
	{
		// keyList holds the bag keys of equipment to melt; the outcome comes back in
		// RecvMeltResultCallback.
		C2W_MELT_EQUIP info = new C2W_MELT_EQUIP ();

		info.upArray = keyList;

		//发送
		Network.Instance.GetMsgSender().Send<C2W_MELT_EQUIP>(info);

		Debug.Log ("zz send melt equip");
	}


	/// <summary>
	/// 请求熔炼装备回调
	/// </summary>
	public void RecvMeltResultCallback(ByteArray bytes)
	{

		//PlayAudio
		AudioManager.Instance.PlayAudio(GameConst.UI_AUDIO_CD_SKILL);

		// meltVal is the new melt total. delArray, updateEquips and updateItems describe bag
		// changes, and resultItem lists what the melt produced.
		W2C_MELT_RESULT msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MELT_RESULT>(bytes);

		Debug.Log("zz recv melt equip data");

		//保存数据
		Int32 melt = msg.meltVal;
		List<int> itemsDelete = msg.delArray;
		List<INFO_EQUIP> updateEquips = msg.updateEquips;
		List<INFO_ITEM> updateItems = msg.updateItems;
		List<INFO_ITEM> resultItems = msg.resultItem;

		int theAddMeltNum = 0;
		// allItems collects the updated consumables plus every result entry except melt currency,
		// for the result window. Example: result entries for melt 50 and one other item give
		// theAddMeltNum 50 and add only the other item to allItems.
		List<INFO_ITEM> allItems = new List<INFO_ITEM> ();
		allItems.Clear ();
		for (int j = 0; j < updateItems.Count ; j++) 
		{
			allItems.Add (updateItems [j]);
		}

		for (int j = 0; j < resultItems.Count; j++) 
		{
			// If no result entry is the melt currency, theAddMeltNum stays 0.
			if (resultItems [j].itemId == (int)Currency.MELT) {
				theAddMeltNum = resultItems [j].stack;
			} else {
				allItems.Add (resultItems[j]);
			}
		}

		//保存数据
		Int32 addedMelt = melt - Singleton<GameData>.Instance.playerData.iMelt;
		// Difference against the stored melt, read before iMelt is overwritten further down; for
		// example 800 stored and 950 received shows +150.
		if( addedMelt != 0)
		{
			TipsManager.Instance.ShowTips((int)Currency.MELT, addedMelt);
		}

		// Same gain logic as the sell handler: any nonzero stack change shows a numeric tip for
		// ids below 10000 and a capped fly animation for the rest.
		int count = 0;
		for(int i=0; i<updateItems.Count; i++)
		{	
			INFO_ITEM itemInfo = updateItems[i];
			Int16 itemID = itemInfo.itemId;
			Int32 itemNum = itemInfo.stack;
			Int32 itemNumOld = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID (itemID);

			Int32 itemAddedNum = itemNum - itemNumOld;

			if (itemAddedNum != 0) 
			{	
				if (itemID < 10000) {
					TipsManager.Instance.ShowTips ((int)itemID, itemAddedNum);
				} else if(UIManager.Instance.getWindow<MainWindow>() != null)
				{
					count++;
					if(count > 20)
					{
						continue;
					}
					TipsManager.Instance.ShowItemMoveToPack(itemID,UIManager.Instance.getWindow<MainWindow>().transform,4f);
				}

			}
		}

		// Every entry in updateEquips animates while MainWindow is open, without the
		// already-in-bag check the update handler uses; a separate counter caps these at 20.
		int countn = 0;
		for(int j = 0; j < updateEquips.Count; j++)
		{

			INFO_EQUIP itemEquip = updateEquips[j];
			if(UIManager.Instance.getWindow<MainWindow>() != null)
			{
				countn++;
				if(countn > 20)
				{
					continue;
				}
				TipsManager.Instance.ShowItemMoveToPack(itemEquip.itemId,UIManager.Instance.getWindow<MainWindow>().transform,4f);
			}
		}

		// Writes happen only after all tips: the melt total, then equipment deletes before
		// updates, then key and quality lists, then consumables.
		Singleton<GameData>.Instance.playerData.iMelt = melt;
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSmeltNum);

		Singleton<GameData>.Instance.equipBagListData.DeleteItems(itemsDelete);
		Singleton<GameData>.Instance.equipBagListData.UpdateItems(updateEquips);
		InitEquipBagKeyList();
		EquipClassify();

		//回调界面更新装备数据
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);

		Singleton<GameData>.Instance.consumeItemBagListData.UpdateItems(updateItems);
		InitConsumeItemBagKeyList();

		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackConsume);

		// One UpdateMercMedalcount event fires per updated entry that matches medalID.
		for (int i = 0; i < updateItems.Count; i++) {
			if (updateItems [i].itemId == Singleton<GameData>.Instance.medalID) {
				Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercMedalcount);
			}
		}

		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMeltUI);

		// The result window gets theAddMeltNum, the changed equipment and the merged allItems
		// list.
		UIManager.Instance.openDialogWindow<GoodsGetWindow>( ( windowJL ) => {
			windowJL.showMeltResultUI(theAddMeltNum,updateEquips,allItems);
		});

	}

    #endregion

    #region 普通打造
    //刷新
    public void SendMakeNormalGet(byte refreshSign)
	{
		// refreshSign goes into the request's refresh field unchanged.
		C2W_MAKE_NORMAL_GET info = new C2W_MAKE_NORMAL_GET ();

		info.refresh = refreshSign;

		//发送
		Network.Instance.GetMsgSender().Send<C2W_MAKE_NORMAL_GET>(info);

		Debug.Log ("zz send make normal get");
	}
	//请求打造
	public void SendMakeNormal()
	{
		// Confirms the normal make; the outcome arrives in RecvMakeNormalCallback.
		C2W_MAKE_NORMAL info = new C2W_MAKE_NORMAL ();

		//发送
		Network.Instance.GetMsgSender().Send<C2W_MAKE_NORMAL>(info);

		Debug.Log ("zz send make normal");
	}

	public void RecvMakeNormalCallback(ByteArray bytes)
	{
		W2C_MAKE_NORMAL msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAKE_NORMAL>(bytes);

		Debug.Log("zz recv make normal");

		// Only result 1 gives feedback, the sound; any other result produces no tip and no data
		// change here.
		if (msg.result == 1) 
		{
			AudioManager.Instance.PlayAudio(GameConst.UI_AUDIO_CD_SKILL);
		}
	}

	/// <summary>
	/// 请求普通打造刷新装备回调
	/// </summary>
	public void RecvMakeNormalRefreshEquipCallback(ByteArray bytes)
	{
		// The offered equipment is parsed into a new EquipBagData that is not added to the bag; it
		// only feeds the smelt window.
		W2C_MAKE_NORMAL_REFRESH_EQUIP msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAKE_NORMAL_REFRESH_EQUIP>(bytes);

		Debug.Log("zz recv make normal refresh equip data");

		//保存数据
		EquipBagData equip = new EquipBagData();
		equip.DataParse(msg.equip);
		Byte freeSign = msg.freeMakeCount;
		Int16 needDiamond = msg.needDiamond;
		Int16 cost = msg.cost;

		SmeltWindow win = UIManager.Instance.getWindow<SmeltWindow>();

		// Nothing is stored in GameData, so the offer is dropped if the smelt window is not open.
		if( win)
		{
			win.ShowMakeNormalEquip(equip, cost, freeSign, needDiamond);
		}

	}
	/// <summary>
	/// 请求普通打造刷新物品回调
	/// </summary>
	public void RecvMakeNormalRefreshItemCallback(ByteArray bytes)
	{
		W2C_MAKE_NORMAL_REFRESH_ITEM msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAKE_NORMAL_REFRESH_ITEM>(bytes);

		Debug.Log("zz recv make normal refresh item data");

		//保存数据
		Int16 itemID = msg.itemId;
		Byte freeSign = msg.freeMakeCount;
		Int16 needDiamond = msg.needDiamond;
		Int16 cost = msg.cost;

		// Same as the equipment refresh but with an item id; the offer is dropped when the smelt
		// window is closed.
		SmeltWindow win = UIManager.Instance.getWindow<SmeltWindow>();

		if( win)
		{
			win.ShowMakeNormalGoods(itemID, cost, freeSign, needDiamond);
		}

	}


	#endregion

	#region 特殊打造

	//请求刷新
	public void SendMakeSpecialRefresh()
	{
		C2W_MAKE_SPECIAL_REFRESH info = new C2W_MAKE_SPECIAL_REFRESH ();
		//发送
		Network.Instance.GetMsgSender().Send<C2W_MAKE_SPECIAL_REFRESH>(info);

		Debug.Log ("zz send make special refresh");
	}
	/// <summary>
	/// 请求特殊打造刷新回调
	/// </summary>
	public void RecvMakeSpecialRefreshCallback(ByteArray bytes)
	{
		// itemId here is a list of candidate ids sharing one cost value.
		W2C_MAKE_SPECIAL_REFRESH msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAKE_SPECIAL_REFRESH>(bytes);

		Debug.Log("zz recv make special refresh data");

		//保存数据
		List<Int16> itemID = msg.itemId;
		Int16 cost = msg.cost;

		SmeltWindow win = UIManager.Instance.getWindow<SmeltWindow>();

		if( win)
		{
			win.ShowMakeSpecial(itemID, cost);
		}

	}

	//请求打造
	public void SendMakeSpecial(Int16 itemID)
	{
		C2W_MAKE_SPECIAL info = new C2W_MAKE_SPECIAL ();

		info.itemId = itemID;

		//发送
		Network.Instance.GetMsgSender().Send<C2W_MAKE_SPECIAL>(info);

		Debug.Log ("zz send make special");
	}

	public void RecvMakeSpecialCallback(ByteArray bytes)
	{
		W2C_MAKE_SPECIAL msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAKE_SPECIAL>(bytes);

		Debug.Log("zz recv make special");

		// As with normal making, only result 1 plays the sound.
		if (msg.result == 1) 
		{
			AudioManager.Instance.PlayAudio(GameConst.UI_AUDIO_CD_SKILL);
		}
	}

	#endregion

	#region 飞升打造
	//请求刷新
	public void SendMakeSoulRefresh()
	{
		C2W_MAKE_SOUL_REFRESH info = new C2W_MAKE_SOUL_REFRESH ();

		//发送
		Network.Instance.GetMsgSender().Send<C2W_MAKE_SOUL_REFRESH>(info);

		Debug.Log ("zz send make soul refresh");
	}

	/// <summary>
	/// 请求飞升打造刷新装备回调
	/// </summary>
	public void RecvMakeSoulRefreshCallback(ByteArray bytes)
	{
		// makeCount is passed to the window with the id and cost; nothing is kept in GameData.
		W2C_MAKE_SOUL_REFRESH msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAKE_SOUL_REFRESH>(bytes);

		Debug.Log("zz recv make soul refresh data");

		//保存数据
		Int16 itemID = msg.itemId;
		Byte makeCount = msg.makeCount;
		Int16 cost = msg.cost;

		SmeltWindow win = UIManager.Instance.getWindow<SmeltWindow>();

		if( win)
		{
			win.ShowMakeSoul(itemID, cost, makeCount);
		}

	}

	//请求打造
	public void SendMakeSoul()
	{
		// Request without fields; the outcome arrives in RecvMakeSoulCallback.
		C2W_MAKE_SOUL info = new C2W_MAKE_SOUL ();

		//发送
		Network.Instance.GetMsgSender().Send<C2W_MAKE_SOUL>(info);

		Debug.Log ("zz send make soul");
	}

	public void RecvMakeSoulCallback(ByteArray bytes)
	{
		W2C_MAKE_SOUL msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAKE_SOUL>(bytes);

		Debug.Log("zz recv make soul");

		// Only result 1 plays the sound.
		if (msg.result == 1) 
		{
			AudioManager.Instance.PlayAudio(GameConst.UI_AUDIO_CD_SKILL);
		}
	}

	#endregion

	#region 道具数量更新
	/// <summary>
	/// 道具数量更新回调
	/// </summary>
	public void RecvUpdateItemNumCallback(ByteArray bytes)
	{

		// A single absolute stack for one item id, applied through updateItem rather than the
		// list-based UpdateItems.
		W2C_UPDATE_ITEM_NUM msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_UPDATE_ITEM_NUM>(bytes);

		Debug.Log("zz recv update item num");

		//保存数据
		Int16 itemID = msg.itemId;
		Int32 itemNum = msg.num;

		// No gain tip is shown on this path. The key list is rebuilt, then the goods-detail,
		// consume-pack and equip-pack events fire.
		Singleton<GameData>.Instance.consumeItemBagListData.updateItem (itemID, itemNum);
		InitConsumeItemBagKeyList();

		//物品详细界面
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateGoodsDetail);


		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackConsume);

		//装备
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);

	}

	/// <summary>
	/// 同类型最大时装套数
	/// </summary>
	public void RecvSuitMaxNumCallback(ByteArray bytes)
	{

		W2C_SUIT_MAX msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SUIT_MAX>(bytes);

		Debug.Log("zz recv suit max");

		// The old value is captured before it is overwritten so a change can be detected.
		Int32 old = Singleton<GameData>.Instance.m_iSuitMax;
		Int32 cur = msg.suitMax;
		Singleton<GameData>.Instance.m_iSuitMax = msg.suitMax;

		// UpdateGuang fires on every reply, whether or not the value changed.
		Singleton<EventManager>.Instance.TriggerEvent (EventManager.EventType.UpdateGuang);

		if(cur != old){
			// Only a changed maximum requests the current map again: 3 to 4 triggers it, 4 to 4
			// does not.
			BattleLogic.Instance.ReqChangeMap ((short)Singleton<GameData>.Instance.mapdata.CurMapID);
		}

	}

	#endregion

	#region 以下是分离的数据处理
	/// <summary>
	/// 初始化背包物品key
	/// </summary>
	public void InitEquipBagKeyList()
	{
		//初始化key值list
		Singleton<GameData> .Instance.equipBagKeyList .Clear ();
		// All three derived lists are cleared and refilled from m_equipBagListData, so they
		// reflect the dictionary at call time and must be rebuilt after any change to it.
		Singleton<GameData> .Instance.equipScoreSortKeyList .Clear ();
		Singleton<GameData> .Instance.equipWareKeyList .Clear ();

		List<EquipBagData> equipList = new List<EquipBagData> (); 
		equipList.Clear ();

		foreach (Int32 itemKey in Singleton<GameData>.Instance.equipBagListData.m_equipBagListData.Keys) 
		{
			// equipBagKeyList keeps only unequipped keys (iRoleId 0) in the dictionary's
			// enumeration order, while equipList takes every item for sorting.
			if (Singleton<GameData>.Instance.equipBagListData.m_equipBagListData [itemKey].iRoleId == 0) 
			{
				Singleton<GameData>.Instance.equipBagKeyList.Add (itemKey);
			}
			equipList.Add (Singleton<GameData>.Instance.equipBagListData.m_equipBagListData [itemKey]);
		}

		// Sort order is score descending, then level, then quality, then iUId, all descending.
		// Example: two items with score 500 and 300 give the 500 one first. If score 500 ties,
		// level 40 goes before level 35. The comparer returns 0 only for the same iUId, so the
		// tie-break on iUId has to stay last to keep the order stable between calls.
		equipList.Sort ( delegate(EquipBagData obj1, EquipBagData obj2) {
			int returnValue;
			if(obj1.iScore > obj2.iScore){
				returnValue = -1;
			} else if(obj1.iScore == obj2.iScore) {
				if(obj1.iLv > obj2.iLv){
					returnValue = -1;
				} else if(obj1.iLv == obj2.iLv) {
					if(obj1.iQuality > obj2.iQuality){
						returnValue = -1;
					} else if(obj1.iQuality == obj2.iQuality) {
						if(obj1.iUId > obj2.iUId){
							returnValue = -1;
						} else {
							returnValue = (obj1.iUId != obj2.iUId) ? 1 : 0;
						}
					} else {
						returnValue = 1;
					}
				} else {
					returnValue = 1;
				} 
			} else {
				returnValue = 1;
			}
			return returnValue;
		});
		// After sorting, unequipped keys go to equipScoreSortKeyList and equipped ones (nonzero
		// iRoleId) go to equipWareKeyList, both in sorted order. Example: items A (score 500,
		// unequipped), B (300, equipped) and C (400, unequipped) give score list A, C and ware
		// list B.
		for (int i = 0; i < equipList.Count; i++) 
		{
			EquipBagData equip = equipList [i];
			if (equip.iRoleId == 0) 
			{
				Singleton<GameData>.Instance.equipScoreSortKeyList.Add (equip.iUId);
			} 
			else 
			{
				Singleton<GameData>.Instance.equipWareKeyList.Add (equip.iUId);
			}
		}
	}

	/// <summary>
	/// 装备分类
	/// </summary>
	public void EquipClassify()
	{
		// Refills the four quality lists from equipBagKeyList, so InitEquipBagKeyList must have
		// run first. Locked items and qualities outside white to purple are left out. These lists
		// are shared with EquipSmeltClassify, so whichever ran last decides their contents.
		Singleton<GameData>.Instance.equipWhiteKeyList .Clear ();
		Singleton<GameData>.Instance.equipGreenKeyList .Clear ();
		Singleton<GameData>.Instance.equipBlueKeyList .Clear ();
		Singleton<GameData>.Instance.equipPurpleKeyList .Clear ();

		for(int i=0; i<Singleton<GameData>.Instance.equipBagKeyList .Count; i++)
		{	
			// Each key in equipBagKeyList must still be in the dictionary, which holds as long as
			// the dictionary has not changed since the last InitEquipBagKeyList.
			EquipBagData equip = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData [Singleton<GameData>.Instance.equipBagKeyList [i]];

			bool isSmeltSuit = false;

			if (equip.iLocked == 0 && !isSmeltSuit) 
			{
				switch( (ItemQualityType)equip.iQuality )
				{
				case ItemQualityType.ItemQualityType_white:
					Singleton<GameData>.Instance.equipWhiteKeyList.Add (Singleton<GameData>.Instance.equipBagKeyList [i]);
					break;
				case ItemQualityType.ItemQualityType_green:
					Singleton<GameData>.Instance.equipGreenKeyList.Add (Singleton<GameData>.Instance.equipBagKeyList [i]);
					break;
				case ItemQualityType.ItemQualityType_blue:
					Singleton<GameData>.Instance.equipBlueKeyList.Add (Singleton<GameData>.Instance.equipBagKeyList [i]);
					break;
				case ItemQualityType.ItemQualityType_purple:
					Singleton<GameData>.Instance.equipPurpleKeyList.Add (Singleton<GameData>.Instance.equipBagKeyList [i]);
					break;
				default:
					break;
				}
			}
		}
	}


    #region 装备熔炼物品分类

    //在熔炼界面默认选择装备
    public void EquipSmeltBasicChoose()
    {
        // Auto-selects up to six melt candidates, walking equipBagKeyList from its end, so the
        // last keys in that list are picked first.
        Singleton<GameData>.Instance.equipSmeltKeyList.Clear();

        for (int i = Singleton<GameData>.Instance.equipBagKeyList.Count - 1; i >= 0; i--)
        {
            EquipBagData equip = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.equipBagKeyList[i]];
            // The cap is checked before each item, so once six are chosen the method returns and
            // entries not yet visited keep their old bSmeltSign. Example: with eight unlocked
            // candidates, the last six get the flag and the first two are left untouched.
            if (Singleton<GameData>.Instance.equipSmeltKeyList.Count == 6)
            {
                return;
            }
            // Locked or equipped items are excluded and their flag cleared, keeping bSmeltSign in
            // step with equipSmeltKeyList.
            if (equip.iLocked == 0 && equip.iRoleId == 0)
            {
                Singleton<GameData>.Instance.equipSmeltKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.equipBagKeyList[i]].bSmeltSign = true;
            }
            else
            {
                Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.equipBagKeyList[i]].bSmeltSign = false;
            }
        }

    }

    //手动物品选择
    public void EquipSmeltKeyListAdd(Int32 equipID)
    {   
        // Adds only while fewer than six are selected, so a seventh call is ignored without
        // notice. The key must exist in the bag data because its flag is set through the indexer.
        if (Singleton<GameData>.Instance.equipSmeltKeyList.Count < 6)
        {
            Singleton<GameData>.Instance.equipSmeltKeyList.Add(equipID);
            Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[equipID].bSmeltSign = true;
        }
    }

    public void EquipSmeltKeyListReduce(Int32 equipID)
    {
        // Removes only the first matching entry and clears its flag; an id not in the selection
        // changes nothing.
        for (int i = 0; i < Singleton<GameData>.Instance.equipSmeltKeyList.Count; i++)
        {
            if (Singleton<GameData>.Instance.equipSmeltKeyList[i] == equipID)
            {
                Singleton<GameData>.Instance.equipSmeltKeyList.RemoveAt(i);
                Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[equipID].bSmeltSign = false;
                break;
            }
        }
    }

    /// <summary>
    /// 装备分类白绿蓝紫橙
    /// </summary>
    public void EquipSmeltClassify()
    {
        // Like EquipClassify, but it also fills the orange list and walks equipBagKeyList from the
        // end. It skips sealed items (source.isseal 1), so they never become melt candidates.
        Singleton<GameData>.Instance.equipWhiteKeyList.Clear();
        Singleton<GameData>.Instance.equipGreenKeyList.Clear();
        Singleton<GameData>.Instance.equipBlueKeyList.Clear();
        Singleton<GameData>.Instance.equipPurpleKeyList.Clear();
        Singleton<GameData>.Instance.equipOrangeKeyList.Clear();

        for (int i = Singleton<GameData>.Instance.equipBagKeyList.Count - 1; i >= 0; i--)
        {
            EquipBagData equip = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.equipBagKeyList[i]];
            if (equip.source.isseal == 1)    //封印不能熔炼
            {
                continue;
            }
            if (equip.iLocked == 0)
            {
                switch ((ItemQualityType)equip.iQuality)
                {
                case ItemQualityType.ItemQualityType_white:
                    Singleton<GameData>.Instance.equipWhiteKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                    break;
                case ItemQualityType.ItemQualityType_green:
                    Singleton<GameData>.Instance.equipGreenKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                    break;
                case ItemQualityType.ItemQualityType_blue:
                    Singleton<GameData>.Instance.equipBlueKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                    break;
                case ItemQualityType.ItemQualityType_purple:
                    Singleton<GameData>.Instance.equipPurpleKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                    break;
                case ItemQualityType.ItemQualityType_orange:
                    Singleton<GameData>.Instance.equipOrangeKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                    break;
                default:
                    break;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 初始化消耗道具背包keylist
    /// </summary>
    public void InitConsumeItemBagKeyList()
	{
		//初始化key值list
		Singleton<GameData> .Instance.consumeItemBagKeyList .Clear ();

		// Copies every consumable key in enumeration order, with no filtering or sorting.
		foreach (Int32 itemKey in Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData.Keys) 
		{
			Singleton<GameData>.Instance.consumeItemBagKeyList.Add (itemKey);
		}
	}
	#endregion

}
