/*
 * Fills an activity's tip panel by writing text into child labels that are found by name under
 * this object. UpdateInfo sets the time range and rules from the activity's config, then picks a
 * progress line according to the config's detail type. The root transform is cached in Awake, so
 * UpdateInfo has to be called after Awake.
 */
using UnityEngine;
using Assets.Scripts.R2Core;

public class ActivityTips : MonoBehaviour {

    private Transform _Root;

    void Awake()
    {
        _Root = transform;
    }

    public void UpdateInfo(OPActivityItemData activityInfo,int num)
    {
        // Both times go through Utils.SecondToDayMonth and are inserted into the "coo_1_6"
        // template.
        string time = LanguageRead.TextById("coo_1_6", Utils.SecondToDayMonth(activityInfo.beginTime), Utils.SecondToDayMonth(activityInfo.endTime));
        U3DUtils.ChangeLabelTex(_Root, "TimeLab", time);
        string Rules = LanguageRead.TextById(activityInfo.cfgData.content);
        U3DUtils.ChangeLabelTex(_Root, "RulesLab", Rules);

        // A detail type id with no matching case reaches default and leaves NumLab unchanged.
        ActivityDetailType type = (ActivityDetailType)activityInfo.cfgData.detailTypeId;
        switch (type)
        {
            case ActivityDetailType.Rebate:
                U3DUtils.ChangeLabelTex(_Root, "NumLab", LanguageRead.TextById("coo_1_8",activityInfo.curProgress));
                break;
            case ActivityDetailType.CostValue:
                U3DUtils.ChangeLabelTex(_Root, "NumLab", LanguageRead.TextById("coo_1_9", activityInfo.curProgress));
                break;
            case ActivityDetailType.CostNum:
                // The num argument is only used by the CostNum and Week texts.
                U3DUtils.ChangeLabelTex(_Root, "NumLab", LanguageRead.TextById("coo_1_10", activityInfo.curProgress,num));
                break;
            case ActivityDetailType.Week:
                U3DUtils.ChangeLabelTex(_Root, "NumLab", LanguageRead.TextById("coo_1_11", activityInfo.curProgress, num));
                break;
            case ActivityDetailType.RechargeSign:
                // Two "a/b" pairs are built here. For example, curProgress 3 with para1 7 gives
                // "3/7", and para2 1 with para3 2 gives "1/2".
                U3DUtils.ChangeLabelTex(_Root, "NumLab", LanguageRead.TextById("coo_1_77", activityInfo.curProgress + "/" + activityInfo.para1, activityInfo.para2 + "/" + activityInfo.para3));
                break;
            case ActivityDetailType.Mercenary:
                U3DUtils.ChangeLabelTex(_Root, "NumLab", LanguageRead.TextById("coo_1_78", activityInfo.curProgress));
                break;
            // LVRank and PVPRank use the same text key with the current progress.
            case ActivityDetailType.LVRank:
                U3DUtils.ChangeLabelTex(_Root, "NumLab", LanguageRead.TextById("coo_1_112", activityInfo.curProgress));
                break;
            case ActivityDetailType.PVPRank:
                U3DUtils.ChangeLabelTex(_Root, "NumLab", LanguageRead.TextById("coo_1_112", activityInfo.curProgress));
                break;
            default:
                break;
        }
    }
}
