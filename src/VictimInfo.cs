/*
 * Panel that shows the current mine-warfare target from GameData and a button to rob it. Show
 * fills the loot, level, name and cost from mineWarfareData each time the panel opens. The rob
 * button sends the robbery request and, when it completes, opens MineWarfareWindow on tab 1.
 */
using UnityEngine;

public class VictimInfo : MonoBehaviour
{
    public UILabel GoldNum;
    public UILabel DiamondNum;
    public UILabel LV;
    public UILabel Name;
    public UIButton RobberyBtn;
    public UILabel RePrice;
    public SpriteSwitch mintype;
    
    private void Awake()
    {
        EventDelegate.Add(RobberyBtn.onClick, new EventDelegate.Callback(this.DoRobbery));
    }

    private void DoRobbery()
    {
        // Blocked during a fight, where a tip is shown instead.
        if (BattleLogic.Instance.CurrentStatus != BattleStateStatus.Fight)
        {
            Singleton<MineWarfareLogic>.Instance.ReqRob(delegate()
                                                        {
                Singleton<UIManager>.Instance.openWindow<MineWarfareWindow>(delegate(MineWarfareWindow c)
                    {
                        c.ShowTab(1);
                    });
            });
        }
        else
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Basic_1016"), R2Color.second_orange);
        }
    }

    public void Close()
    {
        base.gameObject.SetActive(false);
    }

    public void Show()
    {
        base.gameObject.SetActive(true);
        // Expected loot goes to one label by mine type: type 1 fills gold, any other type fills
        // diamonds, and the other label shows 0.
        if (Singleton<GameData>.Instance.mineWarfareData.VictimInfo.mineType == 1)
        {
            this.GoldNum.text = Utils.NumConvert(Singleton<GameData>.Instance.mineWarfareData.VictimInfo.lootExpect, 0);
            this.DiamondNum.text = "0";
        }
        else
        {
            this.GoldNum.text = "0";
            this.DiamondNum.text = Utils.NumConvert(Singleton<GameData>.Instance.mineWarfareData.VictimInfo.lootExpect, 0);
        }
        
        mintype.ChangeSprite(Singleton<GameData>.Instance.mineWarfareData.VictimInfo.mineType);
        this.LV.text = LanguageRead.TextById("Basic_302") +  Singleton<GameData>.Instance.mineWarfareData.VictimInfo.lv;
        this.Name.text = Singleton<GameData>.Instance.mineWarfareData.VictimInfo.name;
        // The cost is read from RobberInfo, not from the victim data.
        this.RePrice.text = Utils.NumConvert(Singleton<GameData>.Instance.mineWarfareData.RobberInfo.curCost, 0);
    }
}
