/*
 * Holds one activity's client-side view. InitData builds it from a server INFO_ACTIVITY record,
 * then fills in display data from the R2CfgActivity row with the same activity id. Server fields
 * are copied on every call, but titles, pictures, icons and detail type change only when that
 * config row exists.
 */
using System.Collections.Generic;
using LanveTo;
using OBRANOR.Config;

public enum ActivityDetailType
{
    /// <summary>
    /// These three take 0, 1 and 2 implicitly. The explicit Rebate = 1 restarts the count, so
    /// Rebate shares the value 1 with ADT_TEXT and CostValue shares 2 with ADT_MAX.
    /// </summary>
    ADT_IMAGE,
    ADT_TEXT,
    ADT_MAX,
    // R2CfgActivity.detailTypeId; 0 has no detail (ActivityLogic), the rest in the order of their coo_1_8.. texts.
    Rebate = 1, CostValue, CostNum, Week, RechargeSign, Mercenary, LVRank, PVPRank,
}

public class ActivityData
{
    /// <summary>
    /// Set in InitData by casting the config's detailTypeId directly, so any integer the config
    /// holds becomes this value.
    /// </summary>
    public ActivityDetailType detailType;

    public byte iActivityId
    {
        get;
        set;
    }

    public byte iActivityType
    {
        get;
        set;
    }

    public string sDetailContent
    {
        get;
        set;
    }

    public long iBeginTime
    {
        get;
        set;
    }

    public long iEndTime
    {
        get;
        set;
    }

    public int iAward
    {
        get;
        set;
    }

    public string strTitleLanID
    {
        get;
        set;
    }

    public string strContentLanID
    {
        get;
        set;
    }

    public int iPositionType
    {
        get;
        set;
    }

    public int iTypeId
    {
        get;
        set;
    }

    public string strPicture
    {
        get;
        set;
    }

    public string strLanPicture
    {
        get;
        set;
    }

    public List<int> iconList
    {
        get;
        set;
    }

    public string mainIcon
    {
        get;
        set;
    }

    /// <summary>
    /// The record last passed to InitData, kept by reference.
    /// </summary>
    public INFO_ACTIVITY datasource;

    public ActivityData()
    {

    }
    /// <summary>
    /// Looks the row up again on every read rather than caching it. Yields null when the current
    /// iActivityId has no row.
    /// </summary>
    public R2CfgActivity activityCfg
    {
        get
        {
            if (R2CfgActivity.dataMap.ContainsKey(iActivityId))
                return R2CfgActivity.dataMap.Get(iActivityId);
            return null;
        }
    }

    public void InitData(INFO_ACTIVITY data)
    {
        if (data == null)
            return;

        datasource = data;
        iActivityId = data.activityId;
        iActivityType = data.activityType;
        iBeginTime = data.beginTime;
        iEndTime = data.endTime;
        iAward = data.award;

        // Without a matching row, the config-derived properties keep what they held before, which
        // on a fresh object are their defaults.
        if (R2CfgActivity.dataMap.ContainsKey(iActivityId))
        {
            R2CfgActivity cfgActivity = R2CfgActivity.dataMap.Get(iActivityId);
            strTitleLanID = cfgActivity.lanNameID;
            sDetailContent = cfgActivity.detailContent;
            strContentLanID = cfgActivity.content;
            iPositionType = cfgActivity.position;
            iTypeId = cfgActivity.typeId;
            strPicture = cfgActivity.picture;
            strLanPicture = cfgActivity.LanPic;
            iconList = cfgActivity.icon;
            detailType = (ActivityDetailType)cfgActivity.detailTypeId;
            mainIcon = cfgActivity.MainIcon;
        }
    }
}
