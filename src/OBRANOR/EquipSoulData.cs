/*
 * Holds one body slot's soul state, filled by DataParse with a field-by-field copy of a server
 * INFO_SOUL.
 */
namespace OBRANOR
{
    public class EquipSoulData
    {

        public byte bodyId
        {
            get;
            set;
        }

        public byte lv
        {
            get;
            set;
        }

        public byte reallyLv
        {
            get;
            set;
        }



        public byte isDoubleAttr
        {
            get;
            set;
        }

        public byte needBreak
        {
            get;
            set;
        }

        public void DataParse(LanveTo.INFO_SOUL data)
        {
            // A null input returns early, leaving all previous values unchanged.
            if (data == null)
            {
                return;
            }
            bodyId = data.bodyId;
            lv = data.lv;
            reallyLv = data.reallyLv;
            isDoubleAttr = data.isDoubleAttr;
            needBreak = data.needBreak;

        }
    }
}
