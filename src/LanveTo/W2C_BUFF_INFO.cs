namespace LanveTo
{
    /// <summary>
    /// The player's active buffs. The client only keeps the message (PlayerData.buffInfo) and reads
    /// none of its contents, so no payload is decoded; the packet length frames it, so unread bytes
    /// do not disturb the next message.
    /// </summary>
    public class W2C_BUFF_INFO : IMsgReader
    {
        public W2C_BUFF_INFO() {}
        public void Read(ByteArray bytes)
        {
        }
        public short GetProtoID()
        {
            return 4180;
        }
    }
}
