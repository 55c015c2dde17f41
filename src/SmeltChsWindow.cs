/*
 * Confirms the chosen equipment for smelting: it shows how many items are picked out of six. On
 * confirm, it rebuilds the working smelt list from the picked copy, refreshes an open SmeltWindow,
 * and then closes itself.
 */
using UnityEngine;
public class SmeltChsWindow : WindowBase
{
    public UILabel m_oNum;
    void Awake()
    {
    }
	void Start () 
    {
        SetNum();
	}
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch(go.name)
        {
            case "ConfirmBtn":
                // Clearing first makes confirm replace the list rather than append to it; each key
                // then goes back in through EquipSmeltKeyListAdd.
                Singleton<GameData>.Instance.equipSmeltKeyList.Clear();
                for(int i=0; i<Singleton<GameData>.Instance.equipSmeltKeyListCopy.Count; i++)
                {
                    Singleton<PackLogic>.Instance.EquipSmeltKeyListAdd(Singleton<GameData>.Instance.equipSmeltKeyListCopy[i]);
                }
                SmeltWindow oWindow = Singleton<UIManager>.Instance.getWindow<SmeltWindow>();
                // SmeltWindow may not be open, so the refresh is skipped when getWindow returns
                // null.
                if(oWindow != null)
                {
                    oWindow.ShowSmeltEquip();
                }
                Singleton<UIManager>.Instance.removeWindow(this, null);
                break;
        }
    }
    public void SetNum()
    {
        int chosenCount = Singleton<GameData>.Instance.equipSmeltKeyListCopy.Count;
        // For example, 4 picked keys show "4/6"; the six is fixed here in the label text.
        m_oNum.text = chosenCount + "/6";
    }
}
