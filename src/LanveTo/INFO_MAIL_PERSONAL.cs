/*
 * Holds one personal mail entry of eleven fields and round-trips it through a ByteArray, mixing
 * ints, a short, bytes and two strings. Read and Write list the fields in identical order, and
 * nothing else marks where one field ends and the next begins.
 */
using UnityEngine;
namespace LanveTo
{
    public class INFO_MAIL_PERSONAL : IMsgReader,IMsgWriter
    {
        public int mailId;
        public short lv;
        public byte career;
        public byte hero;
        public byte sex;
        public byte mailType;
        public int fromId;
        public string fromName;
        public string content;
        public int time;
        public byte status;
        public INFO_MAIL_PERSONAL(){}
        public void Read( ByteArray bytes)
        {
            mailId= bytes.ReadInt();
            lv= bytes.ReadShort();
            career= bytes.ReadByte();
            hero= bytes.ReadByte();
            sex= bytes.ReadByte();
            mailType= bytes.ReadByte();
            fromId= bytes.ReadInt();
            // fromName and content go through ReadString, so time and status are read only after
            // both strings have been consumed.
            fromName= bytes.ReadString();
            content= bytes.ReadString();
            time= bytes.ReadInt();
            status= bytes.ReadByte();
        }
        public void Write( ByteArray bytes)
        {
            bytes.WriteInt(mailId);
            bytes.WriteShort(lv);
            bytes.WriteByte(career);
            bytes.WriteByte(hero);
            bytes.WriteByte(sex);
            bytes.WriteByte(mailType);
            bytes.WriteInt(fromId);
            // fromName must stay before content, and both must sit between fromId and time, to
            // match Read.
            bytes.WriteString(fromName);
            bytes.WriteString(content);
            bytes.WriteInt(time);
            bytes.WriteByte(status);
        }
        public short GetProtoID()
        {
            return 10016;
        }
    }
}
