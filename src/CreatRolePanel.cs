/*
 * Drives character creation: three CharaccterChose entries form the career carousel, a toggle
 * picks the sex and a field holds the name. Show arranges the carousel at random, points every
 * entry's Callback at the label refresh and fills in a generated name. Clicks and horizontal
 * swipes rotate the carousel, and the sex toggle reloads the three Spine models. The create button
 * sends the career, name and sex to the login system.
 */
using Lean.Touch;
using OBRANOR;
using System;
using UnityEngine;

public class CreatRolePanel :MonoBehaviour
{
    public UILabel roledes;
    public UILabel roleKey;
    public UIInput NameInput;
    public UIButton randomBtn;
    public UIButton CreatBtn;
    
    public UIToggle Man;

    public SkeletonAnimation[] Spines;

    public CharaccterChose[] cha;

    ENUM_CAREER mcareer;
    Sex msex;
    string m_strRandomName = string.Empty;
    void Awake()
    {
        EventDelegate.Add(randomBtn.onClick, onRandowClick);
        EventDelegate.Add(CreatBtn.onClick, onCreatBtnClick);
        EventDelegate.Add(Man.onChange, OnManChange);
        // OnFingerSwipe is a static LeanTouch event, so OnDestroy removes this handler again.
        LeanTouch.OnFingerSwipe += OnFingerSwipe;
    }

    private void OnDestroy()
    {
        LeanTouch.OnFingerSwipe -= OnFingerSwipe;
    }


    private void OnFingerSwipe(Lean.Touch.LeanFinger obj)
    {
        // A rightward swipe acts like clicking the left character and a leftward one like clicking
        // the right. All three share the Callback set in Show, so invoking it on any of them
        // refreshes the labels for the new centre. A zero horizontal delta does nothing.
        if(obj.SwipeDelta.x > 0)
        {
            CharaccterChose.CenterCha.ClickLeftCha();
            CharaccterChose.LeftCha.Callback();
        }
        else if(obj.SwipeDelta.x <0)
        {
            CharaccterChose.CenterCha.ClickRightCha();
            CharaccterChose.rightCha.Callback();
        }
    }

    void OnManChange()
    {
        if (Man.value)
        {
            msex = Sex.male;
            ChangeSpine(1);
        }
        else
        {
            msex = Sex.female;
            ChangeSpine(0);
        }
    }

    /// <summary>
    /// The toggle's true state selects index 1 and false selects index 0 of each hero's modelID
    /// array.
    /// </summary>
    void ChangeSpine(int sex)
    {
        LoadResource(ENUM_CAREER.Warrior, sex);
        LoadResource(ENUM_CAREER.Huntsman, sex);
        LoadResource(ENUM_CAREER.Master, sex);
    }

    void LoadResource(ENUM_CAREER career, int sex)
    {
        int modelKey = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgHero>.dataMap.Get((int)career).
            modelID[sex];

        string model = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgModel>.dataMap.Get(modelKey).model;
        string asserPath = "Spine/" + model + "/" + model + "_SkeletonData";

        Singleton<AssetCacheMgr>.Instance.LoadResource<SkeletonDataAsset>(asserPath, (asset) =>
        {                      
            // Spines is indexed by the career's integer value minus one; once the asset loads, the
            // model is reset and set to loop its idle animation.
            Spines[((int)career) - 1].name = name;                       
            Spines[((int)career) - 1].skeletonDataAsset = asset;           
            Spines[((int)career) - 1].Reset();            
            Spines[((int)career) - 1].loop = true;            
            Spines[((int)career) - 1].AnimationName = "idle";
        });
    }

    void onCreatBtnClick()
    {
        // The request is sent before analytics, so an analytics failure caught below cannot stop
        // role creation. Name event 0 means the last generated name was kept, and 1 means the name
        // was edited or typed.
        if (!string.IsNullOrEmpty(NameInput.value))
        {
            Singleton<SysLogin>.Instance.reqCreatRole((byte)mcareer, NameInput.value, (int)msex);
            try
            {
                string tempcareer = string.Format("{0} + {1}", mcareer, (int)msex);
                GoogleAnalyticsObject.Instance.CreateCharacterEvent(tempcareer);

                if (m_strRandomName == NameInput.value)
                {
                    GoogleAnalyticsObject.Instance.CharacterNameEvent(0);
                }
                else
                {
                    GoogleAnalyticsObject.Instance.CharacterNameEvent(1);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message + "\n" + e.StackTrace);
            }
        }
        else
        {
            TipsManager.Instance.ShowTips("角色名不能为空", R2Color.ItemRed);
        }
    }

    void onRandowClick()
    {
        NameInput.value = GetRandomName();
    }

    string GetRandomName()
    {
        // Remembers the generated name so the create handler can tell whether the player kept it.
        string name = NameFactory.Instance.CreatName(msex);
        m_strRandomName = name;
        return name;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        System.Random r = new System.Random();
        // ss % 3 picks one of three arrangements; ss 7 gives 1, which puts cha[0] left, cha[2]
        // centre and cha[1] right.
        int ss = r.Next(1, 90000);
        int i = ss % 3;

        if (i == 0)
        {
            CharaccterChose.SetDefult(cha[2], cha[1], cha[0]);
        }
        else if (i == 1)
        {
            CharaccterChose.SetDefult(cha[0], cha[2], cha[1]);
        }
        else
        {
            CharaccterChose.SetDefult(cha[1], cha[0], cha[2]);
        }

        for (int j = 0; j < cha.Length; j++)
        {
            cha[j].Callback = callback;
        }
        // Called once directly so the labels match the initial centre before any rotation.
        callback();
        NameInput.value = GetRandomName();
    }

    void callback()
    {        
        // The career always follows the centre character, and for any career outside the three
        // cases the labels keep their previous text.
        mcareer = CharaccterChose.CenterCha.Career;

        switch (mcareer)
        {
            case ENUM_CAREER.Warrior:
                roledes.text =LanguageRead.TextById("loading1007");
                roleKey.text = LanguageRead.TextById("loading1008");
                break;
            case ENUM_CAREER.Huntsman:
                roledes.text = LanguageRead.TextById("loading1009");
                roleKey.text = LanguageRead.TextById("loading1010");
                break;
            case ENUM_CAREER.Master:
                roledes.text = LanguageRead.TextById("loading1011");
                roleKey.text = LanguageRead.TextById("loading1012");
                break;
            default:
                break;
        }
    }
}
