/*
 * Message 1035: Write appends times as a short, then allies and then enermies, each as a short
 * count followed by every entry's own Write. The lists are written back to back, so a reader must
 * consume every ally before it reaches the enermies count. Every entry in both lists must be
 * non-null.
 */
using System.Collections.Generic;
namespace LanveTo
{

public class C2W_SIM_BATTLE : IMsgWriter
{
    public short times;
    public List<INFO_SIM_BATTLE_OBJ> allies = new List<INFO_SIM_BATTLE_OBJ>();
    public List<INFO_SIM_BATTLE_OBJ> enermies = new List<INFO_SIM_BATTLE_OBJ>();
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort(times);
        bytes.WriteShort((short)allies.Count);
        for (int i_allies = 0; i_allies < allies.Count; i_allies++)
        {
            allies[i_allies].Write(bytes);
        }
        bytes.WriteShort((short)enermies.Count);
        for (int i_enermies = 0; i_enermies < enermies.Count; i_enermies++)
        {
            enermies[i_enermies].Write(bytes);
        }
        
    }
    public short GetProtoID()
    {
        return 1035;
    }
}

}
