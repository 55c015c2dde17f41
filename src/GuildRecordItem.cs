/*
 * Fills one row of the guild log list from the record at a given index, picking a text formatter
 * by the record's operation and a rank icon by the member's duty. The row height is measured last,
 * after all text and the sprite are set.
 */
using UnityEngine;

public class GuildRecordItem : CustomWrapPanelItemBase {

  public UILabel timeLabel;
  public UILabel infoLabel;
  public UISprite posSprite;

  public override void UpdateItem(int index)
  {
    base.UpdateItem(index);

    LanveTo.INFO_GUILD_GREC record = GuildData.GetGuildRecord(index);
    // A missing record returns before any widget is touched, so the row keeps whatever it showed
    // before.
    if (record == null)
    {
      return;
    }

    string logText = string.Empty;
    switch ((CommEnum.ENUM_GUILDREC)record.op)
    {
      case CommEnum.ENUM_GUILDREC.GUILDREC_DONATE_GOLD:
      case CommEnum.ENUM_GUILDREC.GUILDREC_DONATE_DIAMOND:
        logText = GuildData.ConvertDonateLog(record);
        break;
      case CommEnum.ENUM_GUILDREC.GUILDREC_JOIN:
      case CommEnum.ENUM_GUILDREC.GUILDREC_LEAVE:
        logText = GuildData.ConvertMemberIOLog(record);
        break;
      case CommEnum.ENUM_GUILDREC.GUILDREC_SIGN:
        logText = GuildData.ConverSignInLog(record);
        break;
      case CommEnum.ENUM_GUILDREC.GUILDREC_DUTY_UP:
      case CommEnum.ENUM_GUILDREC.GUILDREC_DUTY_DOWN:
      case CommEnum.ENUM_GUILDREC.GUILDREC_MASTER_TRANSFRE:
        logText = GuildData.ConverDutyChangeLog(record);
        break;
      case CommEnum.ENUM_GUILDREC.GUILDREC_BUILDING_UPGRADE:
        logText = GuildData.ConverBuildingUpLog(record);
        break;
    }

    timeLabel.text = "[fff000][" + GuildData.ConverGuildLogTime(record) + "][-]";
    // The info label gets what is left of a 500-wide row after the time label, the icon and a 30
    // margin; a time label of 120 and an icon of 40 leave 310.
    infoLabel.width = 500 - timeLabel.width - posSprite.width - 30;
    infoLabel.text = logText;

    // A duty outside these three cases leaves the sprite name the row already had.
    switch ((CommEnum.ENUM_GUILDDUTY)record.duty)
    {
      case CommEnum.ENUM_GUILDDUTY.GUILDDUTY_MASTER:
        posSprite.spriteName = "President";
        break;
      case CommEnum.ENUM_GUILDDUTY.GUILDDUTY_OFFICIAL:
        posSprite.spriteName = "Vice_President";
        break;
      case CommEnum.ENUM_GUILDDUTY.GUILDDUTY_MEMBER:
        posSprite.spriteName = "Member";
        break;
    }

    Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(transform);
    itemsize = (int)bounds.size.y;
  }
}
