/*
 * Stores the server's apple info and apple effect messages on the GameData singleton. Static
 * properties derive from them whether the effect is active, whether the level gap check passes and
 * which apple type applies.
 */
namespace OBRANOR
{
    public class EXPAppleData
    {
        public LanveTo.W2C_PAY_RET_APPLE_INFO appleInfo;
        public LanveTo.W2C_PAY_APPLE_EFFECT_INFO appleEffect;
        /// <summary>
        /// 当前是否正处于有效期内
        /// </summary>
        public static bool IsAppleTakeEffect
        {
            get
            {
                if (Data.appleEffect == null)
                {
                    return false;
                }
                // The effect counts as active only while server UTC time is strictly before
                // expireTime, and as expired at or after it.
                if (Singleton<TimeManager>.Instance.GetServerTime_UTC() < Data.appleEffect.expireTime)
                {
                    return true;
                }
                return false;
            }
        }
        public static EXPAppleData Data
        {
            get
            {
                return Singleton<GameData>.Instance.expAppleData;
            }
        }

        public static bool IsInLevelGap
        {
            get
            {
                // True when avgLv exceeds the player's level by at most 10: avgLv 60 with level 52
                // gives 8 and true, while level 49 gives 11 and false. A player above avgLv always
                // passes.
                int level = EXPAppleData.Data.appleInfo.avgLv - Singleton<GameData>.Instance.playerData.iLv;
                if (level <= 10)
                {
                    return true;
                }
                return false;
            }
        }

        public static int ApplyType
        {
            get
            {
                if (!EXPAppleData.IsAppleTakeEffect)
                {
                    return 0;
                }
                if (Data.appleEffect == null)
                {
                    return 0;
                }
                return Data.appleEffect.appleType;
            }
        }
    }


}
