/*
 * Reads a curQueIdx byte, then a short count and that many INFO_MERCENARY_SLOT records into slots,
 * which is cleared before filling.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_MERCENARY_SLOT_LIST : IMsgReader
	{
		public byte curQueIdx;
		public List<INFO_MERCENARY_SLOT> slots = new List<INFO_MERCENARY_SLOT>();

		public W2C_MERCENARY_SLOT_LIST() {}

		public void Read(ByteArray bytes)
		{
			curQueIdx = bytes.ReadByte();
			slots.Clear();
			short slotsCount = bytes.ReadShort();
			for (int i = 0; i < slotsCount; i++)
			{
				var item = new INFO_MERCENARY_SLOT();
				item.Read(bytes);
				slots.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4058;
		}
	}
}
