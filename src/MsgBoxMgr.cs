/*
 * Queues confirm and hint dialogs and shows them one at a time in a single shared ConfirmBox. Each
 * Show method wraps its caller's handler in a callback that runs the handler, clears the current
 * message and calls CheckConfirmBoxMessage. That method loads the box prefab the first time it is
 * needed, then either dequeues the next message or hides the box and mask when the queue is empty.
 * Dialogs that carry a ConfirmBoxID can be suppressed: once the user confirms with the select box
 * ticked, later requests for that id skip the dialog and answer the handler directly.
 */
using System;
using System.Collections.Generic;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class MsgBoxMgr : Singleton<MsgBoxMgr>
{
    /// <summary>
    /// Set while the prefab load is pending so repeated checks do not start a second load.
    /// </summary>
    private bool m_loadingConfirmBox;
    private ConfirmBox m_confirmBox;
    
    /// <summary>
    /// The message on screen now; while it is non-null the queue waits until its callback clears
    /// it.
    /// </summary>
    private ConfirmBoxMessage m_confirmMsg;
    private Queue<ConfirmBoxMessage> m_msgQueue = new Queue<ConfirmBoxMessage>();

    /// <summary>
    /// Ids the user chose not to see again. The stored value is always true, because it is only
    /// written on confirm.
    /// </summary>
    private Dictionary<ConfirmBoxID, bool > m_notshowDic = new Dictionary<ConfirmBoxID, bool > ();

    /// <summary>
    /// Removes the box window and drops queued messages and every not-show choice, so the next
    /// request loads the prefab again.
    /// </summary>
    public void ClearData()
    {
        Singleton<UIManager>.Instance.removeWindow<ConfirmBox>();
        this.m_loadingConfirmBox = false;
        this.m_confirmBox = null;
        this.m_confirmMsg = null;
        m_msgQueue.Clear();
	    m_notshowDic.Clear();
    }

    public void ShowConfirmBox(ConfirmBoxID id , string title, string content, Action<bool> closehandler = null)
	{
	    // For a suppressed id, the handler gets the stored answer at once and nothing is queued.
	    if (m_notshowDic.ContainsKey (id))
	    {
            if (closehandler != null)
            {
                closehandler.Invoke(m_notshowDic[id]);
                }
            return;
	    }

        this.m_msgQueue.Enqueue(new ConfirmBoxMessage
        {
            Title = title,
            Content = content,
            Type = ConfirmBoxType.OK_Cancel,
			bShowSelect = true,
            Callback = delegate(bool ok_cancel, bool not_show)
            {
                // The handler runs before m_confirmMsg is cleared, so any box it opens waits in
                // the queue and shows after this one closes.
                if (closehandler != null)
                {
                    closehandler.Invoke(ok_cancel);
			    }

			    // A ticked box followed by Cancel is not remembered.
			    if (not_show == true && ok_cancel == true)
			    {
					m_notshowDic[id] = ok_cancel;
			    }

                this.m_confirmMsg = null;
                this.CheckConfirmBoxMessage();
			}
        });
        this.CheckConfirmBoxMessage();
    }

	/// <summary>
	/// Same flow as the overload above, plus an item icon and count that ConfirmBox shows.
	/// </summary>
	public void ShowConfirmBox(ConfirmBoxID id, string title, string content, string itemIconName, int num, Action<bool> closehandler = null)
	{
		if (m_notshowDic.ContainsKey (id))
		{
			if (closehandler != null)
			{
				closehandler.Invoke(m_notshowDic[id]);
			}
			return;
		}

		this.m_msgQueue.Enqueue(new ConfirmBoxMessage
		{
			Title = title,
			Content = content,
			Type = ConfirmBoxType.OK_Cancel,
			bShowSelect = true,
			Callback = delegate(bool ok_cancel, bool not_show)
			{
				if (closehandler != null)
				{
					closehandler.Invoke(ok_cancel);
				}

				if (not_show == true && ok_cancel == true)
				{
					m_notshowDic[id] = ok_cancel;
				}

				this.m_confirmMsg = null;
				this.CheckConfirmBoxMessage();
			},ItemIconName = itemIconName,ItemNum = num
		});
		this.CheckConfirmBoxMessage();
	  }


    //不需要show不存功能
    public void ShowConfirmBox2( string title, string content, Action<bool> closehandler = null)
    {
        this.m_msgQueue.Enqueue(new ConfirmBoxMessage
        {
            Title = title,
            Content = content,
            Type = ConfirmBoxType.OK_Cancel,
			bShowSelect = false,
            Callback = delegate(bool ok_cancel, bool not_show)
            {
                if (closehandler != null)
                {
                    closehandler.Invoke(ok_cancel);
                }

                this.m_confirmMsg = null;
                this.CheckConfirmBoxMessage();
            }
        });
        this.CheckConfirmBoxMessage();
    }


    public void ShowHintBox(string title, string content, Action<bool> closehandler = null)
    {
        // Uses the single-button layout and has no not-show memory; the handler gets the box's
        // first callback argument unchanged.
        this.m_msgQueue.Enqueue(new ConfirmBoxMessage
        {
            Title = title,
            Content = content,
            Type = ConfirmBoxType.OK,
			bShowSelect = false,
            Callback = delegate(bool ok_cancel, bool no_more)
            {

                if (closehandler != null)
                {
                    closehandler.Invoke(ok_cancel);
                }

                this.m_confirmMsg = null;
                this.CheckConfirmBoxMessage();
            }
        });
        this.CheckConfirmBoxMessage();
    }

    public void ShowIconBox(string title, string content, Action<bool> closehandler, string icon, string tips,bool bSelect = false, BoxStyle style = BoxStyle.Normal, UIAtlas matlas = null, bool showTips = false, string tipsLanId = null)
    {
        // No not-show memory here even when bSelect shows the toggle, so the tick has no effect.
        this.m_msgQueue.Enqueue(new ConfirmBoxMessage
        {
            Title = title,
            Content = content,
            Type = ConfirmBoxType.OK_Cancel,
			boxStyle = style,
            iconName = icon,
            iconTips = tips,
            bShowSelect = bSelect,
		    bShowTips = showTips,
		    showTipLanID = tipsLanId,
            atlas = (matlas == null? AtlasManager.Instance.common1 : matlas),
            Callback = delegate(bool ok_cancel, bool no_more)
            {

                if (closehandler != null)
                {
                    closehandler.Invoke(ok_cancel);
                }

                this.m_confirmMsg = null;
                this.CheckConfirmBoxMessage();
            }
        });
        this.CheckConfirmBoxMessage();
    }

	public void ShowIconBoxVip(string title, string content, Action<bool> closehandler, string icon, string tips,string vipNumTip,bool bSelect = false, BoxStyle style = BoxStyle.Normal, UIAtlas matlas = null, bool showTips = false, string tipsLanId = null)
	{
		this.m_msgQueue.Enqueue(new ConfirmBoxMessage
		{
			Title = title,
			Content = content,
			content3 = vipNumTip,
			Type = ConfirmBoxType.OK_Cancel,
			boxStyle = style,
			iconName = icon,
			iconTips = tips,
			bShowSelect = bSelect,
			bShowTips = showTips,
			showTipLanID = tipsLanId,
			atlas = (matlas == null? AtlasManager.Instance.common1 : matlas),
			Callback = delegate(bool ok_cancel, bool no_more)
			{

				if (closehandler != null)
				{
					closehandler.Invoke(ok_cancel);
				}

				this.m_confirmMsg = null;
				this.CheckConfirmBoxMessage();
			}
		});
		this.CheckConfirmBoxMessage();
	}

    /// <summary>
    /// Takes a caller-built message but replaces its atlas and Callback, so any values the caller
    /// set there are overwritten.
    /// </summary>
    public void ShowIconBox(Action<bool> closehandler, ConfirmBoxMessage msg, ConfirmBoxID boxid)
    {

        if (m_notshowDic.ContainsKey(boxid))
        {
            if (closehandler != null)
            {
                closehandler.Invoke(m_notshowDic[boxid]);
            }
            return;
        }

        msg.atlas = AtlasManager.Instance.common1;
        msg.Callback = delegate(bool ok_cancel, bool no_show)
        {
            if (closehandler != null)
            {
                closehandler.Invoke(ok_cancel);
            }
            if (no_show == true && ok_cancel == true)
            {
                m_notshowDic[boxid] = ok_cancel;
            }
            this.m_confirmMsg = null;
            this.CheckConfirmBoxMessage();
        };

        this.m_msgQueue.Enqueue(msg);
        this.CheckConfirmBoxMessage();
    }


    public void ShowIconBox(string title, string content, Action<bool> closehandler, int itemID, string tips, bool bSelect = false, BoxStyle style = BoxStyle.Normal)
    {
        this.m_msgQueue.Enqueue(new ConfirmBoxMessage
        {
            Title = title,
            Content = content,
            Type = ConfirmBoxType.OK_Cancel,
            boxStyle = style,
            iconName = R2CfgItem.dataMap.Get(itemID).icon,
            iconTips = tips,
            bShowSelect = bSelect,
            atlas = AtlasManager.Instance.getItemAtlas(itemID),
            Callback = delegate (bool ok_cancel, bool no_more)
            {

                if (closehandler != null)
                {
                    closehandler.Invoke(ok_cancel);
                }

                this.m_confirmMsg = null;
                this.CheckConfirmBoxMessage();
            }
        });
        this.CheckConfirmBoxMessage();
    }

    /// <summary>
    /// One step of the display cycle: an empty queue hides the box and mask; a message on screen
    /// waits; a missing box starts the one-time load, whose callback re-enters here; otherwise the
    /// next message is dequeued and shown with the mask.
    /// </summary>
    private void CheckConfirmBoxMessage()
    {
        if (this.m_msgQueue.Count > 0)
        {
            if (this.m_confirmMsg != null)
            {
                //wait for close
            }
            else if (this.m_confirmBox == null)
            {
                if (!this.m_loadingConfirmBox)
                {
                    this.m_loadingConfirmBox = true;
                    Singleton<AssetCacheMgr>.Instance.LoadInstance<GameObject>("UI/ConfirmBox.prefab", delegate(GameObject gameobject)
                    {
                        this.m_confirmBox = gameobject.GetComponent<ConfirmBox>();
                        this.m_confirmBox.name = "ConfirmBox";
                        // After loading, this method runs again so that whatever was queued in the
                        // meantime gets shown.
                        Singleton<UIManager>.Instance.ResetConfirmBox();
                        this.CheckConfirmBoxMessage();
                    });
                }
            }
            else
            {
                // The message is recorded before SetMessage, so any nested check sees the box as
                // busy.
                this.m_confirmMsg = this.m_msgQueue.Dequeue();
                Singleton<UIManager>.Instance.ShowMaskWindow(true, this.m_confirmBox);
                this.m_confirmBox.gameObject.SetActive(true);
                this.m_confirmBox.SetMessage(this.m_confirmMsg);          
            }
        }
        else
        {
            if (m_confirmBox != null)
            {
                m_confirmBox.gameObject.SetActive(false);
            }
            // The mask is turned off even when the box was never loaded.
            Singleton<UIManager>.Instance.ShowMaskWindow(false, this.m_confirmBox);
        }

    }

    public void HideConfirmBox()
    {
    }

    public void GoldNotEnouthTips()
    {
        
        // Confirm opens the gold purchase window; cancel does nothing.
        Singleton<MsgBoxMgr>.Instance.ShowConfirmBox2(LanguageRead.TextById("dialog1002"), LanguageRead.TextById("dialog1004"), delegate(bool ok)
        {
            if (ok)
            {
                Singleton<UIManager>.Instance.openWindow<BuyGoldWindow>();
            }
        });
    }

    public void DiamondNotEnouthTips()
    {
        Singleton<MsgBoxMgr>.Instance.ShowConfirmBox2(LanguageRead.TextById("dialog1001"), LanguageRead.TextById("dialog1003"), delegate(bool ok)
        {
            if (ok)
            {
                Singleton<UIManager>.Instance.openWindow<RechargeWindow>();
            }
        });
    }

    public void ShowRushConfirmBox()
    {
	    // Returns at once when ShowFuncEnableTip reports true.
	    if (GameLogic.ShowFuncEnableTip(2006, false))
	    {
		    return;
	    }
        // With free rushes left, the box offers a free rush with a fixed icon, an x1 label and the
        // help tips.
        if (Singleton<GameData>.Instance.mapdata.RushCnt > 0)
        {
            Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("buchong1002")
            , LanguageRead.TextById("rush1002") 
            , delegate(bool ok)
            {
                if (ok)
				{
                    BattleLogic.Instance.ReqRush(BattleLogic.RushType.RT_Free);
                }
            }
            , "F_Rush_Point01"
            , "x1"
            , false
            , BoxStyle.simple
            ,AtlasManager.Instance.common1
            ,true
            ,"help1028"
            );
        }
        else
        {


            // The paid cost comes from the counter row for the next purchase, e.g. RushBuy 2 reads
            // row 3's diamondRush.
            R2CfgCounter tcounter = R2CfgCounter.dataMap.Get(Singleton<GameData>.Instance.mapdata.RushBuy + 1);
            if (tcounter != null)
            {
                int cost = tcounter.diamondRush;

                Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("buchong1002"), LanguageRead.TextById("rush1001"), delegate(bool ok)
                {
                    if (ok)
                    {
                        BattleLogic.Instance.ReqRush(BattleLogic.RushType.RT_Paid);
                    }
                }
                    , "Diamond_s", "x" + cost, false);
            }
            else
            {
                //无购买次数
                Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                // Both dialogs are queued, so the diamond prompt shows first and this hint follows
                // after it closes.
                Singleton<MsgBoxMgr>.Instance.ShowHintBox(LanguageRead.TextById("buchong1002"), LanguageRead.TextById("buchong1003"));
            }
            
        }
    }
}
