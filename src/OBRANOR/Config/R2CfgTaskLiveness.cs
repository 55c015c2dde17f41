using System.Collections.Generic;
using OBRANOR;

namespace OBRANOR.Config
{
    public partial class R2CfgTaskLiveness : R2ConfigBase<int, R2CfgTaskLiveness>
    {
        /// <summary>
        /// Reward entries are strings that the reward preview splits on ',' into two integers, the
        /// first and second values passed to RewardItem.UpdateInfo.
        /// </summary>
        public List<string> reward;
        /// <summary>
        /// vip1 to vip15 are picked by the player's VIP level in TaskWindow.OnShowTips; any other
        /// level shows no VIP rewards.
        /// </summary>
        public List<string> vip1;
        public List<string> vip2;
        public List<string> vip3;
        public List<string> vip4;
        public List<string> vip5;
        public List<string> vip6;
        public List<string> vip7;
        public List<string> vip8;
        public List<string> vip9;
        public List<string> vip10;
        public List<string> vip11;
        public List<string> vip12;
        public List<string> vip13;
        public List<string> vip14;
        public List<string> vip15;
    }
}
