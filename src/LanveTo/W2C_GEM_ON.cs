/*
 * Reads one INFO_EQUIP, building a new instance each Read instead of refilling the one created at
 * construction.
 */
namespace LanveTo
{
	public class W2C_GEM_ON : IMsgReader
	{
		public INFO_EQUIP equip = new INFO_EQUIP();

		public W2C_GEM_ON() {}

		public void Read(ByteArray bytes)
		{
			equip = new INFO_EQUIP();
			equip.Read(bytes);
		}

		public short GetProtoID()
		{
			return 4043;
		}
	}
}
