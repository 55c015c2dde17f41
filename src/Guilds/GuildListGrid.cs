/*
 * Keeps a grid of guild summary rows in step with the shared guild list. OnInit must run first to
 * find the Grid child, its row template and its UIGrid. SetupData then builds every row on the
 * first call and afterwards updates rows in place, adding or destroying rows at the end so the row
 * count matches the list.
 */
using System.Collections.Generic;
using LanveTo;
using UnityEngine;

namespace Guilds
{
    public class GuildListGrid
    {
        Transform m_transRoot;
        Transform m_transGrid;
        GameObject m_goGuildItemTemplate;

        /// <summary>
        /// Row views in list order; position i always shows guildList[i] after SetupData.
        /// </summary>
        List<ApplayGuildItem> m_lItems;

        UIGrid m_wGrid;

        public void OnInit(Transform root)
        {
            m_lItems = new List<ApplayGuildItem>();

            m_transRoot = root;
            m_transGrid = root.FindChild("Grid");
            m_goGuildItemTemplate = m_transGrid.FindChild("ApplyGuildItem").gameObject;
            m_wGrid = m_transGrid.GetComponent<UIGrid>();
        }

        /// <summary>
        /// Creates rows only for list entries from start onward, so existing rows are not
        /// duplicated.
        /// </summary>
        void CreateItems(int start)
        {
            List<INFO_GUILD_BRIEF_INFO> limits = Singleton<GameData>.Instance.guildData.guildList;
            int count = limits.Count;

            for (int i = start; i < count; ++i)
            {
                GameObject go = GameObject.Instantiate(m_goGuildItemTemplate) as GameObject;
                // Passing false keeps the template's local position, rotation and scale under the
                // grid.
                go.transform.SetParent(m_transGrid, false);
                ApplayGuildItem itemView = go.AddComponent<ApplayGuildItem>();

                m_lItems.Add(itemView);

                INFO_GUILD_BRIEF_INFO limit = limits[i];
                // Member text is built as current count slash limit, e.g. 12 and 30 give "12/30".
                string memberCount = limit.mCnt.ToString() + "/" + limit.mLimit.ToString();

                itemView.Init();
                itemView.UpdateItem(limit.gid, limit.lv, limit.name, memberCount);

                go.SetActive(true);
            }

            m_wGrid.repositionNow = true;
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public void SetupData()
        {
            if (m_lItems.Count == 0)
            {
                CreateItems(0);
            }
            else
            {
                List<INFO_GUILD_BRIEF_INFO> limits = Singleton<GameData>.Instance.guildData.guildList;
                int newCount = limits.Count;
                int oldCount = m_lItems.Count;

                // Only the rows both lists share are updated in place; the difference is handled
                // below.
                int maxCount = limits.Count < m_lItems.Count ? limits.Count : m_lItems.Count;

                for (int i = 0; i < maxCount; ++i)
                {
                    INFO_GUILD_BRIEF_INFO limit = limits[i];
                    string memberCount = limit.mCnt.ToString() + "/" + limit.mLimit.ToString();
                    ApplayGuildItem item = m_lItems[i];
                    item.UpdateItem(limit.gid, limit.lv, limit.name, memberCount);
                }

                int delta = newCount - oldCount;

                // 删除多余的item
                if (delta != 0)
                {
                    if (delta < 0)
                    {
                        for (int i = 0; i < -delta; ++i)
                        {
                            // Rows are removed from the end, e.g. old count 5 and new count 3
                            // remove rows 4 then 3, so lower indices stay valid.
                            ApplayGuildItem item = m_lItems[oldCount - i - 1];
                            m_lItems.RemoveAt(oldCount - i - 1);
                            // Immediate destruction takes the row out of the grid before the
                            // reposition that follows.
                            GameObject.DestroyImmediate(item.gameObject);
                        }

                        m_wGrid.repositionNow = true;
                    }
                    else if (delta > 0)
                    {
                        // Growth appends rows from the first missing index, e.g. old count 3 and
                        // new count 5 create rows 3 and 4.
                        CreateItems(maxCount);
                    }
                }
            }
        }

        public void OnDelete()
        {
        }
    }
}
