/*
 * Decodes message 4118: three win shorts followed by one INFO_VALLEY_ROUND_INFO, created anew on
 * each read; W2C_VALLEY_INFO reads the same record type as a list.
 */
namespace LanveTo
{
	public class W2C_VALLEY_ROUND_INFO : IMsgReader
	{
		public short Win;
		public short ligthWin;
		public short darkWin;
		public INFO_VALLEY_ROUND_INFO roundInfo = new INFO_VALLEY_ROUND_INFO();

		public W2C_VALLEY_ROUND_INFO() {}

		public void Read(ByteArray bytes)
		{
			Win = bytes.ReadShort();
			ligthWin = bytes.ReadShort();
			darkWin = bytes.ReadShort();
			roundInfo = new INFO_VALLEY_ROUND_INFO();
			roundInfo.Read(bytes);
		}

		public short GetProtoID()
		{
			return 4118;
		}
	}
}
