/*
 * Challenge count request with protocol ID 1055. Write emits no payload bytes.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_CHALLENGE_TIMES : IMsgWriter
    {
        public C2W_CHALLENGE_TIMES()
        {
            
        }

        public void Write(ByteArray bytes)
        {
        }

        public short GetProtoID()
        {
            return 1055;
        }
    }
}
