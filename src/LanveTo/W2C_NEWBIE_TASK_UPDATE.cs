/*
 * Decodes message 4182 as two shorts read in order: taskId first, then doCount.
 */
namespace LanveTo
{
	public class W2C_NEWBIE_TASK_UPDATE : IMsgReader
	{
		public short taskId;
		public short doCount;

		public W2C_NEWBIE_TASK_UPDATE() {}

		public void Read(ByteArray bytes)
		{
			taskId = bytes.ReadShort();
			doCount = bytes.ReadShort();
		}

		public short GetProtoID()
		{
			return 4182;
		}
	}
}
