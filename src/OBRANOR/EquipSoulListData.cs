/*
 * Keeps the soul state of each body slot in a dictionary keyed by bodyId. InitData rebuilds it
 * from a full server list, UpdateSoul inserts or replaces one slot, and getDoubleAttrNum counts
 * slots flagged for double attributes.
 */
using System.Collections.Generic;

namespace OBRANOR
{
    public class EquipSoulListData
    {

        public Dictionary<byte, EquipSoulData> m_equipSoulListData = new Dictionary<byte, EquipSoulData>();


        public void InitData(List<LanveTo.INFO_SOUL> dataList)
        {
            if (dataList == null)
            {
                return;
            }
            // A null list keeps the old map. Otherwise the map is cleared, and Dictionary.Add
            // throws on a repeated bodyId, leaving the map partly filled.
            m_equipSoulListData.Clear();
            foreach (LanveTo.INFO_SOUL item in dataList)
            {
                EquipSoulData itemDetails = new EquipSoulData();
                itemDetails.DataParse(item);
                m_equipSoulListData.Add(item.bodyId, itemDetails);
            }
        }

        public bool IsEquipSoulByBodyId(byte bodyId)
        {
            if (m_equipSoulListData.ContainsKey(bodyId))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public void UpdateSoul(LanveTo.INFO_SOUL data)
        {
            if (data == null)
            {
                return;
            }
            EquipSoulData dataReceive = new EquipSoulData();
            dataReceive.DataParse(data);
            // An existing bodyId is overwritten with a new object, not updated in place.
            if (IsEquipSoulByBodyId(data.bodyId))
            {
                m_equipSoulListData[data.bodyId] = dataReceive;
            }
            else
            {
                this.m_equipSoulListData.Add(data.bodyId, dataReceive);
            }
        }
        public int getDoubleAttrNum()
        {
            int takeNum = 0;
            foreach (var item in m_equipSoulListData)
            {
                // Only an isDoubleAttr value of exactly 1 counts.
                if (item.Value.isDoubleAttr == 1)
                {
                    takeNum++;
                }
            }
            return takeNum;
        }
    }
   
}
