/*
 * Decodes a short count and then that many short map ids into mapArr.
 */
using System.Collections.Generic;
namespace LanveTo
{
    /// <summary>
    /// Maps whose story dialog was already shown.
    /// </summary>
    public class W2C_DRAMA_INFO : IMsgReader
    {
        public List<short> mapArr = new List<short>();
        public W2C_DRAMA_INFO() {}
        public void Read(ByteArray bytes)
        {
            // A zero or negative count leaves mapArr empty.
            short mapArrCount = bytes.ReadShort();
            for (int i = 0; i < mapArrCount; i++)
                mapArr.Add(bytes.ReadShort());
        }
        public short GetProtoID()
        {
            return 4103;
        }
    }
}
