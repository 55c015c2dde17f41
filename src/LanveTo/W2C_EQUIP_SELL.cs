/*
 * Reads a sale result in a fixed order: gold as a 64-bit value, melt as an int, a counted list of
 * int guids, then a counted list of INFO_ITEM records.
 */
using System.Collections.Generic;
namespace LanveTo
{
    /// <summary>
    /// Sale result: new gold and melt totals, the sold equipment guids and the changed item stacks.
    /// </summary>
    public class W2C_EQUIP_SELL : IMsgReader
    {
        public long gold;
        public int melt;
        public List<int> delArray = new List<int>();
        public List<INFO_ITEM> updateItems = new List<INFO_ITEM>();
        public W2C_EQUIP_SELL() {}
        public void Read(ByteArray bytes)
        {
            gold = bytes.ReadInt64();
            melt = bytes.ReadInt();
            // Each list has its own short count, so the second count is reached only after every
            // delArray entry has been read.
            short delArrayCount = bytes.ReadShort();
            for (int i = 0; i < delArrayCount; i++)
                delArray.Add(bytes.ReadInt());
            // A zero or negative count skips its loop, leaving updateItems without new entries
            // from this call.
            short updateItemsCount = bytes.ReadShort();
            for (int i = 0; i < updateItemsCount; i++)
            {
                INFO_ITEM item = new INFO_ITEM();
                item.Read(bytes);
                updateItems.Add(item);
            }
        }
        public short GetProtoID()
        {
            return 4085;
        }
    }
}
