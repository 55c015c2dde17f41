/*
 * Charge request with protocol ID 1074, sending the charge level as one byte. The field comment
 * gives levels 1 to 4.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_CHARGE : IMsgWriter
    {
        //1-4、充值级别
        public byte lv;
        
        public C2W_CHARGE()
        {
            
        }

        public void Write(ByteArray bytes)
        {
            bytes.WriteByte(lv);
        }

        public short GetProtoID()
        {
            return 1074;
        }
    }
}
