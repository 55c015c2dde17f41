namespace LanveTo
{
    /// <summary>
    /// The formation boost of one career (W2C_MERCENARY_ROLE_BOOST.boosts); its fields are those
    /// that MercBoost shows from a Boost.
    /// </summary>
    public class INFO_MERCENARY_ROLE_BOOST : IMsgReader
    {
        public byte career;
        public byte merCnt;
        public byte totalCount;
        public byte attrId;
        public int attrNum;
        public INFO_MERCENARY_ROLE_BOOST() {}
        public void Read(ByteArray bytes)
        {
            career = bytes.ReadByte();
            merCnt = bytes.ReadByte();
            totalCount = bytes.ReadByte();
            attrId = bytes.ReadByte();
            attrNum = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 10039;
        }
    }
}
