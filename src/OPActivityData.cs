/*
 * Keeps the client's set of limited-time activities from W2C_LIMIT_ACTIVITY messages.
 * UpdateOpActivityList inserts or refreshes the entry for the message's id and updates a countdown
 * whose callbacks tick that entry's deadLine. It also records the id under the activity type read
 * from its R2CfgActivity row. Lookups go by id through OpActivityList or by type through
 * OpIdsByType, and DeleteExpireActivity empties both.
 */
using System;
using System.Collections.Generic;
using LanveTo;
using OBRANOR.Config;

public class OPActivityItemData
{
    public short id;
    public int curProgress;
    public CommEnum.ENUM_ATYTASK state;
    public int beginTime;
    public int endTime;
    public int deadLine;
    public int para1;
    public int para2;
    public int para3;
    public R2CfgActivity cfgData;

    public List<INFO_ACTIVITY_SUB_TASK> subList = new List<INFO_ACTIVITY_SUB_TASK>();
    public List<INFO_ACTIVITY_ITEM> itemList = new List<INFO_ACTIVITY_ITEM>();
    public W2C_LIMIT_ACTIVITY datasource;
    /// <summary>
    /// Tick callback for the countdown registered in UpdateOpActivityList; each tick lowers
    /// deadLine by one.
    /// </summary>
    public void OnCDTimer()
    {
        deadLine--;
    }
    public void EndTimer()
    {
        deadLine = 0;
    }
}


public class OPActivityData {

    public Dictionary<short, OPActivityItemData> OpActivityList = new Dictionary<short, OPActivityItemData>();
    public Dictionary<ActivityType, List<short>> OpIdsByType = new Dictionary<ActivityType, List<short>>();
    /// <summary>
    /// Exposes the same dictionary as OpActivityList. Assigning it replaces that field but leaves
    /// OpIdsByType untouched.
    /// </summary>
    public Dictionary<short, OPActivityItemData> OpActivityList1
    {
        get
        {
            return this.OpActivityList;
        }
        set
        {
            this.OpActivityList = value;
        }
    }
    public void DeleteExpireActivity()
    {
        // Empties both indexes together, so by-id and by-type lookups stay consistent.
        OpActivityList.Clear();
        OpIdsByType.Clear();
    }

    public void UpdateOpActivityList(W2C_LIMIT_ACTIVITY activityInfo)
    {
        if (activityInfo == null)
            return;
 
        
        OPActivityItemData itemData = null;
        // A repeated id reuses the existing entry object, so references held elsewhere see the
        // refreshed values.
        if (!OpActivityList.ContainsKey(activityInfo.id))
        {
            itemData = new OPActivityItemData();
            itemData.id = activityInfo.id;
            OpActivityList.Add(activityInfo.id, itemData);
        }
        else
        {
            itemData = OpActivityList[activityInfo.id];
            itemData.id = activityInfo.id;
        }

        itemData.curProgress = activityInfo.val;
        itemData.state = (CommEnum.ENUM_ATYTASK)activityInfo.state;
        itemData.beginTime = activityInfo.beginTime;
        itemData.endTime = activityInfo.endTime;
        itemData.deadLine = activityInfo.deadline;
        // Both lists are taken from the message by reference, replacing the empty lists created
        // with the entry.
        itemData.subList = activityInfo.subTasks;
        itemData.itemList = activityInfo.taskItem;
        itemData.cfgData = R2CfgActivity.dataMap.Get(activityInfo.id);
        itemData.para1 = activityInfo.paramOne;
        itemData.para2 = activityInfo.paramTwo;
        itemData.para3 = activityInfo.paramThree;
        itemData.datasource = activityInfo;
        // The board key is built from the id (id 12 gives "OPActivity_12"), so every update of one
        // activity passes the same key.
        CountdownBoardManager.Instance.UpdateCountdownBoard("OPActivity_" + itemData.id, itemData.deadLine, itemData.OnCDTimer, itemData.EndTimer);
        

        List<short> activitys;
        // The type comes from the config row, not from the message.
        ActivityType acType = (ActivityType)itemData.cfgData.typeId;
        if (!OpIdsByType.ContainsKey(acType))
        {
            activitys = new List<short>();
            activitys.Add(itemData.id);
        }
        else
        {
            activitys = this.OpIdsByType[acType];
            // The Contains check keeps an id from being listed twice under one type. Ids leave
            // these lists only through DeleteExpireActivity.
            if (!activitys.Contains(itemData.id))
            {
                activitys.Add(itemData.id);
            }
        }
        OpIdsByType[acType] = activitys;
    }

    public OPActivityItemData GetOPActivityInfoById(short id)
    {
        OPActivityItemData entry = null;
        if (OpActivityList.ContainsKey(id))
        {
            entry = OpActivityList[id];
        }
        return entry;
    }

    public List<short> GetServerOpActivity(ActivityType acType)
    {
        if (this.OpIdsByType.ContainsKey(acType))
        {
            // Returns the stored list itself, so changes a caller makes to it change the index.
            // Returns null when no activity of that type has been recorded.
            return OpIdsByType[acType];
        }
        return null;
    }

}
