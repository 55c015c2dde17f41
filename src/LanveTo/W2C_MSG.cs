/*
 * Decodes message 4086 into notices: a short count, then that many INFO_MSG records; the list is
 * emptied first, so re-reading replaces it rather than appending.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_MSG : IMsgReader
	{
		public List<INFO_MSG> notices = new List<INFO_MSG>();

		public W2C_MSG() {}

		public void Read(ByteArray bytes)
		{
			notices.Clear();
			short noticesCount = bytes.ReadShort();
			for (int i = 0; i < noticesCount; i++)
			{
				var item = new INFO_MSG();
				item.Read(bytes);
				notices.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4086;
		}
	}
}
