/*
 * Decodes the equipment bag: its capacity as a short, then a short-prefixed list of INFO_EQUIP
 * entries. The entry count is read separately from capcity and is not checked against it.
 */
using System.Collections.Generic;
namespace LanveTo
{
    public class W2C_EQUIP_BAG : IMsgReader
    {
        public short capcity;
        public List<INFO_EQUIP> equips = new List<INFO_EQUIP>();
        public W2C_EQUIP_BAG() {}
        public void Read(ByteArray bytes)
        {
            capcity = bytes.ReadShort();
            short equipsCount = bytes.ReadShort();
            for (int i = 0; i < equipsCount; i++)
            {
                INFO_EQUIP item = new INFO_EQUIP();
                item.Read(bytes);
                equips.Add(item);
            }
        }
        public short GetProtoID()
        {
            return 4007;
        }
    }
}
