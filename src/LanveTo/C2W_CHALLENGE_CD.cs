/*
 * Challenge cooldown request with protocol ID 1056 and no payload written by Write.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_CHALLENGE_CD : IMsgWriter
    {
        public C2W_CHALLENGE_CD()
        {
            
        }

        public void Write(ByteArray bytes)
        {
        }

        public short GetProtoID()
        {
            return 1056;
        }
    }
}
