/*
 * Arena result window. Show draws the rank badge and stores the rank, and Start sets up the share
 * toggle and chains two Spine effects. Confirm saves the toggle, may share using the stored rank,
 * then swaps this window for ArenaWindow, so Show must run before confirm.
 */
using UnityEngine;

public class ArenaSuccess : WindowBase
{
	public UISprite icon1;
	public UISprite icon2;
	public UILabel itemLabel;
	public UIButton confirmBtn;
    public GameObject shareFB;
    public GameObject Eff_back1;
    public GameObject Eff_back2;

    /// <summary>
    /// Rank kept from Show for the share call in OnConfirmClick; it stays 0 if Show was never
    /// called.
    /// </summary>
    int m_iRankID;

    void Awake()
	{
		EventDelegate.Add(confirmBtn.onClick, OnConfirmClick);
	}


	void Start()
	{
        if (Singleton<GameData>.Instance.loginData.loginType == "4")
        {
            shareFB.SetActive(true);
        }
        else
        {
            shareFB.SetActive(false);
        }


        UIToggle selectObj = shareFB.transform.FindChild("Select").GetComponent<UIToggle>();
        // The toggle is seeded from fbSign[3] even when the share object is hidden.
        selectObj.value = Singleton<GameData>.Instance.fbSign[3];


        Eff_back1.SetActive(true);
        Eff_back2.SetActive(false);
        SkeletonAnimation spine_1 = Eff_back1.GetComponent<SkeletonAnimation>();
        spine_1.Reset();
        // When the first effect finishes, Eff_back1SpineComplete hides it and restarts the second
        // one.
        spine_1.state.Complete += Eff_back1SpineComplete;
    }

	void OnConfirmClick()
	{
        if (Singleton<GameData>.Instance.loginData.loginType == "4")
        {
            UIToggle selectObj = shareFB.transform.FindChild("Select").GetComponent<UIToggle>();
            // The toggle state is written back before it is checked, so the choice carries over to
            // the next time this window opens.
            Singleton<GameData>.Instance.fbSign[3] = selectObj.value;

            if (Singleton<GameData>.Instance.fbSign[3])
            {
                FacebookObject.Instance.ShareLinks(string.Format(LanguageRead.TextById("FaceBookShare3003"), m_iRankID), FacebookObject.fbType.type1, m_iRankID);
            }
        }

		Singleton<UIManager>.Instance.openWindow<ArenaWindow>();
		Singleton<UIManager>.Instance.removeWindow(this);
	}
	
	public void Show(int rankID)
	{
        m_iRankID = rankID;

		// Ranks of 3 or lower, zero and negatives included, get one named badge such as No_2;
		// higher ranks are drawn as digits.
		if (rankID <= 3)
		{
			icon1.gameObject.SetActive(true);
			icon2.gameObject.SetActive(false);
			icon1.spriteName = string.Format("No_{0}" ,rankID);
            icon1.transform.FindChild("Label").GetComponent<UILabel>().text = string.Format("NO.{0}", rankID);
		}
		else
		{
			icon1.gameObject.SetActive(false);
			icon2.gameObject.SetActive(true);
			// Splits the rank into tens and ones: rank 27 gives a=2 and b=7, so sprites R_02 and
			// R_07, with the badge shifted left by half its width; ranks 4 to 9 have a=0 and show
			// one digit at x=0.
			int a = rankID / 10;
			int b = rankID % 10;
			if (a != 0)
			{
				icon2.spriteName = string.Format("R_0{0}" ,a);
                icon2.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = string.Format("R_0{0}", b);

                icon2.transform.localPosition = new Vector3(-icon2.localSize.x / 2f, icon2.transform.localPosition.y, icon2.transform.localPosition.z);
            }
			else
            {
                icon2.spriteName = string.Format("R_0{0}", b);
                icon2.transform.FindChild("Sprite").gameObject.SetActive(false);

                icon2.transform.localPosition = new Vector3(0, icon2.transform.localPosition.y, icon2.transform.localPosition.z);
            }
		}
		itemLabel.text = string.Format(LanguageRead.TextById("FaceBookShare2002", rankID));
	}

    void Eff_back1SpineComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        Eff_back1.SetActive(false);
        Eff_back2.SetActive(true);
        SkeletonAnimation spine_1 = Eff_back2.GetComponent<SkeletonAnimation>();
        spine_1.Reset();
    }


}
