/*
 * Shows the records of times the player was robbed. Awake requests the records and subscribes to
 * their arrival. When they arrive, they are sorted newest first by robTime and drawn into a row
 * pool seeded with the prefab. OnEnable shows the defence queue selector each time the panel
 * becomes active.
 */
using System.Collections.Generic;
using System.Linq;
using OBRANOR;
using LanveTo;
using UnityEngine;

public class SuitRobbedRecoder : MonoBehaviour
{

    public MercDefense MercDef;
    public GameObject prefab;
    public UIGrid grid;
    public GameObject None;
    public GameObject Recorder;
    private List<SuitRobbedRecoderItem> list = new List<SuitRobbedRecoderItem>();
    void Awake()
    {
        Singleton<SuitGrabLogic>.Instance.PlayerRobbedRecordInfo();
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.OnGetRobbedSuitRecordInfo, OnGetRobbedRecordInfo);
        list.Add(prefab.GetComponent<SuitRobbedRecoderItem>());
    }

    void OnEnable()
    {
        MercDef.Show(Singleton<GameData>.Instance.suitData.MercQueID, ChangeMercQueCallBack);
    }

    void OnGetRobbedRecordInfo(params object[] par)
    {
        if (par.Length > 0)
        {
            LanveTo.W2C_SUITSHARD_RET_ROB_REC S = par[0] as LanveTo.W2C_SUITSHARD_RET_ROB_REC;
            // An empty record list leaves the None and Recorder objects as they were.
            if (S.recList.Count > 0)
            {
                S.recList.Sort(ListSort);
                None.SetActive(false);
                Recorder.SetActive(true);
                for (int i = 0; i < S.recList.Count; i++)
                {
                    // The pool grows only when there are more records than rows.
                    if (i >= list.Count)
                    {
                        var item = GameObjectTools.InstantiateToPoint(prefab, grid.transform);
                        list.Add(item.GetComponent<SuitRobbedRecoderItem>());
                    }
                    list[i].Show(S.recList[i]);
                }
                for (int i = S.recList.Count; i < list.Count; i++)
                {
                    list[i].gameObject.SetActive(false);
                }
                grid.Reposition();
            }
        }
    }

    /// <summary>
    /// Orders by robTime descending, so the newest record comes first.
    /// </summary>
    int ListSort(INFO_SUITSHARD_ROB_REC x, INFO_SUITSHARD_ROB_REC y)
    {
        if (x.robTime > y.robTime)
            return -1;
        if (x.robTime < y.robTime)
            return 1;
        return 0;
    }
       void ChangeMercQueCallBack(int obj)
    {
        Singleton<GameData>.Instance.suitData.MercQueID = obj;
        Singleton<SuitGrabLogic>.Instance.ReqChangeMercQueID(obj);
    }
     void OnDestroy()
     {
         Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.OnGetRobbedSuitRecordInfo, OnGetRobbedRecordInfo);
     }
}
