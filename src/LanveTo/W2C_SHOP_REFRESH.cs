/*
 * Decodes message 4078: three bytes, two ints (money, luck), then a short count and that many
 * INFO_SHOP_ITEM records.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_SHOP_REFRESH : IMsgReader
	{
		public byte ShopType;
		public byte refreshTimes;
		public byte moneyType;
		public int money;
		public int luck;
		public List<INFO_SHOP_ITEM> items = new List<INFO_SHOP_ITEM>();

		public W2C_SHOP_REFRESH() {}

		public void Read(ByteArray bytes)
		{
			ShopType = bytes.ReadByte();
			refreshTimes = bytes.ReadByte();
			moneyType = bytes.ReadByte();
			money = bytes.ReadInt();
			luck = bytes.ReadInt();
			// Clearing first makes each read replace the item list rather than append to it.
			items.Clear();
			short itemsCount = bytes.ReadShort();
			for (int i = 0; i < itemsCount; i++)
			{
				var item = new INFO_SHOP_ITEM();
				item.Read(bytes);
				items.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4078;
		}
	}
}
