/*
 * Shard tab of the other-player window. It requests the player's suit shards and sorts the
 * returned item ids into three job groups through the item config. It then hands each non-empty
 * group to one of three SuitFragmentGroup panels laid out by a UITable. A connecting window stays
 * up from the request until the reply event arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using LanveTo;
using OBRANOR;

public class FriendSuitFragment : MonoBehaviour
{
    public GameObject Prefab;
    public UITable table;
    public GameObject none;
    public GameObject Suit;

    private bool CanRob;

    /// <summary>
    /// 战士职业的套装碎片
    /// </summary>
    private List<OBRANOR.Config.R2CfgItem> warriorSuitFList = new List<OBRANOR.Config.R2CfgItem>(); 

    /// <summary>
    /// 法师职业的套装碎片
    /// </summary>
    private List<OBRANOR.Config.R2CfgItem> MasterSuitFList = new List<OBRANOR.Config.R2CfgItem>(); 

    /// <summary>
    /// 猎人职业的套装碎片
    /// </summary>
    private List<OBRANOR.Config.R2CfgItem> HunterSuitFList = new List<OBRANOR.Config.R2CfgItem>(); 


    private List<SuitFragmentGroup> list = new List<SuitFragmentGroup>();

    public void Awake()
    {
        // The template is hidden and reused as the first group, then cloned twice, giving exactly
        // three groups at indices 0 to 2.
        Prefab.SetActive(false);
        list.Add(Prefab.GetComponent<SuitFragmentGroup>());
        for(int i = 0; i <2; i++)
        {
            list.Add(GameObjectTools.InstantiateToPoint(Prefab, Prefab.transform.parent).GetComponent<SuitFragmentGroup>());
        }

        // The connecting window opened here is hidden in OnGetAllSuitFragment when the
        // OnGetPlayerShardInfo reply arrives.
        Singleton<UIManager>.Instance.ShowConnectWindow();
        Singleton<SuitGrabLogic>.Instance.PlayerShardInfo(Singleton<UIManager>.Instance.getWindow<FriendEquipWindow>().m_iFriendID);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.OnGetPlayerShardInfo, OnGetAllSuitFragment);
    }

    private void OnGetAllSuitFragment(params object[] par)
    {
        Singleton<UIManager>.Instance.HideConnectWindow();

        if (par.Length > 0)
        {
            var msg = par[0] as W2C_SUITSHARD_RET_PLAYER_SHARD_INFO;
            // An empty shard list leaves none and Suit in whatever state they already had, and no
            // groups are filled.
            if (msg.shardList.Count > 0)
            {
                none.SetActive(false);
                Suit.SetActive(true);

                FragmentGrouping(msg.shardList);
                // Group slots are fixed by job: jobType 1 goes to list[0], 3 to list[1] and 2 to
                // list[2]. Jobs with no shards are not shown here, and Reposition lays out
                // whichever groups are active.
                if (warriorSuitFList.Count > 0)
                {
                    list[0].Show(warriorSuitFList);                   
                }
                if (HunterSuitFList.Count > 0)
                {
                    list[1].Show(HunterSuitFList);
                }
                if (MasterSuitFList.Count > 0)
                {
                    list[2].Show(MasterSuitFList);
                }

                table.Reposition();
            }
        }
    }


    private void FragmentGrouping(List<short> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Each short id is widened to int for the item config lookup. Ids with no config, or
            // with a job type outside 1 to 3, are only logged and skipped.
            OBRANOR.Config.R2CfgItem suitFData = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get((int)list[i]);
            if (suitFData != null)
            {
                if (suitFData.jobType == 1)
                {
                    warriorSuitFList.Add(suitFData);
                }
                else if (suitFData.jobType == 2)
                {
                    MasterSuitFList.Add(suitFData);
                }
                else if (suitFData.jobType == 3)
                {
                    HunterSuitFList.Add(suitFData);
                }
                else
                {
                    Debug.Log("<color=red>itemid=" + list[i] + "的物品职业不对</color>");
                }
            }
            else
            {
                Debug.Log("<color=red>itemid=" + list[i] + "不存在</color>");
            }
        }
    }


    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.OnGetPlayerShardInfo, OnGetAllSuitFragment);
    }

}
