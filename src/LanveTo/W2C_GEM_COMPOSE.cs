/*
 * Reads three fixed fields in order: a success byte, a short luck value and an int targetitemGuid.
 */
namespace LanveTo
{
	public class W2C_GEM_COMPOSE : IMsgReader
	{
		public byte success;
		public short luck;
		public int targetitemGuid;

		public W2C_GEM_COMPOSE() {}

		public void Read(ByteArray bytes)
		{
			success = bytes.ReadByte();
			luck = bytes.ReadShort();
			targetitemGuid = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4046;
		}
	}
}
