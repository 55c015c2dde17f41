/*
 * Incoming message, protocol ID 4192, that reads a short count and then that many INFO_AWARD
 * records, each parsing itself from the same buffer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanveTo
{
	public class W2C_SHAKE_RET : IMsgReader
	{
        public List<LanveTo.INFO_AWARD> award = new List<LanveTo.INFO_AWARD>();

        public W2C_SHAKE_RET()
        {
        }

		public void Read(ByteArray bytes)
		{
            // A count of zero or less adds nothing, and each call appends to award without
            // emptying it first.
            short cnt = bytes.ReadShort();
            for (int i = 0; i < cnt; ++i)
            {
                INFO_AWARD rt = new INFO_AWARD();
                rt.Read(bytes);
                award.Add(rt);
            }
        }

		public short GetProtoID()
		{
			return 4192;
		}
	}
}
