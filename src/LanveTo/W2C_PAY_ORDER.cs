/*
 * Decodes message 4107: an int product id followed by the order id string.
 */
namespace LanveTo
{
	public class W2C_PAY_ORDER : IMsgReader
	{
		public int productID;
		public string orderID;

		public W2C_PAY_ORDER() {}

		public void Read(ByteArray bytes)
		{
			productID = bytes.ReadInt();
			orderID = bytes.ReadString();
		}

		public short GetProtoID()
		{
			return 4107;
		}
	}
}
