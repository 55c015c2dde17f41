/*
 * Decodes a boss fight outcome: a result byte, the map id as a short, then a short-prefixed list
 * of INFO_RESOURCE awards. The layout matches W2C_BATTLE_TAIL, with a map id added before the
 * awards.
 */
using System.Collections.Generic;
namespace LanveTo
{
    public class W2C_COMMON_BOSS_WIN : IMsgReader
    {
        public byte result;
        public short mapId;
        public List<INFO_RESOURCE> awards = new List<INFO_RESOURCE>();
        public W2C_COMMON_BOSS_WIN() {}
        public void Read(ByteArray bytes)
        {
            result = bytes.ReadByte();
            mapId = bytes.ReadShort();
            short awardsCount = bytes.ReadShort();
            for (int i = 0; i < awardsCount; i++)
            {
                INFO_RESOURCE item = new INFO_RESOURCE();
                item.Read(bytes);
                awards.Add(item);
            }
        }
        public short GetProtoID()
        {
            return 4131;
        }
    }
}
