/*
 * Decodes one battle round: the round number, then a short-prefixed list of actions decoded by
 * INFO_ACTION. The actions are kept in the order they were sent, so each round's actions stay in
 * sequence.
 */
using System.Collections.Generic;
namespace LanveTo
{
    public class W2C_BATTLE_ROUND : IMsgReader
    {
        public short round;
        public List<INFO_ACTION> actions = new List<INFO_ACTION>();
        public W2C_BATTLE_ROUND() {}
        public void Read(ByteArray bytes)
        {
            round = bytes.ReadShort();
            short actionsCount = bytes.ReadShort();
            for (int i = 0; i < actionsCount; i++)
            {
                INFO_ACTION item = new INFO_ACTION();
                item.Read(bytes);
                actions.Add(item);
            }
        }
        public short GetProtoID()
        {
            return 4031;
        }
    }
}
