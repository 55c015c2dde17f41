/*
 * Sends the boss-fight request as a single short, mapId, tagged with protocol ID 1007.
 */
using UnityEngine;

namespace LanveTo
{
    //请求打开极限挑战
    //界面．
    // 先打开这个界面再进
    // 入场景．
    public class C2W_BOSS_FIGHT : IMsgWriter
    {
        //获取的图信息中的map中的key值
        public short mapId;
        
        public C2W_BOSS_FIGHT()
        {
        }

        public void Write(ByteArray bytes)
        {
            // mapId is a short, so map keys must lie within -32768 to 32767.
            bytes.WriteShort(mapId);
        }

        public short GetProtoID()
        {
            return 1007;
        }
    }
}
