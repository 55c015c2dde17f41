/*
 * Decodes message 4174: one byte into appleType, then an int into expireTime.
 */
namespace LanveTo
{
	public class W2C_PAY_APPLE_EFFECT_INFO : IMsgReader
	{
		public byte appleType;
		public int expireTime;

		public W2C_PAY_APPLE_EFFECT_INFO() {}

		public void Read(ByteArray bytes)
		{
			appleType = bytes.ReadByte();
			expireTime = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4174;
		}
	}
}
