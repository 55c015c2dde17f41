/*
 * Reads floorId as a short, three bytes leftCnt, lostCnt and buyCnt, an int atyTime, then a short
 * count and that many INFO_SKILL_ITEM records into skills.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_HELL_INFO : IMsgReader
	{
		public short floorId;
		public byte leftCnt;
		public byte lostCnt;
		public byte buyCnt;
		public int atyTime;
		public List<INFO_SKILL_ITEM> skills = new List<INFO_SKILL_ITEM>();

		public W2C_HELL_INFO() {}

		public void Read(ByteArray bytes)
		{
			floorId = bytes.ReadShort();
			leftCnt = bytes.ReadByte();
			// lostCnt is a single byte here, so it holds 0 to 255, unlike the short lostCnt of the
			// fight result message.
			lostCnt = bytes.ReadByte();
			buyCnt = bytes.ReadByte();
			atyTime = bytes.ReadInt();
			skills.Clear();
			short skillsCount = bytes.ReadShort();
			for (int i = 0; i < skillsCount; i++)
			{
				var item = new INFO_SKILL_ITEM();
				item.Read(bytes);
				skills.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4144;
		}
	}
}
