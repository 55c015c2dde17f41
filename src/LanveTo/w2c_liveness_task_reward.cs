/*
 * Decodes a liveness task reward message made of two count-prefixed lists read back to back: task
 * entries first, then reward items.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_LIVENESS_TASK_REWARD : IMsgReader{
		public List<INFO_LIVENESS_TASK> taskLiveness = new List<INFO_LIVENESS_TASK>();
		public List<INFO_ITEM> rewards = new List<INFO_ITEM>();


		public W2C_LIVENESS_TASK_REWARD() {
		}
		
		public void Read(ByteArray bytes) {				
			var count = bytes.ReadShort();
			for(var i = 0; i < count; i++) {
				var _item_INFO_LIVENESS_TASK = new INFO_LIVENESS_TASK();
				_item_INFO_LIVENESS_TASK.Read(bytes);
				taskLiveness.Add(_item_INFO_LIVENESS_TASK);
			}
			// This count sits right after the last task entry, so any mismatch in the task entry's
			// Read shifts the reward list too.
			var count2 = bytes.ReadShort();
			for(var i = 0; i < count2; i++) {
				var _item_INFO_ITEM = new INFO_ITEM();
				_item_INFO_ITEM.Read(bytes);
				rewards.Add(_item_INFO_ITEM);
			}
		}
		
		public short GetProtoID() {
			return 4093; 
		}
	}
}
