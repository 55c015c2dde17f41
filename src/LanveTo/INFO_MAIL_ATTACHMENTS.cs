/*
 * Moves an item id and count pair, both ints, through a ByteArray, with Write emitting exactly the
 * order Read consumes.
 */
using UnityEngine;
namespace LanveTo
{
    public class INFO_MAIL_ATTACHMENTS : IMsgReader,IMsgWriter
    {
        public int itemId;
        public int itemCnt;
        public INFO_MAIL_ATTACHMENTS(){}
        public void Read( ByteArray bytes)
        {
            itemId= bytes.ReadInt();
            itemCnt= bytes.ReadInt();
        }
        public void Write( ByteArray bytes)
        {
            bytes.WriteInt(itemId);
            bytes.WriteInt(itemCnt);
        }
        /// <summary>
        /// Returns 10014, distinct from the other ids shown.
        /// </summary>
        public short GetProtoID()
        {
            return 10014;
        }
    }
}
