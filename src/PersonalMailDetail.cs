/*
 * A popup for one personal mail. Show stores the mail and a delete callback, then fills the level,
 * sender, content, a dd/MM/yy date and an avatar. Reply opens the mail window for the sender, and
 * delete sends the request, runs the callback and hides the popup.
 */
using UnityEngine;
using LanveTo;
using OBRANOR;

public class PersonalMailDetail : MonoBehaviour {

	public UISprite  Icon;
	public UILabel RoleName;
	public UILabel  Tips;
	public UILabel content;
	public UILabel LvLable;
	public UIButton DeleteBtn;
	public UIButton ReBtn;
	public UIButton closeBtn;
	private INFO_MAIL_PERSONAL mMail;
	/// <summary>
	/// Invoked without a null check, so Show must pass a callback before delete can be clicked.
	/// </summary>
	public System.Action DeleteCallback;
	// Use this for initialization
	void Awake () {
		EventDelegate.Add(DeleteBtn.onClick, OndeleteClick);
		EventDelegate.Add(ReBtn.onClick, OnReClick);
		EventDelegate.Add(closeBtn.onClick, OnClose);
	}

	void OnClose()
	{
		ClosePanel();
	}

	void ClosePanel()
	{
		gameObject.SetActive(false);

	}

	void OnReClick()
	{
		Singleton<UIManager>.Instance.getWindow<MailWindow>().ShowMailWindow(mMail.fromName,2);
		ClosePanel();
	}
	void OndeleteClick()
	{
		Singleton<MailLogic>.Instance.RequestDeletePerMail(mMail);
		DeleteCallback();
		ClosePanel();
	}

	public void Show (INFO_MAIL_PERSONAL mail,System.Action deleteCallBack)
	{
		DeleteCallback = deleteCallBack;
		LvLable.text=LanguageRead.TextById("Basic_302")+mail.lv;
		gameObject.SetActive(true);
		mMail = mail;
		RoleName.text = mail.fromName;
		content.text  =mail.content;
		Tips.text = string.Format("{0:dd/MM/yy}", Singleton<TimeManager>.Instance.StampToDateTime(mail.time));
		// The avatar comes from the hero config found by career, then the model config at
		// modelID[sex]. When the hero is missing, the icon keeps its previous sprite.
		OBRANOR.Config.R2CfgHero mCfg = DictionaryExtend.Get<int, OBRANOR.Config.R2CfgHero>(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgHero>.dataMap, (int)mail.career);
		if (mCfg!=null)
		{
			Icon.spriteName= DictionaryExtend.Get<int, OBRANOR.Config.R2CfgModel>(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgModel>.dataMap, mCfg.modelID[(int)mail.sex]).avatar;
		}
		else
		{
			Debug.Log("数据错误");
		}
      
	}
}
