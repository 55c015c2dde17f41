namespace LanveTo
{
    /// <summary>
    /// The discounted offer on sale (a pay table id) and whether it was bought (charged 1).
    /// </summary>
    public class W2C_CHARGE_DISCOUNT_INFO : IMsgReader
    {
        public int productId;
        public byte charged;
        public W2C_CHARGE_DISCOUNT_INFO() {}
        public void Read(ByteArray bytes)
        {
            productId = bytes.ReadInt();
            charged = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 4062;
        }
    }
}
