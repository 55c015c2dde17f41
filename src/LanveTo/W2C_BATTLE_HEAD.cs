/*
 * Decodes a battle's opening: the battle type and map, then two short-prefixed lists of
 * INFO_ENTITY, first the fighters and then the reserves. Both lists use the same item decoder, so
 * only their order on the wire tells them apart.
 */
using System.Collections.Generic;
namespace LanveTo
{
    /// <summary>
    /// Start of a battle: the fighters on the field and the reserves waiting to replace them.
    /// </summary>
    public class W2C_BATTLE_HEAD : IMsgReader
    {
        public byte btype;
        public short mapId;
        public List<INFO_ENTITY> objArray = new List<INFO_ENTITY>();
        public List<INFO_ENTITY> bakObjArray = new List<INFO_ENTITY>();
        public W2C_BATTLE_HEAD() {}
        public void Read(ByteArray bytes)
        {
            btype = bytes.ReadByte();
            mapId = bytes.ReadShort();
            short objArrayCount = bytes.ReadShort();
            for (int i = 0; i < objArrayCount; i++)
            {
                INFO_ENTITY item = new INFO_ENTITY();
                item.Read(bytes);
                objArray.Add(item);
            }
            // The reserve count is read only after every fighter entry has been consumed; a
            // reserve count of zero leaves bakObjArray empty.
            short bakObjArrayCount = bytes.ReadShort();
            for (int i = 0; i < bakObjArrayCount; i++)
            {
                INFO_ENTITY item = new INFO_ENTITY();
                item.Read(bytes);
                bakObjArray.Add(item);
            }
        }
        public short GetProtoID()
        {
            return 4032;
        }
    }
}
