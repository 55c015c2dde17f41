/*
 * Hosts the skill-loadout screen. It tracks the selected grid tab, whose description label changes
 * with the tab. It routes button clicks to the skill chooser and to the upgrade panel, and opens
 * skill detail dialogs on request from the item scripts.
 */
using UnityEngine;
using OBRANOR;
using OBRANOR.Config;

public class SkillWindow : WindowBase
{

    public SkillChosePanel chosePanel;
    public SkillUpgradePanel upgradePanel;
    private SkillGridType mcurrGridType;

    public UILabel TabDesLable;
    
    public SkillGridType currGridType
    {
        get { return mcurrGridType; }
        set
        {
            // The label only refreshes on a real change, so setting the same tab again does
            // nothing.
            if (mcurrGridType != value)
            {
                mcurrGridType = value;
                ChangeTabDes();
            }
        }
    }

    private void ChangeTabDes()
    {
        // Grid types map to list slots shifted by one. For example, type 1 reads TabDesIdList[0].
        int index = (int) (mcurrGridType - 1);
        TabDesLable.text = LanguageRead.TextById( Singleton<GameData>.Instance.skillData.TabDesIdList[index]);
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        string Name = go.name;
	    switch (Name)
	    {
	        case "ErsetzenBtn":
	            ShowChoseSkillPanel();
	            break;
	        case "UpgradeBtn":
	            // When ShowFuncEnableTip returns true, the upgrade panel is not opened.
	            if (GameLogic.ShowFuncEnableTip(5031,false))
	                return;
	            ShowUpgradePanel();
	            break;
	    }        
    }

    public void ShowChoseSkillPanel()
    {
        chosePanel.Show(currGridType);
    }

    public void ShowSkillDeatilWind(SkillInfo_detail skill)
    {
        UIManager.Instance.openDialogWindow<SkillDetailWindow>((c)=>c.Show(skill));
    }

    public void ShowUpgradePanel()
    {
        upgradePanel.Show();
    }
}
