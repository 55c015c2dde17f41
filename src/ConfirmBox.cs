/*
 * Holds the data for one modal confirm dialog and the window that renders it. ConfirmBoxMessage
 * carries the title, texts, optional icon, item icon, tips and a two-argument callback. SetMessage
 * copies one message onto the labels and child objects, and buttonEventBase reports the clicked
 * button back through that callback together with the state of the Select toggle. The same window
 * is reused for message after message, so SetMessage resets each part it may have changed for an
 * earlier message.
 */
using System;
using Assets.Scripts.R2Core;
using UnityEngine;

public class ConfirmBoxMessage
{
    public string Title;
    public string Content;

    public ConfirmBoxType Type;
    /// <summary>
    /// The first argument is true only for the Confirm button; the second is the Select toggle's
    /// value at click time.
    /// </summary>
    public Action<bool, bool> Callback;
    public bool bShowSelect;

	public bool bShowTips;
	public string showTipLanID;



    public string iconName;
    public string iconTips;
    public UIAtlas atlas;
    public BoxStyle boxStyle;
    /// <summary>
    /// Used as the local Y of the Select toggle's parent, so each message can place the toggle; it
    /// is -70 unless set.
    /// </summary>
    public float selectboxPos = -70;
    
    public string ItemIconName;
    public int ItemNum;

    /// <summary>
    /// Empty by default, which keeps Content3 hidden; a non-empty value shows Content3 and moves
    /// the icon.
    /// </summary>
    public string content3 = string.Empty;
}

public class ConfirmBox : WindowBase
{
    public UILabel Title;
    public UILabel Content;

    public UILabel Content2;
    public UILabel Content3;
    public UIToggle Select;
    public GameObject Type_OK;
    public GameObject Type_OK_Cancel;

    private Transform Icon;

    /// <summary>
    /// The message currently displayed. buttonEventBase calls its Callback, so SetMessage must run
    /// before any button is clicked.
    /// </summary>
    private ConfirmBoxMessage m_message;

    public bool IsAwakeformHide
    {
        get { return this.isAwakeformHide; }
        set { this.isAwakeformHide = value; }
    }

    /// <summary>
    /// Dispatches on the clicked object's name. Cancel, CloseBtn and CloseBG all report false, and
    /// names not listed do nothing.
    /// </summary>
    public override void buttonEventBase(GameObject go)
    {
        switch (go.name)
        {
            case "Cancel":
                {
                    this.m_message.Callback.Invoke(false, this.Select.value);
                    break;
                }
            case "CloseBtn":
                {
                    this.m_message.Callback.Invoke(false, this.Select.value);
                    break;
                }
            case "Confirm":
                {
                    this.m_message.Callback.Invoke(true, this.Select.value);
                    break;
                }
            case "CloseBG":
                {
                    this.m_message.Callback.Invoke(false, this.Select.value);
                    // Only the background close also asks the dialog mask window, if one exists,
                    // to reset for this box.
                    DialogMaskWindow windon = Singleton<UIManager>.Instance.getWindow<DialogMaskWindow>();
                    if (windon)
                    {
                        windon.RestDialog (this);
                    }
                    break;
                }
        }
    }

	public void OnClickTipsBtn(GameObject obj)
	{
	    // The tips text was filled in SetMessage; clicking the shown TipsBG hides it again.
	    Assets.Scripts.R2Core.U3DUtils.SetActive(this.transform, "TipsBG", true);

		GameObject closeObj = transform.Find ("TipsBG").gameObject;
		UIEventListener.Get (closeObj).onClick = this.OnCloseTips;
	}

	public void OnCloseTips(GameObject obj)
	{
		Assets.Scripts.R2Core.U3DUtils.SetActive(this.transform, "TipsBG", false);
	}



    public void SetMessage(ConfirmBoxMessage message)
    {
        m_message = message;
        this.Title.text = message.Title;
        this.Content.text = message.Content;

        // Defaults are main Content visible and Content2 hidden; the icon-with-select and
        // item-icon branches below switch to Content2.
        this.Content.gameObject.SetActive(true);
        this.Content2.gameObject.SetActive(false);

	    if(message.boxStyle == BoxStyle.simple)
	    {
           Assets.Scripts.R2Core.U3DUtils.SetActive(this.transform, "BgFrame/ContentBg", false);
           Assets.Scripts.R2Core.U3DUtils.SetActive(this.transform, "BgFrame/Type1", true);
		}
		else
		{
			Assets.Scripts.R2Core.U3DUtils.SetActive(this.transform, "BgFrame/ContentBg", true);
			Assets.Scripts.R2Core.U3DUtils.SetActive(this.transform, "BgFrame/Type1", false);
	    }


        Assets.Scripts.R2Core.U3DUtils.SetActive(this.transform, "TipsBtn", message.bShowTips);
		Assets.Scripts.R2Core.U3DUtils.SetActive(this.transform, "TipsBG", false);
		// The click handler and tips text are set only when a language id is given, so TipsBtn can
		// be visible without opening anything.
		if(message.bShowTips && !string.IsNullOrEmpty(message.showTipLanID))
		{
			GameObject tipBtn = transform.Find("TipsBtn/Tips").gameObject;
			UIEventListener.Get(tipBtn).onClick = this.OnClickTipsBtn; 
			transform.Find("TipsBG/TipsLab").GetComponent<CustomLabel>().text = LanguageRead.TextById(message.showTipLanID);
		}

        // Cleared for every message so a tick left from an earlier box does not carry into this
        // one's callback.
        Select.value = false;
        if (message.Type == ConfirmBoxType.OK)
        {
            Type_OK.SetActive(true);
            Type_OK_Cancel.SetActive(false);
        }
        else
        {
            Type_OK.SetActive(false);
            Type_OK_Cancel.SetActive(true);
        }
        Select.transform.parent.gameObject.SetActive(message.bShowSelect);

        Select.transform.parent.localPosition = new Vector3(0, message.selectboxPos, 0);
            

        // Looked up once and kept for later messages.
        if (Icon == null)
        {
            Icon = this.transform.FindChild("Icon");
        }
        // Icon Y depends on layout: 170 with both select and icon, otherwise 132. A non-empty
        // content3 further down overrides it to 150.
        if (message.bShowSelect && !string.IsNullOrEmpty(message.iconName))
        {
            this.Content.gameObject.SetActive(false);
            this.Content2.gameObject.SetActive(true);
            this.Content2.text = message.Content;
			Icon.localPosition = new Vector3 (-2, 170, 0);
        }
		else
		{
			Icon.localPosition = new Vector3 (-2, 132, 0);
		}
        if (!string.IsNullOrEmpty(message.iconName))
        {
            Icon.gameObject.SetActive(true);
            Assets.Scripts.R2Core.U3DUtils.ChangeSpriteAtls(Icon, "Icon", message.atlas, message.iconName);
            Assets.Scripts.R2Core.U3DUtils.ChangeSprite(Icon, "Icon", message.iconName);
            Assets.Scripts.R2Core.U3DUtils.ChangeLabelTex(Icon, "IconTips", message.iconTips);
	        
            UISprite iconsprite = Icon.GetComponent<UISprite>();
            if (iconsprite != null)
            {
                iconsprite.atlas = message.atlas;
            }
        }
        else
        {
            Icon.gameObject.SetActive(false);
        }

        // The item icon's label shows the count with an x prefix, e.g. ItemNum 5 gives x5, and the
        // item branch also switches the text to Content2.
        UISprite itemIcon = this.transform.FindChild("ItemIcon").GetComponent<UISprite>();

        if (!string.IsNullOrEmpty(message.ItemIconName))
        {
            itemIcon.gameObject.SetActive(true);
            itemIcon.spriteName = message.ItemIconName;


            UILabel numLabel = itemIcon.transform.FindChild("IconTips").GetComponent<UILabel>();
            numLabel.text = "x" + message.ItemNum;
            this.Content.gameObject.SetActive(false);
            this.Content2.gameObject.SetActive(true);
            this.Content2.text = message.Content;
        }
        else
        {
            itemIcon.gameObject.SetActive(false);
        }

	    if (string.IsNullOrEmpty(message.content3))
		{
			Content3.gameObject.SetActive(false);
		}
		else
		{
			Content3.gameObject.SetActive(true);
			Content3.text = message.content3;
			this.Icon.localPosition  = new Vector3(-2,150, 0);
		}

    }


}
