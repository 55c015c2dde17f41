/*
 * Decodes the diamond pool log as a short count followed by that many INFO_DIAMOND_POOL_LOG
 * entries, appended to atyLog in the order sent.
 */
using System.Collections.Generic;
namespace LanveTo
{
    public class W2C_DIAMOND_POOL_LOG : IMsgReader
    {
        public List<INFO_DIAMOND_POOL_LOG> atyLog = new List<INFO_DIAMOND_POOL_LOG>();
        public W2C_DIAMOND_POOL_LOG() {}
        public void Read(ByteArray bytes)
        {
            short atyLogCount = bytes.ReadShort();
            for (int i = 0; i < atyLogCount; i++)
            {
                INFO_DIAMOND_POOL_LOG item = new INFO_DIAMOND_POOL_LOG();
                item.Read(bytes);
                atyLog.Add(item);
            }
        }
        public short GetProtoID()
        {
            return 4189;
        }
    }
}
