/*
 * Shows how full the equipment bag is as "items/capacity" and sends its buttons to the sell,
 * bag-expansion popup and smelt dialogs. The count is drawn once in Awake and drawn again whenever
 * an UpdatePackEquip event fires while the window is enabled. The handler is registered in
 * OnEnable and removed in OnDisable and again in doDestroy.
 */
using UnityEngine;
public class PackWindow : WindowBase
{
    private void Awake()
    {
        ShowBagNumLabel();
    }
    private void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateBagNumHandel);
    }
    private void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateBagNumHandel);
    }
    public override void OnStart()
    {
        base.OnStart();
        // The guide is started with this window's ID only after the base start logic has run.
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.PackWindow);
    }
    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateBagNumHandel);
    }
    private void UpdateBagNumHandel(params object[] par)
    {
        ShowBagNumLabel();
    }
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "SellBtn":
                // When ShowFuncEnableTip returns true for function 4004, the handler stops here
                // and the sell dialog is not opened; SmeltBtn does the same with 4005.
                if (GameLogic.ShowFuncEnableTip(4004, false))
                {
                    return;
                }
                Singleton<UIManager>.Instance.openDialogWindow<SellItemsWindow>();
                break;
            case "AddBtn":
                // OpenPopwindow is passed as the callback that receives the CommonPopWindow
                // instance, so the popup type is set before UiSHow draws it.
                Singleton<UIManager>.Instance.openDialogWindow<CommonPopWindow>(OpenPopwindow);
                break;
            case "SmeltBtn":
                if (GameLogic.ShowFuncEnableTip(4005, false))
                {
                    return;
                }
                Singleton<UIManager>.Instance.openDialogWindow<SmeltWindow>();
                break;
        }
    }

    public void OpenPopwindow(CommonPopWindow arg1)
    {
        arg1.type = commonPopType.commonPopType_type3;
        arg1.UiSHow();
    }
    public void ShowBagNumLabel()
    {
        // The text is the bag key count over capacity; for example, 23 keys and a capacity of 50
        // give "23/50".
        UILabel labelTemp = transform.FindChild("EquipContain/EquipWidget/BagBg/Num").GetComponent<UILabel>();
        labelTemp.text = Singleton<GameData>.Instance.equipBagKeyList.Count + "/" + Singleton<GameData>.Instance.capcity;
    }
}
