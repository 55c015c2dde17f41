/*
 * Decodes message 4139 into targets: a short count, then that many INFO_SUITSHARD_ROBTARGET
 * records, each reading itself from the shared stream.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_SUITSHARD_RET_ROB_TARGET_INFO : IMsgReader
	{
		public List<INFO_SUITSHARD_ROBTARGET> targets = new List<INFO_SUITSHARD_ROBTARGET>();

		public W2C_SUITSHARD_RET_ROB_TARGET_INFO() {}

		public void Read(ByteArray bytes)
		{
			targets.Clear();
			short targetsCount = bytes.ReadShort();
			for (int i = 0; i < targetsCount; i++)
			{
				var item = new INFO_SUITSHARD_ROBTARGET();
				item.Read(bytes);
				targets.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4139;
		}
	}
}
