/*
 * Arena request with no payload. Its protocol ID, 1053, is all that identifies it.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_ARENA : IMsgWriter
    {
        public C2W_ARENA()
        {
            
        }

        public void Write(ByteArray bytes)
        {
        }

        public short GetProtoID()
        {
            return 1053;
        }
    }
}
