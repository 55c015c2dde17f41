using System.Collections.Generic;

namespace LanveTo
{
	/// <summary>
	/// The feather asks of the day: those the role sent to friends (requests) and those friends sent
	/// to it (replies), each with its state (ENUM_FEATHER).
	/// </summary>
	public class W2C_FEATHER_INFO : IMsgReader
	{
		public List<INFO_REQ_FEATHER> requests = new List<INFO_REQ_FEATHER>();
		public List<INFO_REQ_FEATHER> replies = new List<INFO_REQ_FEATHER>();

		public W2C_FEATHER_INFO() {}

		public void Read(ByteArray bytes)
		{
			requests.Clear();
			short requestsCount = bytes.ReadShort();
			for (int i = 0; i < requestsCount; i++)
			{
				var item = new INFO_REQ_FEATHER();
				item.Read(bytes);
				requests.Add(item);
			}
			replies.Clear();
			short repliesCount = bytes.ReadShort();
			for (int i = 0; i < repliesCount; i++)
			{
				var item = new INFO_REQ_FEATHER();
				item.Read(bytes);
				replies.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4170;
		}
	}
}
