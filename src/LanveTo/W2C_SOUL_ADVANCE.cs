/*
 * Decodes message 4055 into one INFO_SOUL, rebuilt as a new object on every read.
 */
namespace LanveTo
{
	public class W2C_SOUL_ADVANCE : IMsgReader
	{
		public INFO_SOUL soul = new INFO_SOUL();

		public W2C_SOUL_ADVANCE() {}

		public void Read(ByteArray bytes)
		{
			soul = new INFO_SOUL();
			soul.Read(bytes);
		}

		public short GetProtoID()
		{
			return 4055;
		}
	}
}
