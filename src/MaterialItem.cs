using UnityEngine;

/// <summary>
/// One material a mercenary strengthening needs: the item as a reward slot and "held/needed"
/// beneath, red while the bag holds too few.
/// </summary>
public class MaterialItem : RewardItem
{
    public UILabel countLabel;

    public void Show(int itemId, int need)
    {
        gameObject.SetActive(true);
        UpdateInfo(itemId, -1);
        int have = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)itemId);
        countLabel.text = have + "/" + need;
        countLabel.color = have >= need ? Color.white : Color.red;
    }
}
