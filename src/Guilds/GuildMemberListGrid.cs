/*
 * Keeps a grid of guild member rows in step with the shared member list, in the same way as the
 * guild list grid. OnInit finds the grid, the member row template and the UIGrid, and SetupData
 * builds all rows on the first call and later updates, trims or extends them to match the list
 * count.
 */
using System.Collections.Generic;
using LanveTo;
using UnityEngine;

namespace Guilds
{
    public class GuildMemberListGrid
    {
        Transform m_transRoot;
        Transform m_transGrid;
        GameObject m_goMemberItemTemplate;

        List<GuildMemberItem> m_lItems;

        UIGrid m_wGrid;

        public void OnInit(Transform root)
        {
            m_lItems = new List<GuildMemberItem>();

            m_transRoot = root;
            m_transGrid = root.FindChild("Grid");
            m_goMemberItemTemplate = m_transGrid.FindChild("MemberStateItem").gameObject;
            m_wGrid = m_transGrid.GetComponent<UIGrid>();
        }

        /// <summary>
        /// Each row gets a fresh GuildMemberItem, is initialised and then filled with the whole
        /// member record.
        /// </summary>
        void CreateItems(int start)
        {
            List<INFO_GUILD_MEMBER_INFO> limits = Singleton<GameData>.Instance.guildData.guildMemberList;
            int count = limits.Count;

            for (int i = start; i < count; ++i)
            {
                GameObject go = GameObject.Instantiate(m_goMemberItemTemplate) as GameObject;
                go.transform.SetParent(m_transGrid, false);
                GuildMemberItem itemView = go.AddComponent<GuildMemberItem>();

                m_lItems.Add(itemView);

                INFO_GUILD_MEMBER_INFO limit = limits[i];

                itemView.Init();
                itemView.UpdateItem(limit);
   
                go.SetActive(true);
            }

            m_wGrid.repositionNow = true;
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public void SetupData()
        {
            // An empty row list means either the first call or a list that shrank to zero, and
            // both rebuild from index 0.
            if (m_lItems.Count == 0)
            {
                CreateItems(0);
            }
            else
            {
                List<INFO_GUILD_MEMBER_INFO> limits = Singleton<GameData>.Instance.guildData.guildMemberList;
                int newCount = limits.Count;
                int oldCount = m_lItems.Count;

                // Rows up to the shorter length are refilled with the member at the same index.
                int maxCount = limits.Count < m_lItems.Count ? limits.Count : m_lItems.Count;

                for (int i = 0; i < maxCount; ++i)
                {
                    INFO_GUILD_MEMBER_INFO limit = limits[i];
                    GuildMemberItem item = m_lItems[i];
                    item.UpdateItem(limit);
                }

                int delta = newCount - oldCount;

                // 删除多余的item
                if (delta != 0)
                {
                    if (delta < 0)
                    {
                        for (int i = 0; i < -delta; ++i)
                        {
                            // Extra rows are taken off the end one at a time, so each RemoveAt
                            // index is still the last element.
                            GuildMemberItem item = m_lItems[oldCount - i - 1];
                            m_lItems.RemoveAt(oldCount - i - 1);
                            GameObject.DestroyImmediate(item.gameObject);
                        }

                        m_wGrid.repositionNow = true;
                    }
                    else if (delta > 0)
                    {
                        // New rows start at the old count, which equals maxCount when the list
                        // grew.
                        CreateItems(maxCount);
                    }
                }
            }
        }
    }
}
