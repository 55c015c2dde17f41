/*
 * Outgoing message with no payload, identified solely by protocol ID 1213.
 */
using UnityEngine;

namespace LanveTo
{
	public class C2W_SHAKE : IMsgWriter
	{
		public C2W_SHAKE()
		{
		}

		public void Write(ByteArray bytes)
		{
		}

		public short GetProtoID()
		{
			return 1213;
		}
	}
}
