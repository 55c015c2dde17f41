/*
 * Decodes message 4052: a short count followed by that many INFO_SOUL records, which replace the
 * contents of souls.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_SOUL_GET : IMsgReader
	{
		public List<INFO_SOUL> souls = new List<INFO_SOUL>();

		public W2C_SOUL_GET() {}

		public void Read(ByteArray bytes)
		{
			souls.Clear();
			short soulsCount = bytes.ReadShort();
			for (int i = 0; i < soulsCount; i++)
			{
				var item = new INFO_SOUL();
				item.Read(bytes);
				souls.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4052;
		}
	}
}
