/*
 * Outgoing message with an empty body, sent under protocol ID 1215.
 */
using UnityEngine;

namespace LanveTo
{
	public class C2W_SHAKE_GET : IMsgWriter
	{
		public C2W_SHAKE_GET()
		{
		}

		public void Write(ByteArray bytes)
		{
		}

		public short GetProtoID()
		{
			return 1215;
		}
	}
}
