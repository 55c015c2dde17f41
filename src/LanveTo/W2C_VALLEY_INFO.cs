/*
 * Decodes message 4115: a state byte, an int time, two team bytes and three win shorts, then a
 * short-prefixed INFO_VALLEY_ROUND_INFO list.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_VALLEY_INFO : IMsgReader
	{
		public byte state;
		public int time;
		public byte team;
		public byte winTeam;
		public short Win;
		public short ligthWin;
		public short darkWin;
		public List<INFO_VALLEY_ROUND_INFO> roundInfo = new List<INFO_VALLEY_ROUND_INFO>();

		public W2C_VALLEY_INFO() {}

		public void Read(ByteArray bytes)
		{
			state = bytes.ReadByte();
			time = bytes.ReadInt();
			team = bytes.ReadByte();
			winTeam = bytes.ReadByte();
			Win = bytes.ReadShort();
			ligthWin = bytes.ReadShort();
			darkWin = bytes.ReadShort();
			// Cleared before reading, so a re-read instance holds only this message's rounds; a
			// count of zero or less leaves the list empty.
			roundInfo.Clear();
			short roundInfoCount = bytes.ReadShort();
			for (int i = 0; i < roundInfoCount; i++)
			{
				var item = new INFO_VALLEY_ROUND_INFO();
				item.Read(bytes);
				roundInfo.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4115;
		}
	}
}
