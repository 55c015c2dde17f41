/*
 * One row in the list of rob targets for a fragment. Show stores the target and the fragment id
 * and fills the portrait, level, career, name and power. It also writes a success-rate tip
 * comparing the player's power with the target's. The grab button closes the grab window and
 * requests the rob unless a fight is in progress. The head icon opens an equipment view for real
 * players only.
 */
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class SuitGrabItem : MonoBehaviour
{
    public PlayerHeadItem headItem;
    public UIButton GrabBtn;
    public UISprite icon;
    public SpriteSwitch Carrer;
    public UILabel Name;
    public UILabel Force;
    public UILabel Tips;
    public UILabel lv;
    private LanveTo.INFO_SUITSHARD_ROBTARGET mData;
    private int mfragid;

    void Awake()
    {
        EventDelegate.Add(GrabBtn.onClick, OnClickGrab);
        UIEventListener.Get(icon.gameObject).onClick = OnHeadClick;
    }

    void OnHeadClick(GameObject go)
    {
        if (mData.isRobot == 1)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Leaderboard1026"),R2Color.yellow);
            return;
        }
        Singleton<UIManager>.Instance.openDialogWindow<FriendEquipWindow>((wnd) =>
        {
            wnd.SetPlayerUID(mData.pid, 0);
        });
    }

    void OnClickGrab()
    {
        if (BattleLogic.Instance.CurrentStatus != BattleStateStatus.Fight)
        {
            // The grab window is closed before the rob request is sent.
            Singleton<UIManager>.Instance.removeWindow<SuitGrabWindow>();
            Singleton<SuitGrabLogic>.Instance.ReqRob(mfragid, mData.tid);
        }
        else
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Basic_1016"), R2Color.yellow);
        }
    }

    public void Show(int frgid, LanveTo.INFO_SUITSHARD_ROBTARGET Data)
    {
        mData = Data;
        mfragid = frgid;
        icon.spriteName = PlayerData.GetPlayerIconByCareer((int) Data.career, (int) Data.sex);
        lv.text = LanguageRead.TextById("Basic_302") + Data.lv;
        Carrer.ChangeSprite((int) Data.career);
        Name.text = Data.name;
        Force.text = Data.btScore.ToString();
        headItem.UpdateItem(Data.lv,icon.spriteName, (ENUM_CAREER)Data.career,Data.regenerateLv);
        if (Data.isRobot == 1)
        {
            // Robot targets always show a fixed 30.
            Tips.text = LanguageRead.TextById("hatred1016", "30"); ;
        }
        else
        {
            Tips.text = LanguageRead.TextById("hatred1016", getSuccessRate(Singleton<GameData>.Instance.roleData.iBtScore, Data.btScore));
        }
    }

    /// <summary>
    /// Rate = 0.6 + (target − own) / own, clamped to 0.3–0.9 and floored to a percent; e.g. own
    /// 1000 vs 1200 gives 0.8 → "80", vs 500 gives 0.1 → clamped "30".
    /// </summary>
    public string getSuccessRate(int mforce,int dforce)
    {
        float hitRate = Mathf.Clamp(0.6f + (float)(dforce - mforce) / (float)mforce, 0.3f, 0.9f);
        return Mathf.FloorToInt(hitRate * 100).ToString();
    }

}
