/*
 * Outgoing message, protocol ID 1216, whose body is one short, skillId.
 */
using UnityEngine;

namespace LanveTo
{
	public class C2W_SKILL_RESET : IMsgWriter
	{
		public short skillId;

		public C2W_SKILL_RESET()
		{
		}

		public void Write(ByteArray bytes)
		{
			bytes.WriteShort(this.skillId);
		}

		public short GetProtoID()
		{
			return 1216;
		}
	}
}
