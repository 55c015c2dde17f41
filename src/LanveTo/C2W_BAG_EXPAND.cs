/*
 * Bag expansion request with protocol ID 1005. Its Write serializes no fields.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_BAG_EXPAND : IMsgWriter
    {
        public C2W_BAG_EXPAND()
        { }

        public void Write(ByteArray bytes)
        { }

        public short GetProtoID()
        {
            return 1005;
        }
    }
}
