/*
 * Decodes the end of a battle: a win byte, then a short-prefixed list of INFO_RESOURCE awards. A
 * count of zero or less leaves awards empty.
 */
using System.Collections.Generic;
namespace LanveTo
{
    public class W2C_BATTLE_TAIL : IMsgReader
    {
        public byte isWin;
        public List<INFO_RESOURCE> awards = new List<INFO_RESOURCE>();
        public W2C_BATTLE_TAIL() {}
        public void Read(ByteArray bytes)
        {
            isWin = bytes.ReadByte();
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
            return 4033;
        }
    }
}
