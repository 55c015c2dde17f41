/*
 * Fills one wrap-panel row with a battle message and reports the row height, label bounds plus 15,
 * as itemsize.
 */
using UnityEngine;

public class BattleMsgItem : CustomWrapPanelItemBase
{
    public UILabel textLabel;
    [HideInInspector]
    public Transform mtrans;

    private void Awake()
    {
        mtrans = transform;
    }
    public override void UpdateItem(int index)
    {
        mtrans.name = index.ToString();
		if (Singleton<GameData>.Instance.chatData.ContentList.Count == 0)
			return;
		base.UpdateItem(index);
		int startIndex = Singleton<GameData>.Instance.chatData.ContentList[0].index;
		// Row indexes are absolute message indexes, so the first stored index is subtracted: if
		// the list starts at 40, row 42 reads ContentList[2].
		int realIndex = index - startIndex;
		BattleMsg msg = Singleton<GameData>.Instance.chatData.ContentList[realIndex];
        textLabel.text = ColorUtil.SetTextColor(msg.MessageText, R2Color.Level_5);
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(mtrans);
        itemsize = (int)b.size.y + 15;
    }

}
