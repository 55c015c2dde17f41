/*
 * Decodes a channel's chat history: the ctype byte, then a short-prefixed list of INFO_CHAT_MSG
 * entries appended to chats in the order received. A single message carries the history of one
 * channel.
 */
using System.Collections.Generic;
namespace LanveTo
{
    public class W2C_CHAT_HISTORY : IMsgReader
    {
        public byte ctype;
        public List<INFO_CHAT_MSG> chats = new List<INFO_CHAT_MSG>();
        public W2C_CHAT_HISTORY() {}
        public void Read(ByteArray bytes)
        {
            ctype = bytes.ReadByte();
            short chatsCount = bytes.ReadShort();
            for (int i = 0; i < chatsCount; i++)
            {
                INFO_CHAT_MSG item = new INFO_CHAT_MSG();
                item.Read(bytes);
                chats.Add(item);
            }
        }
        public short GetProtoID()
        {
            return 4143;
        }
    }
}
