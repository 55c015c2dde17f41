using System.Collections.Generic;
using OBRANOR;

namespace OBRANOR.Config
{
    public partial class R2CfgTaskLiveness : R2ConfigBase<int, R2CfgTaskLiveness>
    {
        // The fields are declared once, with their proto members, in R2CfgPredefine.cs.
        // reward: entries are strings that the reward preview splits on ',' into two integers, the
        // first and second values passed to RewardItem.UpdateInfo.
        // vip1 to vip15 are picked by the player's VIP level in TaskWindow.OnShowTips; any other
        // level shows no VIP rewards.
    }
}
