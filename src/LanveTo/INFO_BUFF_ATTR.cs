namespace LanveTo
{
    /// <summary>One running attribute buff of W2C_BUFF_INFO.attrBuffs, by its attribute id.</summary>
    public class INFO_BUFF_ATTR : IMsgReader
    {
        public byte attrId;
        public INFO_BUFF_ATTR() {}
        public void Read(ByteArray bytes)
        {
            attrId = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10067;
        }
    }
}
