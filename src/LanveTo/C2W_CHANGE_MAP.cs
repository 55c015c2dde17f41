/*
 * Map change request with ID 1006. Its payload is a single short, mapId, the same layout the
 * boss-fight request uses.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_CHANGE_MAP : IMsgWriter
    {
        //获取的图信息中的map中的key值
        public short mapId;
        
        public C2W_CHANGE_MAP()
        { }

        public void Write(ByteArray bytes)
        {
            bytes.WriteShort(mapId);
        }

        public short GetProtoID()
        {
            return 1006;
        }
    }
}
