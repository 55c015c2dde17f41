/*
 * Decodes the account binding state as three bytes read in order: stype, then r2, then facebook.
 */
namespace LanveTo
{
    public class W2C_ACCOUNT_BIND_STATE : IMsgReader
    {
        public byte stype;
        public byte r2;
        public byte facebook;
        public W2C_ACCOUNT_BIND_STATE() {}
        public void Read(ByteArray bytes)
        {
            stype = bytes.ReadByte();
            r2 = bytes.ReadByte();
            facebook = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 4132;
        }
    }
}
