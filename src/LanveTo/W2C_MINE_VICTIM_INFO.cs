/*
 * Decodes message 4113 in this exact order: two bytes, an int, a short and a string; reordering
 * the reads shifts every later field.
 */
namespace LanveTo
{
	public class W2C_MINE_VICTIM_INFO : IMsgReader
	{
		public byte vType;
		public byte mineType;
		public int lootExpect;
		public short lv;
		public string name;

		public W2C_MINE_VICTIM_INFO() {}

		public void Read(ByteArray bytes)
		{
			vType = bytes.ReadByte();
			mineType = bytes.ReadByte();
			lootExpect = bytes.ReadInt();
			lv = bytes.ReadShort();
			name = bytes.ReadString();
		}

		public short GetProtoID()
		{
			return 4113;
		}
	}
}
