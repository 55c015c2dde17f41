namespace LanveTo
{
    /// <summary>
    /// A consumable stack removed from the bag. Not in ProtoID; numbered next after INFO_KING_TASK.
    /// </summary>
    public class INFO_ITEM_DEL : IMsgReader
    {
        public int itemGuid;
        public INFO_ITEM_DEL() {}
        public void Read(ByteArray bytes)
        {
            itemGuid = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 10075;
        }
    }
}
