/*
 * Fills one cell of the monthly check-in grid from a Reward and reports clicks back to the open
 * CheckInWindow. CheckInWindow calls ShowUI for each cell with the zero-based day index and two
 * flags: sign says whether the day is collected, and sign2 says whether it is the latest collected
 * day. ShowUI also stores the reward id and count so IconClickCallback can ask the window to show
 * tips for them.
 */
using Assets.Scripts.R2Core;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;
using UnityEngine.UI;

public class CheckInBottomItem : MonoBehaviour
{
    public UISprite icon;
    public GameObject getGo;
    public UISprite kuang;
    public GameObject kuang2;
    public UILabel numLabel;

    public UISprite bg;
    public GameObject effect;
    public GameObject jiantou;
    public GameObject effect2;
    private int m_iItemId;
    private int m_iNum;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = IconClickCallback;
    }

    public void ShowUI(Reward rewardData, int index, bool sign, bool sign2 = false)
    {
        // kuang2 is set on every call, so a reused cell loses a highlight left over from an
        // earlier day.
        kuang2.SetActive(sign2);

        icon.atlas = AtlasManager.Instance.getItemAtlas(rewardData.iRewardId);

        if (rewardData.iRewardId < 20000)
        {
            kuang.gameObject.SetActive(false);
        }
        else
        {
            kuang.gameObject.SetActive(true);
        }

        if (R2ConfigBase<int, R2CfgItem>.dataMap.ContainsKey(rewardData.iRewardId))
        {
            var itemData = R2ConfigBase<int, R2CfgItem>.dataMap.Get(rewardData.iRewardId);
            icon.spriteName = itemData.icon;

            // The quality frame sprite is only set when the frame is visible, that is for ids of
            // 20000 or more that have a config entry.
            if (kuang.gameObject.activeSelf)
            {
                kuang.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[itemData.quality];
            }
        }

        numLabel.text = "x" + Utils.NumConvert(rewardData.iRewardNum, 0);
        getGo.SetActive(sign);
        m_iItemId = rewardData.iRewardId;
        m_iNum = rewardData.iRewardNum;

        if (sign)
        {
            U3DUtils.ChangeSpriteGrey(icon, false);
        }

        // showIndex is 1-based, and the background alpha cycles through 0, 0.3, 0.6 and 1 every
        // four cells. For example, index 5 gives showIndex 6, remainder 2, so alpha is 0.3.
        int showIndex = index + 1;
        if (showIndex % 4 == 1)
        {
            bg.color = new Color(1, 1, 1, 0);
        }
        else if (showIndex % 4 == 2)
        {
            bg.color = new Color(1, 1, 1, 0.3f);
        }
        else if (showIndex % 4 == 3)
        {
            bg.color = new Color(1, 1, 1, 0.6f);
        }
        else if (showIndex % 4 == 0)
        {
            bg.color = new Color(1, 1, 1, 1);
        }

        // Every fourth cell (showIndex 4, 8, ...) shows effect instead of jiantou.
        if (showIndex % 4 == 0)
        {
            effect.SetActive(true);
            jiantou.SetActive(false);
        }
        else
        {
            effect.SetActive(false);
            jiantou.SetActive(true);
        }

        // effect2 marks the cell for the month's last day, capped at 29. With iMaxDaysMon 31 it
        // lands on index 28.
        int finalSignDay = Singleton<CheckInLogic>.Instance.checkInfo.iMaxDaysMon;
        if (finalSignDay > 29)  //最多29条奖励
        {
            finalSignDay = 29;
        }

        if (showIndex == finalSignDay)
        {
            effect2.SetActive(true);
        }
        else
        {
            effect2.SetActive(false);
        }
    }

    /// <summary>
    /// Uses the id and count saved by the latest ShowUI call; before any ShowUI call both are 0.
    /// </summary>
    public void IconClickCallback(GameObject go)
    {
        Singleton<UIManager>.Instance.getWindow<CheckInWindow>().ShowTips(m_iItemId, m_iNum);
    }
}
