/*
 * One round row in the valley battle list. It shows the round's result text and, when a recorded
 * battle exists, a play button that replays it in the battle window.
 */
using UnityEngine;
using LanveTo;

public class ValleyBattleItem : MonoBehaviour
{
    public UILabel Content;

    public GameObject Play;

    private ValleyRound m_info;

    private void Awake()
    {
        UIEventListener.Get(this.Play).onClick = new UIEventListener.VoidDelegate(this.OnPlayBattle);
    }

    private void OnPlayBattle(GameObject go)
    {
        if (this.m_info.BattleInfo != null)
        {
            BattleLogic.Instance.ReplayBattle(this.m_info.BattleInfo);
            Singleton<UIManager>.Instance.OpenUIWindow(UIManager.WindowID.BattleWindow);
        }
    }

    public void SetItem(ValleyRound info)
    {
        this.m_info = info;
        // A null round hides the whole row and leaves Play as it was.
        if (this.m_info == null)
        {
            base.gameObject.SetActive(false);
            return;
        }
        // Results 0 and 1 show texts naming the enemy, and 2 a text without it. Any other value
        // keeps the row's previous text, which for a pooled row can come from an earlier round.
        switch (this.m_info.ValleyInfo.result)
        {
            case 0:
                this.Content.text = LanguageRead.TextById("river1028", this.m_info.ValleyInfo.enemy);
                break;
            case 1:
                this.Content.text = LanguageRead.TextById("river1014", this.m_info.ValleyInfo.enemy);
                break;
            case 2:
                this.Content.text = LanguageRead.TextById("river1029");
                break;
        }
        if (this.m_info.BattleInfo != null)
        {
            this.Play.SetActive(true);
        }
        else
        {
            this.Play.SetActive(false);
        }
    }
}
