/*
 * On wake it sorts the R2CfgVIP keys into levels, so that a page index maps to a level, then fills
 * the header and turns to the player's own level. The UpdateVIPLevel event repeats that work. page
 * is an index into levels, not a level itself. The paging buttons step it within 0 to Count-1, and
 * ShowPage reads the row at that index.
 */
using System.Collections.Generic;
using System.Linq;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// The VIP levels (R2CfgVIP): the player's level, the VIP experience towards the next level, and
/// the rights of one level at a time ("perkId,value" each, text "VIPRight_&lt;perkId&gt;"), paged with
/// LeftBtn and RightBtn from the player's own level.
/// </summary>
public class VIPWindow : WindowBase
{
    public UILabel vipLvLabel;
    public UILabel expLabel;
    public UIProgressBar expBar;
    public UILabel pageLvLabel;
    public UILabel rightsLabel;

    /// <summary>
    /// The config's level keys in ascending order, indexed by page.
    /// </summary>
    private List<int> levels;
    private int page;

    public override void OnAwake()
    {
        base.OnAwake();
        levels = R2ConfigBase<int, R2CfgVIP>.dataMap.Keys.OrderBy(l => l).ToList();
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateVIPLevel, OnVipLevel);
        UpdateVipInfo();
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateVIPLevel, OnVipLevel);
    }

    void OnVipLevel(params object[] par)
    {
        UpdateVipInfo();
    }

    /// <summary>Shows the player's level and experience and turns the rights page to that level.</summary>
    public void UpdateVipInfo()
    {
        PlayerData player = Singleton<GameData>.Instance.playerData;
        vipLvLabel.text = player.iVipLv.ToString();
        // The next level's expr is the experience goal. With no next row the player is at the top
        // level, shown with a full bar and no goal.
        R2CfgVIP next = R2ConfigBase<int, R2CfgVIP>.dataMap.Get(player.iVipLv + 1);
        if (next == null)
        {
            expLabel.text = player.iVipExp.ToString();
            expBar.value = 1f;
        }
        else
        {
            expLabel.text = player.iVipExp + "/" + next.expr;
            // For example, 300 experience toward a goal of 1000 fills 0.3. A goal of 0 fills the
            // bar instead of dividing by zero.
            expBar.value = next.expr > 0 ? (float)player.iVipExp / next.expr : 1f;
        }
        // A level missing from the keys gives IndexOf -1, which is clamped to the first page.
        page = Mathf.Max(0, levels.IndexOf(player.iVipLv));
        ShowPage();
    }

    void ShowPage()
    {
        // With no levels there is no page to show. Otherwise page always holds a valid index.
        if (levels.Count == 0)
            return;
        R2CfgVIP cfg = R2ConfigBase<int, R2CfgVIP>.dataMap.Get(levels[page]);
        pageLvLabel.text = cfg.vipLv.ToString();
        List<string> lines = new List<string>();
        if (cfg.rights != null)
        {
            foreach (string right in cfg.rights)
            {
                // For example, "3,10" gives text id VIPRight_3 with argument "10". A right without
                // a comma passes an empty argument.
                string[] parts = right.Split(',');
                lines.Add(LanguageRead.TextById("VIPRight_" + parts[0], parts.Length > 1 ? parts[1] : string.Empty));
            }
        }
        rightsLabel.text = string.Join("\n", lines.ToArray());
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "LeftBtn":
                // Paging stops at either end and does not wrap.
                if (page > 0) { page--; ShowPage(); }
                break;
            case "RightBtn":
                if (page < levels.Count - 1) { page++; ShowPage(); }
                break;
            case "CloseBtn":
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
        }
    }
}
