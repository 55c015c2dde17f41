/*
 * Shows one node per mercenary queue and reports the queue the player confirms. Awake puts the
 * prefab instance into the node list, and OnStart clones more nodes until the count matches the
 * maximum queue count. OnStart then fills every node from the shared queue list and marks the
 * queue whose id equals defulid. While the window is enabled, the equipment-update event adds
 * nodes if the maximum has grown and refreshes them. Confirming reads the static current array on
 * MercenaryArrayNode, ends its editing and hands its queue id to the stored callback before
 * closing.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDefine;

public class MercenaryArrayWindow : WindowBase
{
    public TweenToggleGroup tweenToggleGroup;

    public UITable arrayTable;
    public Transform mSkillPanel;
    public MercenaryItem cursorItem;
    public MercenaryArrayNode Prefab;

    public Transform point;

    /// <summary>
    /// The prefab is entry 0, so the node at index i shows queue id i + 1.
    /// </summary>
    private List<MercenaryArrayNode> mArrayNodeList = new List<MercenaryArrayNode>();

    public int defulid;
    System.Action<int> SaveAcallBack = null;

    public MercenaryArrayWindow()
    {
    }

    void Awake()
    {
        mArrayNodeList.Add(Prefab);
    }

    /// <summary>
    /// UpdateQueueInfo compares each queue id with defulid when OnStart runs, so this must be
    /// called before then for the default node to be marked.
    /// </summary>
    public void SetDefultAndCallback(int defulindex, System.Action<int> callBack)
    {
        defulid = defulindex;
        SaveAcallBack = callBack;
    }

    protected override void DoEnable()
    {
        base.DoEnable();

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMercEquipUI, UpdateMercQueue);
    }

    public override void DoDisable()
    {
        base.DoDisable();

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercEquipUI, UpdateMercQueue);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercEquipUI, UpdateMercQueue);
    }

    public override void OnStart() 
    {
        base.OnStart();

        // CreatItem must run first, because UpdateQueueInfo indexes nodes up to maxQueueCount - 1.
        CreatItem();
        UpdateQueueInfo();

        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.MercenaryArrayWindow);
    }
	
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "CloseButton":
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
            case "AddArrayButton":
                // Nine is the node cap. With 6 nodes, leftTimes is 3 and the expansion dialog is
                // told 3. With 9 or more nodes, a red tip shows instead.
                int leftTimes = 9 - mArrayNodeList.Count;
                if (leftTimes > 0)
                {
                    Singleton<UIManager>.Instance.openDialogWindow<MercenaryArraryExWindow>(w => { w.InitHint(leftTimes); });                    
                }
                else
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("mercenaryteam1008"), GameDefine.R2ErrorCode.WORDCOLOR_RED);
                break;
            case "ConfirmButton":
                // The save callback runs before the window is removed.
                RequestAdjustQueue();
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
        }
    }

    void RequestAdjustQueue()
    {
        // If no array is current, confirming only closes the window and the callback is not
        // called.
        if (MercenaryArrayNode.CurMercArray != null)
        {
            MercenaryArrayNode.CurMercArray.IsEditing = false;

            if (SaveAcallBack != null)
                SaveAcallBack(MercenaryArrayNode.CurMercArray.curQueID);
        }
    }

    public void ShowMercenarySkill(MercenaryInfo mInfo)
    {
        Singleton<UIManager>.Instance.openDialogWindow<MercSkillWindow>((c) => {
            c.Show(mInfo);
        });
    }


    void UpdateQueueInfo()
    {
        List<MercenaryQueueMember> qlist = MercenaryData.MercenaryQueueList;
        // Queue ids start at 1. When no member has a given id, Find yields null and that null goes
        // to InitNode.
        for (var i = 1; i <= Singleton<GameData>.Instance.mercenaryData.maxQueueCount; i++)
        {
            MercenaryQueueMember qMember = qlist.Find((c) => { return c.queID == i; });
         
            mArrayNodeList[i - 1].InitNode(i, qMember, i == defulid);
        }
    }

    void UpdateMercQueue(params object[] par)
    {
        CreatItem();
        // Nodes that already hold a member are only refreshed. Empty nodes look up their queue
        // again, in case a member now exists. The default mark is not reapplied here.
        for (int i = 0; i < mArrayNodeList.Count; i++)
        {
            if (mArrayNodeList[i].queueMember != null)
            {
                mArrayNodeList[i].UpdateNode();
            }
            else
            {
                MercenaryQueueMember qMember = MercenaryData.MercenaryQueueList.Find((c) => { return c.queID == i + 1; });
                mArrayNodeList[i].InitNode(i + 1, qMember, false);
            }
        }

        // Runs after any new nodes are cloned, so they are laid out with the rest.
        arrayTable.Reposition();
    }

    void CreatItem()
    {
        // The list only grows. If the count equals the maximum, the method returns. If the count
        // is above it, leftCount is negative and the loop does nothing. With a maximum of 5 and 3
        // nodes, 2 clones are added under point.
        int leftCount = Singleton<GameData>.Instance.mercenaryData.maxQueueCount - mArrayNodeList.Count;
        if (leftCount == 0)
            return;
        for (int i = 0; i < leftCount; i++)
        {
            MercenaryArrayNode newNode = GameObjectTools.InstantiateToPoint(Prefab.gameObject, point).GetComponent<MercenaryArrayNode>();

            mArrayNodeList.Add(newNode);
        }
    }

    public void ShowCursorItem(bool show, MercenaryInfo mInfo)
    {
        cursorItem.gameObject.SetActive(show);
        // Hiding with null keeps the cursor's earlier content. Only a non-null info refills it.
        if (mInfo != null)
        {
            cursorItem.Show(mInfo, true);
        }
    }
}
