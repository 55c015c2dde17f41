/*
 * Reports a successful account bind with two one-byte codes, setType then bindType, under protocol
 * ID 1019. The field comments list what each code means.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_ACCOUNT_BIND_SUCCESS : IMsgWriter
    {
        //1-冒险家 2-战士
        public byte setType;
        //1-facebook 2-google 3-游客
        public byte bindType;
        public C2W_ACCOUNT_BIND_SUCCESS()
        {
            
        }

        public void Write(ByteArray bytes)
        {
            bytes.WriteByte(setType);
            bytes.WriteByte(bindType);
        }

        public short GetProtoID()
        {
            return 1019;
        }
    }
}
