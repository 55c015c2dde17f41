/*
 * Single shard cell inside a SuitFragmentGroup. Show stores the item config and draws its icon and
 * level. Clicking the icon opens the item detail dialog, and the button asks to rob that shard
 * from the player shown in the open FriendEquipWindow.
 */
using UnityEngine;
using OBRANOR.Config;

public class SuitFragment : MonoBehaviour
{
    public CustomLabel Lvlabel;
    public UISprite IconSprite;
    public UIButton button;
    public GameObject ClickItemGo;

    private R2CfgItem mR2cfgItem;

    private void Awake()
    {
        EventDelegate.Add(button.onClick, OnButtonClick);
        UIEventListener.Get(ClickItemGo).onClick = OnItemClick;
    }

    /// <summary>
    /// 点击碎片查看物品详情
    /// </summary>
    /// <param name="go"></param>
    private void OnItemClick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<GoodsDetailWindow>((c) =>
        {
            c.Init(GoodsStoregePos.ActivityReward, mR2cfgItem.itemID, 0);
        });
    }

    /// <summary>
    /// 抢夺碎片
    /// </summary>
    private void OnButtonClick()
    {
        if (BattleLogic.Instance.CurrentStatus != BattleStateStatus.Fight)
        {
            // Both click handlers read mR2cfgItem, so Show must have run first. Robbing is refused
            // with the Basic_1016 tip during a fight.
            Singleton<SuitGrabLogic>.Instance.ReqRobShardInfo(Singleton<UIManager>.Instance.getWindow<FriendEquipWindow>().m_iFriendID, mR2cfgItem.itemID);
        }
        else
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Basic_1016"));
        }
    }

    public void Show(R2CfgItem r2CfgItem)
    {
        mR2cfgItem = r2CfgItem;
        IconSprite.spriteName = r2CfgItem.icon;
        Lvlabel.text = LanguageRead.TextById("Basic_302") + r2CfgItem.lv;
    }
}
