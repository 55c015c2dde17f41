/*
 * Reads an op byte and then one INFO_FRIEND_ITEM; Read swaps in a new info object, so earlier
 * references keep the old data.
 */
namespace LanveTo
{
	public class W2C_FRIEND_SINGLE_INFO : IMsgReader
	{
		public byte op;
		public INFO_FRIEND_ITEM info = new INFO_FRIEND_ITEM();

		public W2C_FRIEND_SINGLE_INFO() {}

		public void Read(ByteArray bytes)
		{
			op = bytes.ReadByte();
			info = new INFO_FRIEND_ITEM();
			info.Read(bytes);
		}

		public short GetProtoID()
		{
			return 4074;
		}
	}
}
