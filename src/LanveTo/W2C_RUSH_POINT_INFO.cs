/*
 * Decodes message 4056: a byte rushCnt followed by three shorts, rushPoint, rushBuy and
 * rushBuyMax, in that order.
 */
namespace LanveTo
{
	public class W2C_RUSH_POINT_INFO : IMsgReader
	{
		public byte rushCnt;
		public short rushPoint;
		public short rushBuy;
		public short rushBuyMax;

		public W2C_RUSH_POINT_INFO() {}

		public void Read(ByteArray bytes)
		{
			rushCnt = bytes.ReadByte();
			rushPoint = bytes.ReadShort();
			rushBuy = bytes.ReadShort();
			rushBuyMax = bytes.ReadShort();
		}

		public short GetProtoID()
		{
			return 4056;
		}
	}
}
