/*
 * Reads a short count followed by that many INFO_MERCENARY_ROLE_BOOST records into boosts, which
 * is cleared first so repeated Read calls do not accumulate.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_MERCENARY_ROLE_BOOST : IMsgReader
	{
		public List<INFO_MERCENARY_ROLE_BOOST> boosts = new List<INFO_MERCENARY_ROLE_BOOST>();

		public W2C_MERCENARY_ROLE_BOOST() {}

		public void Read(ByteArray bytes)
		{
			boosts.Clear();
			short boostsCount = bytes.ReadShort();
			for (int i = 0; i < boostsCount; i++)
			{
				var item = new INFO_MERCENARY_ROLE_BOOST();
				item.Read(bytes);
				boosts.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4106;
		}
	}
}
