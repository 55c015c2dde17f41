/*
 * Decodes an arena challenge result: the result and show bytes, a nested INFO_ARENA, then a
 * short-prefixed reward list of INFO_AWARD.
 */
using System.Collections.Generic;
namespace LanveTo
{
    /// <summary>
    /// Arena challenge result; show 0 means the result is not displayed.
    /// </summary>
    public class W2C_CHALLENGE : IMsgReader
    {
        public byte result;
        public byte show;
        public INFO_ARENA arena;
        public List<INFO_AWARD> reward = new List<INFO_AWARD>();
        public W2C_CHALLENGE() {}
        public void Read(ByteArray bytes)
        {
            result = bytes.ReadByte();
            show = bytes.ReadByte();
            // The arena block sits between show and the reward count, so its Read must consume
            // exactly its own bytes for the rewards to decode.
            arena = new INFO_ARENA();
            arena.Read(bytes);
            short rewardCount = bytes.ReadShort();
            for (int i = 0; i < rewardCount; i++)
            {
                INFO_AWARD item = new INFO_AWARD();
                item.Read(bytes);
                reward.Add(item);
            }
        }
        public short GetProtoID()
        {
            return 4068;
        }
    }
}
