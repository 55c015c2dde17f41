/*
 * Outgoing message with an empty body, identified only by protocol ID 1217.
 */
using UnityEngine;

namespace LanveTo
{
	public class C2W_GUILD_NEW_MASTER : IMsgWriter
	{
		public C2W_GUILD_NEW_MASTER()
		{
		}

		public void Write(ByteArray bytes)
		{
		}

		public short GetProtoID()
		{
			return 1217;
		}
	}
}
