/*
 * Reads arena status: a 13-byte head (rank, times, buyTimes, cd as shorts, a queId byte, a
 * four-byte deadline), then a short count and that many INFO_ENEMY records in order.
 */
using System.Collections.Generic;
namespace LanveTo
{
    public class INFO_ARENA : IMsgReader
    {
        public short rank;
        public short times;
        public short buyTimes;
        public short cd;
        public byte queId;
        public int deadline;
        public List<INFO_ENEMY> enemys = new List<INFO_ENEMY>();
        public INFO_ARENA() {}
        public void Read(ByteArray bytes)
        {
            rank = bytes.ReadShort();
            times = bytes.ReadShort();
            buyTimes = bytes.ReadShort();
            cd = bytes.ReadShort();
            queId = bytes.ReadByte();
            deadline = bytes.ReadInt();
            // Each enemy reads itself from the same buffer in turn, so any mismatch in one shifts
            // every later enemy. A count of 0 leaves enemys empty.
            short enemysCount = bytes.ReadShort();
            for (int i = 0; i < enemysCount; i++)
            {
                INFO_ENEMY item = new INFO_ENEMY();
                item.Read(bytes);
                enemys.Add(item);
            }
        }
        public short GetProtoID()
        {
            return 10026;
        }
    }
}
