/*
 * Holds one lottery entry, a byte lType followed by two shorts, and moves it through a ByteArray
 * in the same order both ways.
 */
using UnityEngine;
namespace LanveTo
{
    public class INFO_LOTTERY_ITEM : IMsgReader,IMsgWriter
    {
        public byte lType;
        public short id;
        public short num;
        public INFO_LOTTERY_ITEM(){}
        /// <summary>
        /// Read relies on lType coming first, as Write puts it; moving it after id would misread
        /// both shorts.
        /// </summary>
        public void Read( ByteArray bytes)
        {
            lType= bytes.ReadByte();
            id= bytes.ReadShort();
            num= bytes.ReadShort();
        }
        public void Write( ByteArray bytes)
        {
            bytes.WriteByte(lType);
            bytes.WriteShort(id);
            bytes.WriteShort(num);
        }
        public short GetProtoID()
        {
            return 10037;
        }
    }
}
