/*
 * Decodes a limited-activity message: nine fixed scalar fields, then two count-prefixed lists
 * (activity items followed by sub-tasks), each entry parsed by its own Read from the same buffer.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_LIMIT_ACTIVITY : IMsgReader{
		public short id = 0;
		public byte state = 0;
		public int beginTime = 0;
		public int endTime = 0;
		public int deadline = 0;
		public int val = 0;
		public int paramOne = 0;
		public int paramTwo = 0;
		public int paramThree = 0;
		public List<INFO_ACTIVITY_ITEM> taskItem = new List<INFO_ACTIVITY_ITEM>();
		public List<INFO_ACTIVITY_SUB_TASK> subTasks = new List<INFO_ACTIVITY_SUB_TASK>();


		public W2C_LIMIT_ACTIVITY() {
		}
		
		/// <summary>
		/// Field order must match the sender exactly, since each read advances the shared buffer;
		/// reordering any read would misalign every later value.
		/// </summary>
		public void Read(ByteArray bytes) {				
			id = bytes.ReadShort();
			state = bytes.ReadByte();
			beginTime = bytes.ReadInt();
			endTime = bytes.ReadInt();
			deadline = bytes.ReadInt();
			val = bytes.ReadInt();
			paramOne = bytes.ReadInt();
			paramTwo = bytes.ReadInt();
			paramThree = bytes.ReadInt();
			var count = bytes.ReadShort();
			for(var i = 0; i < count; i++) {
				var _item_INFO_ACTIVITY_ITEM = new INFO_ACTIVITY_ITEM();
				_item_INFO_ACTIVITY_ITEM.Read(bytes);
				taskItem.Add(_item_INFO_ACTIVITY_ITEM);
			}
			// The second count is read only after all item entries are consumed, so its position
			// depends on the first list being parsed fully.
			var count2 = bytes.ReadShort();
			for(var i = 0; i < count2; i++) {
				var _item_INFO_ACTIVITY_SUB_TASK = new INFO_ACTIVITY_SUB_TASK();
				_item_INFO_ACTIVITY_SUB_TASK.Read(bytes);
				subTasks.Add(_item_INFO_ACTIVITY_SUB_TASK);
			}
		}
		
		public short GetProtoID() {
			return 4114; 
		}
	}
}
