/*
 * Reads one INFO_EQUIP; the instance from the field initializer is replaced on every Read.
 */
namespace LanveTo
{
	public class W2C_GEM_OFF : IMsgReader
	{
		public INFO_EQUIP equip = new INFO_EQUIP();

		public W2C_GEM_OFF() {}

		public void Read(ByteArray bytes)
		{
			equip = new INFO_EQUIP();
			equip.Read(bytes);
		}

		public short GetProtoID()
		{
			return 4044;
		}
	}
}
