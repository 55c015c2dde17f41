/*
 * Decodes message 4041: three round bytes, then a short-prefixed list of INFO_ATTR entries.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_REFRESH_ATTR : IMsgReader
	{
		public byte beginRound;
		public byte endRound;
		public byte totalRound;
		public List<INFO_ATTR> rdmAttrs = new List<INFO_ATTR>();

		public W2C_REFRESH_ATTR() {}

		public void Read(ByteArray bytes)
		{
			beginRound = bytes.ReadByte();
			endRound = bytes.ReadByte();
			totalRound = bytes.ReadByte();
			// The list is cleared before the count is read, so an instance read twice holds only
			// the latest attributes.
			rdmAttrs.Clear();
			short rdmAttrsCount = bytes.ReadShort();
			for (int i = 0; i < rdmAttrsCount; i++)
			{
				var item = new INFO_ATTR();
				item.Read(bytes);
				rdmAttrs.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4041;
		}
	}
}
