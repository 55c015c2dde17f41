/*
 * Reads an equipment-bag update: a short op, then a short count and that many INFO_EQUIP records,
 * each built fresh and filled by its own Read from the same stream.
 */
using System.Collections.Generic;
namespace LanveTo
{
    public class W2C_EQUIP_BAG_UPDATE : IMsgReader
    {
        public short op;
        public List<INFO_EQUIP> upArray = new List<INFO_EQUIP>();
        public W2C_EQUIP_BAG_UPDATE() {}
        public void Read(ByteArray bytes)
        {
            // op comes before the count, so the two reads must stay in this order to match the
            // body's layout.
            op = bytes.ReadShort();
            short upArrayCount = bytes.ReadShort();
            for (int i = 0; i < upArrayCount; i++)
            {
                INFO_EQUIP item = new INFO_EQUIP();
                item.Read(bytes);
                upArray.Add(item);
            }
        }
        public short GetProtoID()
        {
            return 4008;
        }
    }
}
