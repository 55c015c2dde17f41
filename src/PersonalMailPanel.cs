/*
 * Runs the personal mail list. On enable it subscribes to UpdateMailList and either requests the
 * first page, when no mails are cached, or refreshes from the cached list. updateList gives the
 * list ends to the wrap panel, runs its Init once per enable, and updates the count label and the
 * empty hint. Ending a drag past the bottom of the content asks for the page after the last loaded
 * mail, and isreqesting blocks overlapping requests.
 */
using UnityEngine;
using LanveTo;
using OBRANOR;

public class PersonalMailPanel : MonoBehaviour {

	public UIButton WriteMailBtn;
	public UIScrollView scrollView;
	public MailWrapPanel customWrapPanel;
	public UILabel CountLabel;
	public GameObject NoneItemGo;
	bool isreqesting = false;
	bool isfirst = false;
	void Awake(){
		isfirst = true;
        scrollView.onDragFinished = OnMove;
		EventDelegate.Add(WriteMailBtn.onClick, onWriteBtnClick);
    }

	void onWriteBtnClick()
	{
		Singleton<UIManager>.Instance.getWindow<MailWindow>().ShowMailWindow();
	}

	void OnEnable(){
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMailList,updateList);
		// Reset so that the next updateList lays the wrap panel out again.
		isfirst = true;
		if (Singleton<GameData>.Instance.mailData.PerMailList==null||Singleton<GameData>.Instance.mailData.PerMailList.Count==0)
		{
			// Passes 0 where later pages pass the last loaded mailId.
			Singleton<MailLogic>.Instance.ReqPerMailList_Last(0);
			isreqesting = true;
		}
		else
		{
			updateList();
		}
	}

	void OnDisable(){
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMailList,updateList);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMailList, updateList);
    }


    void updateList(params object[] par){
		CountLabel.text = Singleton<GameData>.Instance.mailData.PersonalmailCount+"/50";
        isreqesting = false;
        if (Singleton<GameData>.Instance.mailData.PerMailList != null && Singleton<GameData>.Instance.mailData.PerMailList.Count > 0)
        {
            customWrapPanel.UpdateNode(Singleton<GameData>.Instance.mailData.PerMailList.First,
                Singleton<GameData>.Instance.mailData.PerMailList.Last);

            // Later updates only replace the wrap panel's list ends, and records added at the tail
            // appear as views wrap onto them.
            if (isfirst)
            {
                isfirst = false;
                customWrapPanel.Init();
            }
        }
		
		if (Singleton<GameData>.Instance.mailData.PersonalmailCount == 0) {
			NoneItemGo.SetActive (true);
		} else {
			NoneItemGo.SetActive (false);
		}


    }

    void OnMove()
    {
        // finalClipRegion holds centre x, centre y, width and height, so the two vectors below are
        // the clip rectangle's corners.
        Vector4 viewportFinalClipRegion_valueType = scrollView.panel.finalClipRegion;

        Vector2 leftBottom = new Vector2(viewportFinalClipRegion_valueType.x - viewportFinalClipRegion_valueType.z * 0.5f, viewportFinalClipRegion_valueType.y - viewportFinalClipRegion_valueType.w * 0.5f);

        Vector2 rightTop = new Vector2(viewportFinalClipRegion_valueType.x + viewportFinalClipRegion_valueType.z * 0.5f, viewportFinalClipRegion_valueType.y + viewportFinalClipRegion_valueType.w * 0.5f);

        Vector3 min = scrollView.bounds.min;
        Vector3 max = scrollView.bounds.max;


        // True when both clip edges sit below the content's edges. Example: content spanning y
        // -900 to 0 and a clip spanning -950 to -450 trigger a request.
        if (leftBottom.y < min.y && rightTop.y < max.y)
        {
            if (isreqesting||Singleton<GameData>.Instance.mailData.PerMailList.Last==null)
            {
                return;
            }
            INFO_MAIL_PERSONAL mail = Singleton<GameData>.Instance.mailData.PerMailList.Last.Value as INFO_MAIL_PERSONAL;
             Singleton<MailLogic>.Instance.ReqPerMailList_Last(mail.mailId);
            isreqesting = true;
        }
    }


}
