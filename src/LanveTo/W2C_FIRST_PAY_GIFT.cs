/*
 * Reads a state byte, then two counted lists in turn: INFO_EQUIP records into equips and INFO_ITEM
 * records into items.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_FIRST_PAY_GIFT : IMsgReader
	{
		public byte state;
		public List<INFO_EQUIP> equips = new List<INFO_EQUIP>();
		public List<INFO_ITEM> items = new List<INFO_ITEM>();

		public W2C_FIRST_PAY_GIFT() {}

		public void Read(ByteArray bytes)
		{
			state = bytes.ReadByte();
			// Clearing before each list means a reused instance holds only the latest message's
			// entries instead of appending to those from an earlier Read.
			equips.Clear();
			short equipsCount = bytes.ReadShort();
			for (int i = 0; i < equipsCount; i++)
			{
				var item = new INFO_EQUIP();
				item.Read(bytes);
				equips.Add(item);
			}
			items.Clear();
			short itemsCount = bytes.ReadShort();
			for (int i = 0; i < itemsCount; i++)
			{
				var item = new INFO_ITEM();
				item.Read(bytes);
				items.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4123;
		}
	}
}
