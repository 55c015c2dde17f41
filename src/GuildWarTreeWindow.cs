/*
 * Shows the guild war bracket from cached game data, refreshed each time the window opens: a
 * banner with the last winner, one node widget per bracket slot, and the links between slots.
 * GuildWarTreeNode shows a slot's flag and name, or an unknown flag and "???" when the slot's
 * guild id is 0.
 */
using LanveTo;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GuildWarTreeNode : MonoBehaviour
{
  public UILabel guildNameLabel;
  public UISprite guildSprite;

  public void UpdateNode(INFO_GUILD_BATTLE_TREE_NODE treeNode)
  {
    if (treeNode.gid != 0)
    {
      this.guildSprite.spriteName = "flag_" + treeNode.flag.ToString();
      this.guildNameLabel.text = treeNode.gname;
    }
    else
    {
      this.guildSprite.spriteName = "Flag_Unknown";
      this.guildNameLabel.text = "???";
    }
  }
}

public class GuildWarTreeWindow : WindowBase
{
  public UILabel lastWinGuildLabel;

  public List<GuildWarTreeNode> treeNodes = new List<GuildWarTreeNode>();

  public List<GameObject> battleLinks = new List<GameObject>();

  public override void OnWindowOpened()
  {
    base.OnWindowOpened();
    this.UpdateInfo();
  }

  void UpdateInfo()
  {
    if (Singleton<GameData>.Instance.guildWarData.battleRank != null &&
      Singleton<GameData>.Instance.guildWarData.battleRank.rank.Count > 0)
    {
      lastWinGuildLabel.transform.parent.gameObject.SetActive(true);

      // The first entry of the battle rank list is shown as the last winner.
      this.lastWinGuildLabel.text = LanguageRead.TextById("guildwar1020", " : " + Singleton<GameData>.Instance.guildWarData.battleRank.rank[0].gname);
    }
    else
    {
      lastWinGuildLabel.transform.parent.gameObject.SetActive(false);
    }
    List<INFO_GUILD_BATTLE_TREE_NODE> nodes = Singleton<GameData>.Instance.guildWarData.battleTree.nodes;
    // The loop starts at 1, so treeNodes[0] and nodes[0] are left untouched here; a widget with no
    // matching node is hidden.
    for (int i = 1; i < treeNodes.Count; i++)
    {
      if (i < nodes.Count)
      {
        treeNodes[i].gameObject.SetActive(true);
        treeNodes[i].UpdateNode(nodes[i]);
      }
      else
      {
        treeNodes[i].gameObject.SetActive(false);
      }
    }

    for (int i = 0; i < battleLinks.Count; i++)
    {
      // Link i needs more than (i+1)*2 nodes, so with 5 nodes links 0 and 1 show and link 2 is
      // hidden.
      if ((i + 1) * 2 < nodes.Count)
      {
        battleLinks[i].gameObject.SetActive(true);
      }
      else
      {
        battleLinks[i].gameObject.SetActive(false);
      }
    }
  }
}
