/*
 * Outgoing message with no payload, identified solely by protocol ID 1218.
 */
using UnityEngine;

namespace LanveTo
{
	public class C2W_MINE_FAST : IMsgWriter
	{
		public C2W_MINE_FAST()
		{
		}

		public void Write(ByteArray bytes)
		{
		}

		public short GetProtoID()
		{
			return 1218;
		}
	}
}
