/*
 * Check-in rewards for one calendar day, keyed by month and day.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgCheckInMonth: R2ConfigBase<int, R2CfgCheckInMonth>{
		/// <summary>
		/// For example, the 5th of March gives 3*100+5 = 305.
		/// </summary>
		[ProtoMember(1)]
		public int key; //月*100+日
		[ProtoMember(2)]
		public List<string> reward; //奖励(itemId,count)
	}
}
