/*
 * Opens an item tips window whose content depends on LanTextID, and passes RemoveDelegate on to it
 * when one is set.
 */
using UnityEngine;
using System;

public class WindowTipButton : MonoBehaviour {
	
    public string LanTextID;

    public int itemnum;
	
	public Action RemoveDelegate; 

	private void OnClick()
    {
        AudioManager.Instance.PlayAudio(1);
        // The rush recovery tip is not opened when RushCnt is 3, or when feature 2006 is not
        // enabled.
        if (LanTextID == "rushrecovertime")
        {
            if (Singleton<GameData>.Instance.mapdata.RushCnt == 3)                          
            {
                return;
            }
            else
            {
                if (!GameLogic.CheckFuncEnable(2006, true))
                {
                    return;
                }
            }
        }
        Singleton<UIManager>.Instance.openWindow<ItemTipsWindow>((c) =>
            {
                if (LanTextID == "exptime")
                {
                    c.ShowEXPTime();
                }
                else if (LanTextID == "rushrecovertime")
                {
                    c.ShowRushRecoverTime();
                }
                else
                {
                    c.ShowLanText(LanTextID);

                    // Only this text id also passes itemnum to ShowTipsItem.
                    if (LanTextID == "sealequip1001")
                    {
                        c.ShowTipsItem(itemnum);
                    }
                }
				if (RemoveDelegate != null)
				{
                    c.RemoveDelegate = RemoveDelegate;
				}
            });
    }
}
