using UnityEngine;
using Assets.Scripts.R2Core;

/// <summary>
/// Wrap panel row that only forwards UpdateItem to the base class.
/// </summary>
public class KingTaskRewardItem : CustomWrapPanelItemBase 
{
    public override void UpdateItem(int index)
    {
        base.UpdateItem(index);
    }
}
