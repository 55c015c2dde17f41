/*
 * Window for buying gold and silver apples. OnAwake registers for UpdateEXPAppleInfo, binds the
 * three buttons and requests the apple info. The labels and effects are filled only when that
 * event arrives. The gold button sends pay type 1 and the silver button sends type 2, and these
 * match the ApplyType values whose effect is shown. doDestroy removes the event and the two
 * purchase handlers.
 */
using OBRANOR;
using UnityEngine;

public class EXPAppleWindow : WindowBase
{
    public UILabel worldlevelLabel;
    public UILabel mylevelLabel;
    public UILabel levelgapLabel;
    public UIButton silverAppleBtn;
    public UIButton goldAppleBtn;
    public UIButton checkRankBtn;
    public UILabel priceLabel;
    public GameObject silverAppleEffect;
    public GameObject goldAppleEffect;

    public override void OnAwake()
    {
        base.OnAwake();

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateEXPAppleInfo, OnEXPAppleInfoUpdate);

        EventDelegate.Add(silverAppleBtn.onClick, OnSilverButtonClick);
        EventDelegate.Add(goldAppleBtn.onClick, OnGoldButtonClick);
        EventDelegate.Add(checkRankBtn.onClick, OnCheckRankButtonClick);

        EXPAppleLogic.ReqAppleInfo();
    }

	private void OnCheckRankButtonClick()
	{
		// When ShowFuncEnableTip returns true, the method returns and the ranking list is not
		// opened.
		if (GameLogic.ShowFuncEnableTip(1105))
		{
			return;
		}
		
        Singleton<UIManager>.Instance.openDialogWindow<RankingListPanel>(c =>
        {
            c.Show((int) TheMarketRankListType.goldenapple);
            // The ranking panel's own-rank label is replaced by the average level text rather than
            // a rank.
            c.SetMyRankLabelCallback = () =>
			{
				c.MyrankLabel.text = LanguageRead.TextById("goldapple1002", EXPAppleData.Data.appleInfo.avgLv);
			};
        });
	}
	
	private void OnSilverButtonClick()
	{
		EXPAppleLogic.ReqPayApple(2);
	}

	private void OnGoldButtonClick()
	{
		EXPAppleLogic.ReqPayApple(1);
	}

	private void OnEXPAppleInfoUpdate(params object[] par)
	{
		worldlevelLabel.text = LanguageRead.TextById("goldapple1002", EXPAppleData.Data.appleInfo.avgLv);
		mylevelLabel.text = LanguageRead.TextById("goldapple1003", Singleton<GameData>.Instance.playerData.iLv);
		// The gap is clamped at zero. An average of 50 with player level 40 shows 10, while player
		// level 55 would give −5, shown as 0.
		int levelgap = EXPAppleData.Data.appleInfo.avgLv - Singleton<GameData>.Instance.playerData.iLv;
		if (levelgap < 0)
		{
			levelgap = 0;
		}
		levelgapLabel.text = LanguageRead.TextById("goldapple1004", levelgap);
		priceLabel.text = OBRANOR.Config.R2cfgCommon.dataMap["goldapple_price"].value;

		// Both effects are cleared first, so at most one shows. Any ApplyType other than 1 or 2
		// shows neither.
		silverAppleEffect.gameObject.SetActive(false);
		goldAppleEffect.gameObject.SetActive(false);
		switch (EXPAppleData.ApplyType)
		{
			case 1:
				goldAppleEffect.gameObject.SetActive(true);
				break;
			case 2:
				silverAppleEffect.gameObject.SetActive(true);
				break;
			default:
				break;
		}
	}

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateEXPAppleInfo, OnEXPAppleInfoUpdate);

        EventDelegate.Remove(silverAppleBtn.onClick, OnSilverButtonClick);
        EventDelegate.Remove(goldAppleBtn.onClick, OnGoldButtonClick);
    }
}
