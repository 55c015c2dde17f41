/*
 * Confirmation dialog for wiping a mercenary's strengthen. It shows the icon of a fixed required
 * item and its bag count, then sends the wipe request for the id given to Init. The count
 * refreshes on consumable-bag updates while the window is enabled. Cancel and close both just
 * remove the window.
 */
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class MercStrenthenForgetWindow : WindowBase
{
    public UILabel countLabel;
    public UISprite icon;
    public UIButton cancelBtn;
    public UIButton EnsureBtn;
    public UIButton CloseBtn;

    int mid;
    void Awake()
    {
        EventDelegate.Add(cancelBtn.onClick, OnCancelBtnClick);
        EventDelegate.Add(EnsureBtn.onClick, OnEnsureBtnClick);
        EventDelegate.Add(CloseBtn.onClick, OnCancelBtnClick);
    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackConsume, OnItemUpdate);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackConsume, OnItemUpdate);
    }

    void OnItemUpdate(params object[] par)
    {
        UpdateCount();
    }
    void UpdateCount()
    {
        // Shown as "held/1", green when at least one is held and red when none is.
        int count = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10117);
        if (count > 0)
        {
            countLabel.text = count.ToString().SetTextColor(R2Color.green) + "/1";
        }
        else
        {
            countLabel.text = count.ToString().SetTextColor(R2Color.red) + "/1";
        }
    }

    void OnEnsureBtnClick()
    {
        int count = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10117);
        // The bag is checked again at click time, so a stale label cannot send a request with zero
        // items held.
        if (count > 0)
        {
            Singleton<MercLogic>.Instance.ReqWipeStrenthen(mid);
        }
        else
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("mercenaryStrengthen1013"));
        }
    }

    public void Init(int id)
    {
        // Stored for the wipe request sent from the ensure button.
        mid = id;
        R2CfgItem item = R2ConfigBase<int, R2CfgItem>.dataMap.Get(10117);
        icon.spriteName = item.icon;
        UpdateCount();
    }
    void OnCancelBtnClick()
    {
        Singleton<UIManager>.Instance.removeWindow(this, null);
    }
}
