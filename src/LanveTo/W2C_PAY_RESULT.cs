/*
 * Decodes message 4108: a result byte, the order id string, then an int, in that order.
 */
namespace LanveTo
{
	public class W2C_PAY_RESULT : IMsgReader
	{
		public byte result;
		public string orderID;
		public int diamond;

		public W2C_PAY_RESULT() {}

		public void Read(ByteArray bytes)
		{
			result = bytes.ReadByte();
			orderID = bytes.ReadString();
			diamond = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4108;
		}
	}
}
