/*
 * Represents one formation of three slots: career 1 and 2 are the fighting slots and career 3 is
 * standby. Setting queID stamps the formation index on each slot, and each slot uses it to derive
 * its role id. The formation's battle score is the sum of the slot scores.
 */
using static CommEnum;
using OBRANOR;
using LanveTo;

public class MercenaryQueueMember
{
    public MercenarySlotInfo[] SlotList = new MercenarySlotInfo[]
    {
        new MercenarySlotInfo()
        {
             career = 1,seq= ENUM_MERCENARY.MERCENARY_STATE_FIGHTING_1
        },
        new MercenarySlotInfo()
        {
             career = 2,seq= ENUM_MERCENARY.MERCENARY_STATE_FIGHTING_2
        },
        new MercenarySlotInfo()
        {
             career = 3,seq= ENUM_MERCENARY.MERCENARY_STATE_STANDBY
        }
    };
    int mqueID;
    public int queID {
        get { return mqueID; } set {
            mqueID = value;
            // The loop is fixed at 3, which matches the three slots created above. The value is
            // narrowed to a byte.
            for (int i = 0; i < 3; i++)
            {
                SlotList[i].queIdx = (byte)value;
            }
        } }
    public int queBtScore
    {
        get {
            int Btscore = 0;
            for (int i = 0; i < SlotList.Length; i++)
            {
                Btscore += SlotList[i].btScore;
            }
            return Btscore; } }
    /// <summary>
    /// Returns the slot holding the given mercenary, or null when none does. Reading Ownmercnary
    /// can itself trigger a lookup.
    /// </summary>
    public MercenarySlotInfo IsMercInQueue(int mercid)
    {
        for (int i = 0; i < SlotList.Length; i++)
        {
            MercenarySlotInfo info = SlotList[i];
            if (info.Ownmercnary != null)
            {
                if (info.Ownmercnary.InfoFrServer.mercenaryId == mercid)
                {
                    return info;
                }
            }

        }
        return null;
    }
}
