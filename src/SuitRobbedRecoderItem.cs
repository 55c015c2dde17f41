using LanveTo;
using UnityEngine;

/// <summary>
/// One record of the suit fragments others tried to rob from the player: who, their level, when,
/// and whether the fragment was lost (rs 1) or kept.
/// </summary>
public class SuitRobbedRecoderItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel lvLabel;
    public UILabel timeLabel;
    public GameObject lostMark;
    public GameObject keptMark;

    public void Show(INFO_SUITSHARD_ROB_REC rec)
    {
        gameObject.SetActive(true);
        nameLabel.text = rec.name;
        lvLabel.text = LanguageRead.TextById("Basic_302") + rec.lv;
        timeLabel.text = string.Format("{0:dd/MM/yy HH:mm}", Singleton<TimeManager>.Instance.StampToDateTime(rec.robTime));
        lostMark.SetActive(rec.rs == 1);
        keptMark.SetActive(rec.rs != 1);
    }
}
