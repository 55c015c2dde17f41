/*
 * Decodes one system mail from a ByteArray: the fixed header fields, then a short-prefixed list of
 * attachments each decoded by INFO_MAIL_ATTACHMENTS.Read, then time and status. The read order is
 * the wire layout, so the fields must be read in exactly this sequence.
 */
using System.Collections.Generic;
namespace LanveTo
{
    /// <summary>
    /// System mail. isMultiLan tells how title and content are resolved; status 0 unread, 2 attachments taken.
    /// </summary>
    public class INFO_MAIL_SYSTEM : IMsgReader
    {
        public int mailId;
        public byte mailType;
        public byte isMultiLan;
        public string title;
        public string content;
        public List<INFO_MAIL_ATTACHMENTS> attachments = new List<INFO_MAIL_ATTACHMENTS>();
        public int time;
        public byte status;
        public INFO_MAIL_SYSTEM() {}
        public void Read(ByteArray bytes)
        {
            mailId = bytes.ReadInt();
            mailType = bytes.ReadByte();
            isMultiLan = bytes.ReadByte();
            title = bytes.ReadString();
            content = bytes.ReadString();
            // The attachment count is a short, so zero or a negative value reads no attachments.
            // Each attachment consumes its own bytes before time is read.
            short attachmentsCount = bytes.ReadShort();
            for (int i = 0; i < attachmentsCount; i++)
            {
                INFO_MAIL_ATTACHMENTS item = new INFO_MAIL_ATTACHMENTS();
                item.Read(bytes);
                attachments.Add(item);
            }
            time = bytes.ReadInt();
            status = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10015;
        }
    }
}
