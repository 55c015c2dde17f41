/*
 * Arena challenge request with ID 1054. It writes the target's int account ID, then the short rank
 * that target held before the challenge.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_CHALLENGE : IMsgWriter
    {
        //挑战的玩家的账户ID
        public int accId;
        //挑战前，挑战玩家的竞技场排名
        public short rank;
        
        public C2W_CHALLENGE()
        {
            
        }

        public void Write(ByteArray bytes)
        {
            bytes.WriteInt(accId);
            bytes.WriteShort(rank);
        }

        public short GetProtoID()
        {
            return 1054;
        }
    }
}
