/*
 * Lists other players the player can rob for one fragment. Show stores the fragment id, requests
 * the target list with mode 0 and shows the defence queue selector; the refresh button requests
 * again with mode 1. Targets arrive through the UpdateSuitRobtarget event, are sorted, and are
 * drawn into a reused row pool seeded with the prefab.
 */
using System.Collections.Generic;
using System.Linq;
using OBRANOR;
using OBRANOR.Config;
using LanveTo;
using UnityEngine;

public class SuitGrabWindow : WindowBase
{
    public UIButton CloseBtn;
    private List<LanveTo.INFO_SUITSHARD_ROBTARGET> DataList;
    public GameObject prefab;
    public UIGrid grid;
    public MercDefense MercDef;
    public UIButton RefershBtn;
    private int mFragmentId;
    public List<SuitGrabItem> ItemList = new List<SuitGrabItem>();
    void Awake()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSuitRobtarget,UpdateList);
        EventDelegate.Add(CloseBtn.onClick, OnClose);
        EventDelegate.Add(RefershBtn.onClick, OnRefershClick);
        ItemList.Add(prefab.GetComponent<SuitGrabItem>());
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSuitRobtarget, UpdateList);
    }

    void OnRefershClick()
    {
        Singleton<SuitGrabLogic>.Instance.ReqGrabTargetInfo(1,mFragmentId);
    }

    void OnClose()
    {
        Singleton<UIManager>.Instance.removeWindow((WindowBase)this, null);
    }

    void UpdateList(params object[] par)
    {
        // par[0] must be the target-info reply; its own targets list is kept and sorted in place.
        DataList = (par[0] as LanveTo.W2C_SUITSHARD_RET_ROB_TARGET_INFO).targets;
        DataList.Sort(Sort);
        ShowItems();
    }

    int Sort(LanveTo.INFO_SUITSHARD_ROBTARGET data1,LanveTo.INFO_SUITSHARD_ROBTARGET data2)
    {
        // Key = (1 − isRobot) × 10,000,000 + power, ascending: robots come first, then real
        // players, each by rising power while power stays under 10,000,000; e.g. a robot at 5000
        // (key 5000) precedes a player at 3000 (key 10,003,000).
        return (1 - data1.isRobot) * 10000000 + data1.btScore - ((1 - data2.isRobot) * 10000000 + data2.btScore);
    }

    public void Show(int fragID)
    {
        mFragmentId = fragID;
        Singleton<SuitGrabLogic>.Instance.ReqGrabTargetInfo(0,fragID);
        MercDef.Show(Singleton<GameData>.Instance.suitData.MercQueID, ChangeMercQueCallBack);
    }

    void ChangeMercQueCallBack(int obj)
    {
        // Stores the chosen queue locally, then sends it to the server.
        Singleton<GameData>.Instance.suitData.MercQueID = obj;
        Singleton<SuitGrabLogic>.Instance.ReqChangeMercQueID(obj);
    }

    void ShowItems()
    {
        // Hides surplus rows left over from a longer earlier list.
        if (DataList.Count < ItemList.Count)
        {
            for (int i = DataList.Count; i < ItemList.Count; i++)
            {
                ItemList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < DataList.Count; i++)
        {
            if (i < ItemList.Count)
            {
                if (!ItemList[i].gameObject.activeSelf)
                    ItemList[i].gameObject.SetActive(true);
            }
            else
            {
                var suit = GameObjectTools.InstantiateToPoint(prefab, grid.transform).GetComponent<SuitGrabItem>();
                ItemList.Add(suit);
            }
            ItemList[i].Show(mFragmentId,DataList[i]);
        }
        grid.Reposition();
    }
}
