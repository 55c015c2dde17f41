/*
 * Decodes message 4024: a short viplv followed by an int vipexpr.
 */
namespace LanveTo
{
	public class W2C_VIP_EXPR_UPDATE : IMsgReader
	{
		public short viplv;
		public int vipexpr;

		public W2C_VIP_EXPR_UPDATE() {}

		public void Read(ByteArray bytes)
		{
			viplv = bytes.ReadShort();
			vipexpr = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4024;
		}
	}
}
