/*
 * Reads a result byte, a leftCnt byte and a short lostCnt, then a counted list of INFO_RESOURCE
 * records into a cleared awards list.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_HELL_FIGHT_RESULT : IMsgReader
	{
		public byte result;
		public byte leftCnt;
		public short lostCnt;
		public List<INFO_RESOURCE> awards = new List<INFO_RESOURCE>();

		public W2C_HELL_FIGHT_RESULT() {}

		public void Read(ByteArray bytes)
		{
			result = bytes.ReadByte();
			leftCnt = bytes.ReadByte();
			// lostCnt is a short while leftCnt is a byte; changing either width shifts every later
			// read.
			lostCnt = bytes.ReadShort();
			awards.Clear();
			short awardsCount = bytes.ReadShort();
			for (int i = 0; i < awardsCount; i++)
			{
				var item = new INFO_RESOURCE();
				item.Read(bytes);
				awards.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4145;
		}
	}
}
