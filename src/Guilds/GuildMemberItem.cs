/*
 * Fills one member row from the server's member record and keeps that member's player id for a
 * tap. Init must run first, because it finds the labels by child name and hooks the row's click. A
 * tap opens the member's equipment dialog, except on the player's own row.
 */
using static CommEnum;
using LanveTo;
using UnityEngine;

namespace Guilds
{
    /// <summary>
    /// One member row of the guild screen (GuildMemberListGrid): name, level, duty, fight score
    /// and whether the member is online. A tap opens the member's equipment.
    /// </summary>
    public class GuildMemberItem : MonoBehaviour
    {
        UILabel m_wName;
        UILabel m_wLv;
        UILabel m_wDuty;
        UILabel m_wScore;
        GameObject m_goOnline;
        int m_iPid;

        public void Init()
        {
            m_wName = transform.FindChild("Name").GetComponent<UILabel>();
            m_wLv = transform.FindChild("Lv").GetComponent<UILabel>();
            m_wDuty = transform.FindChild("Duty").GetComponent<UILabel>();
            m_wScore = transform.FindChild("Score").GetComponent<UILabel>();
            m_goOnline = transform.FindChild("Online").gameObject;
            UIEventListener.Get(gameObject).onClick = OnClick;
        }

        public void UpdateItem(INFO_GUILD_MEMBER_INFO info)
        {
            m_iPid = info.pid;
            m_wName.text = info.name;
            m_wLv.text = LanguageRead.TextById("Basic_302") + info.lv;
            m_wScore.text = info.btScore.ToString();
            m_wDuty.text = DutyName(info.duty);
            // Any state other than offline counts as online, so the mark shows for each value
            // except offline.
            m_goOnline.SetActive(info.state != (byte)ENUM_GUILDMEM_ST.ENUM_GUILDMEM_ST_OFFLINE);
        }

        /// <summary>
        /// Master and admin each get their own text. Any other duty value falls back to the third
        /// text.
        /// </summary>
        public static string DutyName(byte duty)
        {
            if (duty == (byte)ENUM_GUILDDUTY.ENUM_GUILDDUTY_MASTER)
                return LanguageRead.TextById("guild1065");
            if (duty == (byte)ENUM_GUILDDUTY.ENUM_GUILDDUTY_ADMIN)
                return LanguageRead.TextById("guild1067");
            return LanguageRead.TextById("guild1069");
        }

        void OnClick(GameObject go)
        {
            // Tapping the player's own row does nothing.
            if (m_iPid == Singleton<GameData>.Instance.playerData.iAccId)
                return;
            // The id is copied to a local so the dialog callback gets the id this row had at tap
            // time, even if UpdateItem runs again before the callback.
            int pid = m_iPid;
            Singleton<UIManager>.Instance.openDialogWindow<FriendEquipWindow>(w => w.SetPlayerUID(pid));
        }
    }
}
