/*
 * Decodes message 4149 as three consecutive bytes: rateGP, rateFB, then rtSet.
 */
namespace LanveTo
{
	public class W2C_RATING_STATE : IMsgReader
	{
		public byte rateGP;
		public byte rateFB;
		public byte rtSet;

		public W2C_RATING_STATE() {}

		public void Read(ByteArray bytes)
		{
			rateGP = bytes.ReadByte();
			rateFB = bytes.ReadByte();
			rtSet = bytes.ReadByte();
		}

		public short GetProtoID()
		{
			return 4149;
		}
	}
}
