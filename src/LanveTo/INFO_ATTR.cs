/*
 * A five-byte attribute pair, one byte of id then a four-byte value, readable and writable in the
 * same order.
 */
namespace LanveTo
{
    public class INFO_ATTR : IMsgReader, IMsgWriter
    {
        public byte attrId;
        public int attrVal;
        public INFO_ATTR() {}
        /// <summary>
        /// Reads exactly the bytes Write produces, so INFO_EQUIP can send its attribute lists back
        /// unchanged.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            attrId = bytes.ReadByte();
            attrVal = bytes.ReadInt();
        }
        public void Write(ByteArray bytes)
        {
            bytes.WriteByte(attrId);
            bytes.WriteInt(attrVal);
        }
        public short GetProtoID()
        {
            return 10001;
        }
    }
}
