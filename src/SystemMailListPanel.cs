/*
 * Drives the system mail list: it loads pages of mails through MailLogic, feeds the shared
 * SysMailList to a wrap panel, and asks for the next page when the user drags past the end. Each
 * page request is answered by the UpdateMailList event, and the handler clears the isreqesting
 * flag so only one request is pending at a time. The claim-all button sends one request, and the
 * GetAllAttShow event that follows shows item tips here.
 */
using UnityEngine;
using LanveTo;
public class SystemMailListPanel : MonoBehaviour
{
    public UIScrollView scrollView;
    public MailWrapPanel customWrapPanel;
    /// <summary>
    /// True from sending a page request until updateList runs, which keeps repeated drags from
    /// sending duplicates.
    /// </summary>
    private bool isreqesting;
    /// <summary>
    /// Set on each enable so the wrap panel is initialised once per showing, at the first non-empty
    /// update.
    /// </summary>
    private bool isfirst;
    public UIButton GetAllBtn;   
    public GameObject NoneItemGo; 
    private bool isDraging;
    private UIPanel mpanel;
    void Awake()
    {
        EventDelegate.Add(GetAllBtn.onClick, OnGetAllAttClick);
        mpanel = scrollView.GetComponent<UIPanel>();
        scrollView.onDragFinished = onDragFinished;
    }

    void OnGetAllAttClick()
    {
        if (Singleton<GameData>.Instance.mailData.SysMailList.Count > 0)
        {
            Singleton<MailLogic>.Instance.ReqGetAllAtt();
        }
    }
    void OnEnable() 
    {
        isfirst = true;
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GetAllAttShow, GetAllAtt);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMailList, updateList);    
        
        if (null == Singleton<GameData>.Instance.mailData.SysMailList  || Singleton<GameData>.Instance.mailData.SysMailList.Count == 0)
        {
            // An empty or missing list starts loading from 0, and later pages pass the last mail's
            // id instead.
            Singleton<MailLogic>.Instance.ReqSysMailList_Last(0);
            isreqesting = true;
        }
        else 
        {
            updateList();
        }
    }

    void GetAllAtt(params object[] par) 
    {
        int count = 0;
        W2C_MAIL_ONECLICK_ATTACHMENTS msg = par[0] as W2C_MAIL_ONECLICK_ATTACHMENTS;
        // Uses the same tip rule as a single claim: only ids above 10000, and only the first 20 of
        // them.
        for (int i = 0,imax=msg.attachments.Count ; i < imax; i++)
        {
            if (msg.attachments [i].itemId > 10000) {
			count++;
			if (count>20)
			{
			continue;
			}
            TipsManager.Instance.ShowItemMoveToPack(msg.attachments[i].itemId, GetAllBtn.transform, 4);
			}
        }
    }

    void OnDisable() 
    {
         Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GetAllAttShow, GetAllAtt);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMailList,updateList);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GetAllAttShow, GetAllAtt);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMailList, updateList);
    }

    private void updateList(params object[] par) 
    {
        isreqesting = false;
        if (null != Singleton<GameData>.Instance.mailData.SysMailList && Singleton<GameData>.Instance.mailData.SysMailList.Count > 0)
        {
            // The wrap panel receives the first and last nodes of the shared linked list.
            customWrapPanel.UpdateNode(Singleton<GameData>.Instance.mailData.SysMailList.First, Singleton<GameData>.Instance.mailData.SysMailList.Last);
            if (isfirst)
            {
                isfirst = false;
                customWrapPanel.Init();
            }
        }

        NoneItemGo.SetActive(Singleton<GameData>.Instance.mailData.SysMailList.Count == 0);
    }

    void onDragFinished()
    {
        UnityEngine.Vector4 viewrect = scrollView.panel.finalClipRegion;
        // finalClipRegion holds the centre x,y and the width,height, so topleft.y is the view's
        // lower edge and bottomright.y its upper edge; a centre of 0 with height 400 gives -200
        // and 200.
        Vector2 topleft = new Vector2(viewrect.x - 0.5f * viewrect.z, viewrect.y - 0.5f * viewrect.w);
        Vector2 bottomright = new Vector2(viewrect.x + 0.5f * viewrect.z, viewrect.y + 0.5f * viewrect.w);

        Vector3 boundminV3 = scrollView.bounds.min;
        Vector3 boundmaxV3 =  scrollView.bounds.max;

        // True when both view edges sit below the matching content bounds, meaning the list was
        // dragged past its end; content bounds of -180 to 500 with edges -200 and 200 trigger a
        // request.
        if (topleft.y < boundminV3.y && bottomright.y < boundmaxV3.y)
        {
            if (isreqesting || null == Singleton<GameData>.Instance.mailData.SysMailList.Last)
            {
                return;
            }
            var data = Singleton<GameData>.Instance.mailData.SysMailList.Last.Value as INFO_MAIL_SYSTEM;
            Singleton<MailLogic>.Instance.ReqSysMailList_Last(data.mailId);
            isreqesting = true;
        }
    }
}
