/*
 * Incoming message, protocol ID 4193, that reads three shorts in a fixed order: skillId, skillLv,
 * then skillSpecLv.
 */
using UnityEngine;

namespace LanveTo
{
	public class W2C_SKILL_RESET_RESULT : IMsgReader
	{
        public short skillId;
        public short skillLv;
        public short skillSpecLv;
        
        public W2C_SKILL_RESET_RESULT()
        {
        }

		public void Read(ByteArray bytes)
		{
            // These reads must stay in this order to match the byte order of the payload.
            skillId = bytes.ReadShort();
            skillLv = bytes.ReadShort();
            skillSpecLv = bytes.ReadShort();
        }

		public short GetProtoID()
		{
			return 4193;
		}
	}
}
