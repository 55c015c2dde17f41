/*
 * Shows a rating prompt whose text, reward visibility and button labels depend on the latest map
 * ID and on flags held by RatingLogic. Start calls showUI once to fill the labels. Clicking
 * CancelButton closes the window and, if the matching rate flag is still 0, opens an external page
 * and sends a rating request; ConfirmButton only closes the window. Map 6003 reads m_fbSign and
 * m_rateFB, map 3001 reads m_gpSign and m_rateGP, and any other map keeps the default texts.
 */
using UnityEngine;

public class GuidelinesPraiseWindow : WindowBase
{
    public UILabel infoLabel;
    public GameObject rewardGo;
    public UILabel rewardNumLabel;
    public GameObject leftBtn;
    public GameObject rightBtn;
    void Awake()
    {
    }
    void Start()
    {
        showUI();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        switch (go.name)
        {
            case "CancelButton":
                // The window is removed first, but the rating checks below still run in the same
                // call.
                Singleton<UIManager>.Instance.removeWindow(this);

                int mapId = Singleton<GameData>.Instance.mapdata.LatestMapID;
                if (mapId == 6003)
                {
                    // The page opens and the request is sent only while the flag is 0. The request
                    // type is 2 here and 1 for map 3001.
                    if (Singleton<RatingLogic>.Instance.m_rateFB == 0)
                    {
                        Application.OpenURL("https://www.facebook.com/examplegame");              //打开指导链接
                        Singleton<RatingLogic>.Instance.SendDoRating(2); //发送已评价请求
                    }
                }
                else if (mapId == 3001)
                {
                    if (Singleton<RatingLogic>.Instance.m_rateGP == 0)
                    {
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");              //打开指导链接
                        Singleton<RatingLogic>.Instance.SendDoRating(1); //发送已评价请求
                    }
                }
 
                break;
            case "ConfirmButton":
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
        }
    }

    public void showUI()
    {
        // These defaults stay for any other map, and for a negative sign value or a rate value
        // other than 0 or 1, because no branch below overwrites them in those cases.
        string tipInfo = "facebook1005";
        bool rewardState = false;
        string leftStr = "facebook1007";
        string rightStr = "facebook1008";
        int mapId = Singleton<GameData>.Instance.mapdata.LatestMapID;
        if (mapId == 6003)
        {
            // With sign 0 the reward is hidden. With a positive sign the reward is shown, and rate
            // 1 switches the buttons to the Basic_150 and Basic_151 texts.
            if (Singleton<RatingLogic>.Instance.m_fbSign == 0)
            {
                tipInfo = "facebook1005";
                rewardState = false;
                leftStr = "facebook1007";
                rightStr = "facebook1008";

            }
            else if (Singleton<RatingLogic>.Instance.m_fbSign > 0)
            {
                if (Singleton<RatingLogic>.Instance.m_rateFB == 0)
                {
                    tipInfo = "facebook1001";
                    rewardState = true;
                    leftStr = "facebook1007";
                    rightStr = "facebook1008";
                }
                else if (Singleton<RatingLogic>.Instance.m_rateFB == 1)
                {
                    tipInfo = "facebook1002";
                    rewardState = true;
                    leftStr = "Basic_150";
                    rightStr = "Basic_151";
                }
            }
        }
        else if (mapId == 3001)
        {
            if (Singleton<RatingLogic>.Instance.m_gpSign == 0)
            {
                tipInfo = "facebook1006";
                rewardState = false;
                leftStr = "facebook1009";
                rightStr = "facebook1008";
            }
            else if (Singleton<RatingLogic>.Instance.m_gpSign > 0)
            {
                if (Singleton<RatingLogic>.Instance.m_rateGP == 0)
                {
                    tipInfo = "facebook1003";
                    rewardState = true;
                    leftStr = "facebook1009";
                    rightStr = "facebook1008";
                }
                else if (Singleton<RatingLogic>.Instance.m_rateGP == 1)
                {
                    tipInfo = "facebook1004";
                    rewardState = true;
                    leftStr = "Basic_150";
                    rightStr = "Basic_151";
                }
            }
        }

        infoLabel.text = LanguageRead.TextById(tipInfo);
        rewardGo.SetActive(rewardState);
        // The reward count text is fixed and does not depend on any of the states above.
        rewardNumLabel.text = "x20";
        // Both buttons need a child named Label that carries a UILabel, or these lookups fail.
        UILabel leftLabel = leftBtn.transform.FindChild("Label").GetComponent<UILabel>();
        leftLabel.text = LanguageRead.TextById(leftStr);
        UILabel rightLabel = rightBtn.transform.FindChild("Label").GetComponent<UILabel>();
        rightLabel.text = LanguageRead.TextById(rightStr);
    }
}
