/*
 * Lists the feather drops held in the wing data, one item button per drop, and redraws whenever an
 * UpdateWing event fires while the window is enabled. OK closes the window and Retry sends another
 * SendHeavenFeather request through WingLogic. The handler is unregistered both on disable and in
 * doDestroy.
 */
using UnityEngine;
using LanveTo;
using OBRANOR.Config;
using Assets.Scripts.R2Core;
using OBRANOR;

public class WingRwdWindow : WindowBase 
{
    public GameObject[] itemBtns;

    void Awake()
    {
        ShowUI();
    }

    void OnEnable()
    {
        EventManager.Instance.RegisterEvent(EventManager.EventType.UpdateWing, UpdateWingUIHandel);
    }

    void OnDisable()
    {
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateWing, UpdateWingUIHandel);
    }

    public override void OnStart()
    {
        base.OnStart();
    }

    public override void doDestroy()
    {
        base.doDestroy();
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateWing, UpdateWingUIHandel);
    }

    private void UpdateWingUIHandel(params object[] par)
    {
        ShowUI();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "OK_Button":
                {
                    UIManager.Instance.removeWindow<WingRwdWindow>();
                }
                break;
            case "Retry_Button":
                {
                    WingLogic.Instance.SendHeavenFeather();
                }
                break;
        }
    }

    public void ShowUI()
    {
        // Buttons past the drop count are hidden, and drops beyond the number of buttons are not
        // shown. Each visible button takes its icon from the item config of its drop and a label
        // of "X" plus the amount, e.g. X3.
        int dropCount = GameData.Instance.wingData.featherDropList.Count;
        for (int i = 0; i < itemBtns.Length; i++)
        {
            if (i < dropCount)
            {
                itemBtns[i].SetActive(true);
                INFO_FEATHER_DROP data = GameData.Instance.wingData.featherDropList[i];
                UISprite icon = itemBtns[i].transform.FindChild("Icon/Sprite").GetComponent<UISprite>();
                icon.spriteName = R2ConfigBase<int, R2CfgItem>.dataMap.Get(data.itemId).icon;
                UILabel label = itemBtns[i].transform.FindChild("Text").GetComponent<UILabel>();
                label.text = "X" + data.num;
            }
            else
            {
                itemBtns[i].SetActive(false);
            }
        }
    }
}
