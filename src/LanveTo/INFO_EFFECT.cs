/*
 * A seven-byte effect, made of a type byte, an int value and a short round, readable and writable
 * in the same field order.
 */
namespace LanveTo
{
    public class INFO_EFFECT : IMsgReader, IMsgWriter
    {
        public byte etype;
        public int val;
        public short round;
        public INFO_EFFECT() {}
        public void Read(ByteArray bytes)
        {
            etype = bytes.ReadByte();
            val = bytes.ReadInt();
            round = bytes.ReadShort();
        }
        /// <summary>
        /// Mirrors Read byte for byte, so an effect written here reads back with the same etype,
        /// val and round.
        /// </summary>
        public void Write(ByteArray bytes)
        {
            bytes.WriteByte(etype);
            bytes.WriteInt(val);
            bytes.WriteShort(round);
        }
        public short GetProtoID()
        {
            return 10008;
        }
    }
}
