/*
 * Reads two shorts in fixed order, guideId first and stepId second, with no count or nested
 * record.
 */
namespace LanveTo
{
	public class W2C_GUIDE_RET_PROGRESS : IMsgReader
	{
		public short guideId;
		public short stepId;

		public W2C_GUIDE_RET_PROGRESS() {}

		public void Read(ByteArray bytes)
		{
			guideId = bytes.ReadShort();
			stepId = bytes.ReadShort();
		}

		public short GetProtoID()
		{
			return 4091;
		}
	}
}
