/*
 * Shows one king task row with its description, progress, points and completion state, and claims
 * its reward when the finish button is clicked. UpdateItem stores the task, which the click
 * handler then reads.
 */
using UnityEngine;
using Assets.Scripts.R2Core;

public class KingTaskItem : MonoBehaviour
{
    public UILabel taskLabel;
    public UILabel pointLabel;
    public GameObject finishButton;
    public GameObject finishMark;

    private LanveTo.INFO_KING_TASK info;

    void Awake()
    {
        finishButton.AddComponent < UIEventListener>().onClick = OnClickFinishButton;
    }

    /// <summary>
    /// Only state 1 sends the claim request for this task. Any other state shows a red tip.
    /// </summary>
    void OnClickFinishButton(GameObject go)
    {
        if (info.state == 1)
        {
            TaskLogic.ReqKingTaskReward(info.taskId);
        }
        else
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("kingsorder1003"), R2Color.red);
        }
    }

    public void UpdateItem(LanveTo.INFO_KING_TASK _info)
    {
        info = _info;
        OBRANOR.Config.R2CfgTaskKing taskInfo = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgTaskKing>.dataMap.Get(info.taskId);

        // When the task has no config entry, the labels and buttons keep their previous contents.
        // The info has already been stored for the click handler.
        if (taskInfo == null)
        {
            return;
        }

        // Produces text such as "description : 3/5", showing the current value over the target
        // value.
        taskLabel.text = LanguageRead.TextById(taskInfo.description) + " : " + info.curVal.ToString() + "/" + info.destVal.ToString();
        pointLabel.text = "x" + info.integral.ToString();

        // State 0 hides both controls, 1 shows the finish button, and 2 shows the finished mark.
        // Other values leave visibility unchanged.
        if (info.state == 0)
        {
            finishButton.SetActive(false);
            finishMark.SetActive(false);
        }
        else if (info.state == 1)
        {
            finishButton.SetActive(true);
            finishMark.SetActive(false);
        }
        else if (info.state == 2)
        {
            finishButton.SetActive(false);
            finishMark.SetActive(true);
        }
    }
}
