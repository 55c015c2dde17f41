/*
 * Activity request with protocol ID 1080. Write writes no payload, so only the ID distinguishes
 * it.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_ACTIVITY : IMsgWriter
    {
        public C2W_ACTIVITY()
        {
            
        }

        public void Write(ByteArray bytes)
        {
        }

        public short GetProtoID()
        {
            return 1080;
        }
    }
}
