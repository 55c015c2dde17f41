using System.Collections.Generic;

namespace LanveTo
{
	/// <summary>
	/// The heaven runs of the day (free and for diamonds, used of their totals), the diamonds gained
	/// there today, and the drops of the last run.
	/// </summary>
	public class W2C_HEAVEN_INFO : IMsgReader
	{
		public byte heavenFree;
		public byte totalFree;
		public byte heavenDiamond;
		public byte totalDiamond;
		public int diamond;
		public List<INFO_FEATHER_DROP> drops = new List<INFO_FEATHER_DROP>();

		public W2C_HEAVEN_INFO() {}

		public void Read(ByteArray bytes)
		{
			heavenFree = bytes.ReadByte();
			totalFree = bytes.ReadByte();
			heavenDiamond = bytes.ReadByte();
			totalDiamond = bytes.ReadByte();
			diamond = bytes.ReadInt();
			drops.Clear();
			short dropsCount = bytes.ReadShort();
			for (int i = 0; i < dropsCount; i++)
			{
				var item = new INFO_FEATHER_DROP();
				item.Read(bytes);
				drops.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4161;
		}
	}
}
