/*
 * Asks to switch the arena queue, sending one byte, queId, under protocol ID 1147.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_ARENA_SWAP_QUEUE : IMsgWriter
    {
        //0 战类首领 1 鬼类首领 2 咒术师 3 剑宗 4大唐铁骑
        public byte queId;
        
        public C2W_ARENA_SWAP_QUEUE()
        {
            
        }

        public void Write(ByteArray bytes)
        {
            // Sent as one byte, which holds the codes 0 to 4 listed in the field comment.
            bytes.WriteByte(queId);
        }

        public short GetProtoID()
        {
            return 1147;
        }
    }
}
