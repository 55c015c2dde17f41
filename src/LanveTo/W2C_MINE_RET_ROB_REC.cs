/*
 * Decodes message 4177 into recList: a short count, then that many INFO_MINE_ROB_REC records, each
 * reading its own fields from the stream.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_MINE_RET_ROB_REC : IMsgReader
	{
		public List<INFO_MINE_ROB_REC> recList = new List<INFO_MINE_ROB_REC>();

		public W2C_MINE_RET_ROB_REC() {}

		public void Read(ByteArray bytes)
		{
			recList.Clear();
			short recListCount = bytes.ReadShort();
			for (int i = 0; i < recListCount; i++)
			{
				var item = new INFO_MINE_ROB_REC();
				item.Read(bytes);
				recList.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4177;
		}
	}
}
