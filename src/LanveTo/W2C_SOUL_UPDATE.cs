/*
 * Decodes message 4053 with the same layout as W2C_SOUL_ADVANCE: one INFO_SOUL, created anew on
 * each read.
 */
namespace LanveTo
{
	public class W2C_SOUL_UPDATE : IMsgReader
	{
		public INFO_SOUL soul = new INFO_SOUL();

		public W2C_SOUL_UPDATE() {}

		public void Read(ByteArray bytes)
		{
			soul = new INFO_SOUL();
			soul.Read(bytes);
		}

		public short GetProtoID()
		{
			return 4053;
		}
	}
}
