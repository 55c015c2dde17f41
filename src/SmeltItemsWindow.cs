/*
 * Smelts all bag equipment of one colour tier at once, with Sell1Btn to Sell5Btn mapped to white,
 * green, blue, purple and orange. Classification happens inside ShowEquipNumLabel through
 * EquipSmeltClassify, so every redraw, in Awake and on each UpdateMeltUI event, regroups the tier
 * lists before counting them. Each button sends its tier list through SendMeltResult; orange first
 * asks for confirmation, and an empty tier shows a red tip instead. The handler is registered in
 * OnEnable and removed in OnDisable and doDestroy.
 */
using UnityEngine;
public class SmeltItemsWindow : WindowBase
{
    private void Awake()
    {
        // Awake draws the counts once on its own, so the first display does not wait for an
        // UpdateMeltUI event.
        ShowEquipNumLabel();
    }
    private void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMeltUI, UpdateEquipNumHandel);
    }
    private void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMeltUI, UpdateEquipNumHandel);
    }
    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMeltUI, UpdateEquipNumHandel);
    }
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
                if (Singleton<GameData>.Instance.equipWhiteKeyList.Count != 0)
                {
                    // The first four tiers are sent at once with no confirmation step.
                    Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipWhiteKeyList);
                } 
                else
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipSmelting1006"), R2Color.red);
                break;
            case "Sell2Btn":
                if (Singleton<GameData>.Instance.equipGreenKeyList.Count != 0)
                {
                    Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipGreenKeyList);
                } 
                else
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipSmelting1006"), R2Color.red);
                break;
            case "Sell3Btn":
                if (Singleton<GameData>.Instance.equipBlueKeyList.Count != 0)
                {
                    Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipBlueKeyList);
                } 
                else
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipSmelting1006"), R2Color.red);
                break;
            case "Sell4Btn":
                if (Singleton<GameData>.Instance.equipPurpleKeyList.Count != 0)
                {
                    Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipPurpleKeyList);
                }
                else
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipSmelting1006"), R2Color.red);
                break;
            // Orange is the only tier gated by ShowConfirmBox; an empty orange list shows the tip
            // and no box.
            case "Sell5Btn":
                if (Singleton<GameData>.Instance.equipOrangeKeyList.Count != 0)
                {
                    Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Smelt, LanguageRead.TextById("EquipSmelting1005"), LanguageRead.TextById("EquipSmelting1008"), (ok) =>{
                        // SendMeltResult runs only when ok is true, so cancelling the box sends
                        // nothing. The orange list is read when the callback runs, not when the
                        // box opens.
                        if(ok)
                        {
                            Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipOrangeKeyList);
                        }
                    });
                }
                else
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipSmelting1006"), R2Color.red);
                break;
        }
    }
    public void ShowEquipNumLabel()
    {
        // Reclassifying here keeps the shown counts and the lists the buttons send in step as of
        // the last redraw; the buttons themselves do not reclassify.
        Singleton<PackLogic>.Instance.EquipSmeltClassify();
        UILabel labelTemp1 = transform.FindChild("Other/Frame1/Num1Label").GetComponent<UILabel>();
        labelTemp1.text = "x" + Singleton<GameData>.Instance.equipWhiteKeyList.Count;

        UILabel labelTemp2 = transform.FindChild("Other/Frame2/Num2Label").GetComponent<UILabel>();
        labelTemp2.text = "x" + Singleton<GameData>.Instance.equipGreenKeyList.Count;

        UILabel labelTemp3 = transform.FindChild("Other/Frame3/Num3Label").GetComponent<UILabel>();
        labelTemp3.text = "x" + Singleton<GameData>.Instance.equipBlueKeyList.Count;

        UILabel labelTemp4 = transform.FindChild("Other/Frame4/Num4Label").GetComponent<UILabel>();
        labelTemp4.text = "x" + Singleton<GameData>.Instance.equipPurpleKeyList.Count;

        // The fifth frame shows the orange count; for example, 2 orange keys give "x2".
        UILabel labelTemp5 = transform.FindChild("Other/Frame5/Num5Label").GetComponent<UILabel>();
        labelTemp5.text = "x" + Singleton<GameData>.Instance.equipOrangeKeyList.Count;
    }
}
