/*
 * Init finds the labels and the join button by child name, and it must run before UpdateItem. The
 * guild id from the last UpdateItem is kept, so a tap on the join button sends a join request for
 * that guild.
 */
using UnityEngine;

namespace Guilds
{
    /// <summary>
    /// One guild of the join list (GuildListGrid): level, name, members and a join button.
    /// </summary>
    public class ApplayGuildItem : MonoBehaviour
    {
        UILabel m_wName;
        UILabel m_wLv;
        UILabel m_wMemberCnt;
        /// <summary>
        /// Set only by UpdateItem. Before any update it holds the int default, 0.
        /// </summary>
        int m_iGuildId;

        public void Init()
        {
            m_wName = transform.FindChild("Name").GetComponent<UILabel>();
            m_wLv = transform.FindChild("Lv").GetComponent<UILabel>();
            m_wMemberCnt = transform.FindChild("MemberCnt").GetComponent<UILabel>();
            EventDelegate.Add(transform.FindChild("ApplyBtn").GetComponent<UIButton>().onClick, OnApply);
        }

        public void UpdateItem(int gid, int lv, string name, string memberCount)
        {
            m_iGuildId = gid;
            m_wLv.text = LanguageRead.TextById("Basic_302") + lv;
            m_wName.text = name;
            m_wMemberCnt.text = memberCount;
        }

        void OnApply()
        {
            Singleton<GuildLogic>.Instance.SendJoinGuild(m_iGuildId);
        }
    }
}
