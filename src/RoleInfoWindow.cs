/*
 * Runs the player profile window: portrait, level, name, career icon, account id, signature and
 * guild. It also lets the player edit the signature or rename. Events refresh the names after a
 * signature update and the whole view after a guild update. Renaming uses item 10093 if the bag
 * holds any, otherwise requires at least 100 diamonds.
 */
using UnityEngine;
using OBRANOR;

public class RoleInfoWindow : WindowBase
{

    public UISprite icon;
    public UILabel lvNumLabel;
    public UILabel nameLabel;
    public UISprite job;
    public UILabel roleUIDLabel;
    public UILabel guildUIDLabel;
    public UILabel guildNameLabel;
    public UILabel roleName;

    public GameObject editeContain;
    public UIInput signInput;

    public GameObject modifyNameContain;
    public UIInput nameInput;
    void Awake()
    {

    }

    void Start()
    {
        ShowMainUI();
        // CloseEditeContain hides modifyNameContain, so the rename panel starts closed.
        CloseEditeContain();
    }

    void OnEnable()
    {
        // Each registration here is removed again in OnDisable and doDestroy.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSign, UpdateSignUIHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GuildInfoUpdate, UpdateInfoUIHandel);
    }
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSign, UpdateSignUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GuildInfoUpdate, UpdateInfoUIHandel);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSign, UpdateSignUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GuildInfoUpdate, UpdateInfoUIHandel);
    }
    void UpdateSignUIHandel(params object[] par)
    {
        UpdatePersonName();
    }

    void UpdateInfoUIHandel(params object[] par)
    {
        ShowMainUI();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "EditeBtn":
                OpenEditeContain();
                break;
            case "CancleBtn":
                editeContain.SetActive(false);
                break;
            case "ConfirmBtn":
                editeContain.SetActive(false);
                // The edit panel closes before validation; an empty signature shows a red notice
                // and nothing is sent.
                if (signInput.value == string.Empty)
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("personal12"), R2Color.RED);
                }
                else
                {
                    Singleton<PlayerLogic>.Instance.SendRoleSetSign(signInput.value);
                }

                break;
            case "ModifyNameBtn":
                OpenModifyNameContain();
                break;
            case "NameCancleBtn":
                CloseModifyNameContain();
                break;
            case "NameConfirmBtn":
                if (nameInput.value != string.Empty)
                {
                    // The rename item takes priority over diamonds; the rename panel closes after
                    // any attempt, including when diamonds are short.
                    int itmeNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10093);
                    if (itmeNum > 0)
                    {
                        Singleton<PlayerLogic>.Instance.SendRename(10093,nameInput.value);
                    }
                    else if(Singleton<GameData>.Instance.playerData.iDiamond >= 100)
                    {
                        // Without the item, the rename request passes 2 instead of 10093.
                        Singleton<PlayerLogic>.Instance.SendRename(2,nameInput.value);
                    }else
                    {
                        Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                    }
                    CloseModifyNameContain();
                }
                else
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("name1003"), R2Color.RED);
                }
                break;
            default:
                break;

        }
    }

    public void ShowMainUI()
    {
        PlayerData data = Singleton<GameData>.Instance.playerData;
        GuildData gdata = Singleton<GameData>.Instance.guildData;
        if (data != null && gdata != null)
        {
            icon.spriteName = data.strIcon;
            lvNumLabel.text = LanguageRead.TextById("Basic_302") + data.iLv;
            nameLabel.text = data.strRoleName;
            // The career value is used directly as an index into careerIconName.
            job.spriteName = PlayerData.careerIconName[(int)data.iCareer];
            roleUIDLabel.text = data.iAccId.ToString();
            roleName.text = data.StrSign;
            string tmpStr = gdata.gid.ToString();
            // A guild id of 0 from guild data falls back to the player's iGuildId, and an empty
            // guild name falls back to strGuildName.
            if (tmpStr == "0")
            {
                tmpStr = data.iGuildId.ToString();
            }
            string tmpName = gdata.gName;
            if (tmpName.Length == 0)
            {
                tmpName = data.strGuildName;
            }
            guildUIDLabel.text = tmpStr;
            guildNameLabel.text = tmpName;
        }
    }

    public void UpdatePersonName()
    {
        PlayerData data = Singleton<GameData>.Instance.playerData;
        // Copies the current input text into strSign, then shows it through StrSign.
        data.strSign = signInput.value;
        roleName.text = data.StrSign;
        nameLabel.text = data.strRoleName;
    }

    public void OpenEditeContain()
    {
        editeContain.SetActive(true);
        PlayerData data = Singleton<GameData>.Instance.playerData;
        // With no signature, placeholder text is written to the UILabel on the input's object
        // rather than to the input's value.
        if (data.strSign != string.Empty)
        {
            signInput.value = data.strSign;
        }
        else
        {
            string tmpstr = LanguageRead.TextById("personal9");
            signInput.transform.GetComponent<UILabel>().text = tmpstr;
        }
    }
    public void CloseEditeContain()
    {
        modifyNameContain.SetActive(false);
    }

    public void OpenModifyNameContain()
    {
        modifyNameContain.SetActive(true);
        GameObject item1 = modifyNameContain.transform.FindChild("item1").gameObject;
        GameObject item2 = modifyNameContain.transform.FindChild("item2").gameObject;
        int itmeNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10093);
        // item1 is shown when the rename item is owned, item2 otherwise, matching the priority
        // used by NameConfirmBtn.
        if(itmeNum >0)
        {
            item1.SetActive(true);
            item2.SetActive(false);
        }else
        {
            item1.SetActive(false);
            item2.SetActive(true);
        }
    }

    public void CloseModifyNameContain()
    {
        modifyNameContain.SetActive(false);
    }
}
