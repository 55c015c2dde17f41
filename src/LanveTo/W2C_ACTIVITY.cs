/*
 * Decodes the activity list: a short count followed by that many entries, each decoded by
 * INFO_ACTIVITY.Read and appended to activies in wire order.
 */
using System.Collections.Generic;
namespace LanveTo
{
    public class W2C_ACTIVITY : IMsgReader
    {
        public List<INFO_ACTIVITY> activies = new List<INFO_ACTIVITY>();
        public W2C_ACTIVITY() {}
        public void Read(ByteArray bytes)
        {
            short activiesCount = bytes.ReadShort();
            for (int i = 0; i < activiesCount; i++)
            {
                INFO_ACTIVITY item = new INFO_ACTIVITY();
                item.Read(bytes);
                activies.Add(item);
            }
        }
        public short GetProtoID()
        {
            return 4088;
        }
    }
}
