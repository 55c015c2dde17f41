/*
 * Decodes message 4042: an isEnd byte, then one INFO_EQUIP.
 */
namespace LanveTo
{
	public class W2C_SAVE_REFRESH_ATTR : IMsgReader
	{
		public byte isEnd;
		public INFO_EQUIP equip = new INFO_EQUIP();

		public W2C_SAVE_REFRESH_ATTR() {}

		public void Read(ByteArray bytes)
		{
			isEnd = bytes.ReadByte();
			// A new object is made on each read, so references held from earlier reads keep the
			// old data.
			equip = new INFO_EQUIP();
			equip.Read(bytes);
		}

		public short GetProtoID()
		{
			return 4042;
		}
	}
}
