/*
 * Heartbeat request with protocol ID 505. Write adds nothing, so the message has an empty payload.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2G_PLAYER_HEARTBEAT : IMsgWriter
    {
        public C2G_PLAYER_HEARTBEAT()
        {
            
        }

        public void Write(ByteArray bytes)
        {
        }

        public short GetProtoID()
        {
            return 505;
        }
    }
}
