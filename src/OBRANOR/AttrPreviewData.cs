/*
 * Keeps a preview list of attribute entries parsed from server INFO_ATTR data and looks up a value
 * by attribute id.
 */
using System.Collections.Generic;

namespace OBRANOR
{
    public class AttrPreviewData
    {
        public List<AttrData> attrDatas = new List<AttrData>();

        public void InitData(List<LanveTo.INFO_ATTR> dataList)
        {
            // A null list leaves the previous entries in place, while any other list replaces them
            // entirely.
            if (dataList == null)
            {
                return;
            }
            attrDatas.Clear();
            foreach (LanveTo.INFO_ATTR item in dataList)
            {
                AttrData itemDetails = new AttrData();
                itemDetails.DataParse(item);
                attrDatas.Add(itemDetails);
            }
        }
        
        /// <summary>
        /// 根据属性Id获取属性值
        /// </summary>
        public int GetAttrValById(byte id)
        {
            // Returns the value of the first entry whose iAttrId matches, or 0 when none does.
            int sum = 0;
            for (int j = 0; j < attrDatas.Count; j++)
            {
                if (attrDatas[j].iAttrId == id)
                {
                    return attrDatas[j].iAttrVal;
                }
            }
            return sum;
        }
        
    }
   
}
