/*
 * Reads a short count and that many INFO_EXTRA_OBJ records into extraInfo, each created fresh and
 * filled by its own Read.
 */
using System.Collections.Generic;
namespace LanveTo
{
    public class W2C_EXTRA_SKILL : IMsgReader
    {
        public List<INFO_EXTRA_OBJ> extraInfo = new List<INFO_EXTRA_OBJ>();
        public W2C_EXTRA_SKILL() {}
        public void Read(ByteArray bytes)
        {
            // The count is a short, so at most 32767 entries can be read, and a negative count
            // reads none.
            short extraInfoCount = bytes.ReadShort();
            for (int i = 0; i < extraInfoCount; i++)
            {
                INFO_EXTRA_OBJ item = new INFO_EXTRA_OBJ();
                item.Read(bytes);
                extraInfo.Add(item);
            }
        }
        public short GetProtoID()
        {
            return 4141;
        }
    }
}
