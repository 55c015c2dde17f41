using System.Collections.Generic;

namespace LanveTo
{
    /// <summary>
    /// The player's running buffs (PlayerData.IsPlayerBuffTackEffect): the experience and coin
    /// boosts (above 0 while running) and the attribute buffs.
    /// </summary>
    public class W2C_BUFF_INFO : IMsgReader
    {
        public int expBuff;
        public int coinBuff;
        public List<INFO_BUFF_ATTR> attrBuffs = new List<INFO_BUFF_ATTR>();
        public W2C_BUFF_INFO() {}
        public void Read(ByteArray bytes)
        {
            expBuff = bytes.ReadInt();
            coinBuff = bytes.ReadInt();
            attrBuffs.Clear();
            short attrBuffsCount = bytes.ReadShort();
            for (int i = 0; i < attrBuffsCount; i++)
            {
                var item = new INFO_BUFF_ATTR();
                item.Read(bytes);
                attrBuffs.Add(item);
            }
        }
        public short GetProtoID()
        {
            return 4180;
        }
    }
}
