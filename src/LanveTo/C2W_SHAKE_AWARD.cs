/*
 * Outgoing message, protocol ID 1214, whose body is two shorts written as itemId and then num.
 */
using UnityEngine;

namespace LanveTo
{
	public class C2W_SHAKE_AWARD : IMsgWriter
	{
		public short itemId;
		public short num;

		public C2W_SHAKE_AWARD()
		{
		}

		public void Write(ByteArray bytes)
		{
			bytes.WriteShort(this.itemId);
			bytes.WriteShort(this.num);
		}

		public short GetProtoID()
		{
			return 1214;
		}
	}
}
