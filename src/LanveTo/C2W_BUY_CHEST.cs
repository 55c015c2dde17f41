/*
 * Chest purchase request with protocol ID 1136. Write adds no payload bytes.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_BUY_CHEST : IMsgWriter
    {
        public C2W_BUY_CHEST()
        {
            
        }

        public void Write(ByteArray bytes)
        {
        }

        public short GetProtoID()
        {
            return 1136;
        }
    }
}
