using UnityEngine;

namespace LanveTo
{
    public class C2W_AUTO_SELL_SET : IMsgWriter
    {
        //1开启 0关闭 等白
        public byte white;
        //1开启 0关闭 等绿
        public byte green;
        //1开启 0关闭 等蓝
        public byte blue;
        //1开启 0关闭 等紫
        public byte purple;
        public C2W_AUTO_SELL_SET()
        {
            
        }

        public void Write(ByteArray bytes)
        {
            // Four flag bytes in fixed order white, green, blue, purple; each is 1 to enable or 0
            // to disable.
            bytes.WriteByte(white);
            bytes.WriteByte(green);
            bytes.WriteByte(blue);
            bytes.WriteByte(purple);
        }

        public short GetProtoID()
        {
            return 1052;
        }
    }
}
