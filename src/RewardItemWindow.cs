using UnityEngine;

/// <summary>
/// Shows what a lucky draw (turnplate, fruit machine, diamond pool) gave: the item and its count,
/// under a normal (1) or jackpot (2) title.
/// </summary>
public class RewardItemWindow : WindowBase
{
    public RewardItem rewardItem;
    public SpriteSwitch title;

    /// <summary>Runs once when the window goes away.</summary>
    public System.Action onDestoryAction;

    public void UpdateWindow(int itemId, int num)
    {
        rewardItem.UpdateInfo(itemId, num, true);
    }

    public void SetRewardTitle(int type)
    {
        title.ChangeSprite(type);
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        if (go.name == "CloseBtn")
            Singleton<UIManager>.Instance.removeWindow(this);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        if (onDestoryAction != null)
            onDestoryAction();
        onDestoryAction = null;
    }
}
