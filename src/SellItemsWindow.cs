/*
 * Lets the player sell every bag equipment item of one colour tier at once, with Sell1Btn to
 * Sell4Btn mapped to white, green, blue and purple. Awake first has PackLogic.EquipClassify fill
 * the per-tier key lists in GameData and then draws their counts. Each button sends its whole tier
 * list through sendSellEquip, or shows a red tip when that list is empty. The UpdatePackEquip
 * handler is registered in OnEnable and removed in OnDisable and doDestroy.
 */
using UnityEngine;
public class SellItemsWindow : WindowBase
{
    private void Awake()
    {
        // EquipClassify must run before ShowEquipNumLabel, because the label method only reads the
        // tier lists and does not build them.
        Singleton<PackLogic>.Instance.EquipClassify();
        ShowEquipNumLabel();
    }
    private void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipNumHandel);
    }
    private void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipNumHandel);
    }
    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipNumHandel);
    }
    /// <summary>
    /// This handler only reads the tier lists again; it does not call EquipClassify, so the counts
    /// come from whatever the lists hold when the event fires.
    /// </summary>
    private void UpdateEquipNumHandel(params object[] par)
    {
        ShowEquipNumLabel();
    }
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "Sell1Btn":
                // A tier is sold only when its list has at least one key, so an empty tier never
                // reaches sendSellEquip.
                if (Singleton<GameData>.Instance.equipWhiteKeyList.Count > 0)
                {
                    Singleton<PackLogic>.Instance.sendSellEquip(Singleton<GameData>.Instance.equipWhiteKeyList);
                }
                else
                {
                    // All four tiers show the same "Backpack1023" tip in red when they are empty.
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1023"), R2Color.red);
                }
                break;
            case "Sell2Btn":
                if (Singleton<GameData>.Instance.equipGreenKeyList.Count > 0)
                {
                    Singleton<PackLogic>.Instance.sendSellEquip(Singleton<GameData>.Instance.equipGreenKeyList);
                }
                else
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1023"), R2Color.red);
                }
                break;
            case "Sell3Btn":
                if (Singleton<GameData>.Instance.equipBlueKeyList.Count > 0)
                {
                    Singleton<PackLogic>.Instance.sendSellEquip(Singleton<GameData>.Instance.equipBlueKeyList);
                }
                else
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1023"), R2Color.red);
                }
                break;
            case "Sell4Btn":
                if (Singleton<GameData>.Instance.equipPurpleKeyList.Count > 0)
                {
                    Singleton<PackLogic>.Instance.sendSellEquip(Singleton<GameData>.Instance.equipPurpleKeyList);
                }
                else
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1023"), R2Color.red);
                }
                break;
        }
    }
    public void ShowEquipNumLabel()
    {
        // Each label shows "x" followed by its tier's count; for example, 3 white keys give "x3".
        // Frames 1 to 4 map to white, green, blue and purple in that order.
        UILabel labelTemp1 = transform.FindChild("Other/Frame1/Num1Label").GetComponent<UILabel>();
        labelTemp1.text = "x" + Singleton<GameData>.Instance.equipWhiteKeyList.Count;

        UILabel labelTemp2 = transform.FindChild("Other/Frame2/Num2Label").GetComponent<UILabel>();
        labelTemp2.text = "x" + Singleton<GameData>.Instance.equipGreenKeyList.Count;

        UILabel labelTemp3 = transform.FindChild("Other/Frame3/Num3Label").GetComponent<UILabel>();
        labelTemp3.text = "x" + Singleton<GameData>.Instance.equipBlueKeyList.Count;

        UILabel labelTemp4 = transform.FindChild("Other/Frame4/Num4Label").GetComponent<UILabel>();
        labelTemp4.text = "x" + Singleton<GameData>.Instance.equipPurpleKeyList.Count;
    }
}
