using System.Collections.Generic;

namespace LanveTo
{
	/// <summary>
	/// The wing: its level, each of its ten parts' refine sign at this level (0 not refined yet), and
	/// the attributes it gives.
	/// </summary>
	public class W2C_WING_INFO : IMsgReader
	{
		public short lv;
		public List<byte> refineSigns = new List<byte>();
		public List<INFO_ATTR> attrs = new List<INFO_ATTR>();

		public W2C_WING_INFO() {}

		public void Read(ByteArray bytes)
		{
			lv = bytes.ReadShort();
			refineSigns.Clear();
			short refineSignsCount = bytes.ReadShort();
			for (int i = 0; i < refineSignsCount; i++)
				refineSigns.Add(bytes.ReadByte());
			attrs.Clear();
			short attrsCount = bytes.ReadShort();
			for (int i = 0; i < attrsCount; i++)
			{
				var item = new INFO_ATTR();
				item.Read(bytes);
				attrs.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4156;
		}
	}
}
