/*
 * Auto-sell info request with protocol ID 1051 and an empty payload from Write.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_AUTO_SELL_INFO : IMsgWriter
    {
        public C2W_AUTO_SELL_INFO()
        {
            
        }

        public void Write(ByteArray bytes)
        {
        }

        public short GetProtoID()
        {
            return 1051;
        }
    }
}
