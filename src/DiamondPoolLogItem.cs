/*
 * Fills one row of a wrapping list of diamond pool records, fetched by index from
 * ActivityLogicData, and reports the row's height back through itemsize.
 */
using OBRANOR;
using OBRANOR.Config;
using LanveTo;

public class DiamondPoolLogItem : CustomWrapPanelItemBase
{
    public UILabel timeLabel;
    public UILabel infoLabel;
    public override void UpdateItem(int index)
    {
        base.UpdateItem(index);
        var dat = ActivityLogicData.GetDiamondPoolRecord(index);
        if (dat == null)
        {
            return;
        }
        timeLabel.text = "[ffff00]["+ActivityLogicData.ConvertLogTime(dat)+"][-]";
        // The info label takes the rest of a 700-wide row after the time label and a 20-unit gap;
        // for example, a time width of 180 leaves 500.
        infoLabel.width = 700-timeLabel.width-20;
        var itemdat = R2ConfigBase<int, R2CfgItem>.dataMap.Get((int)dat.itemId);
        // Item id 2 uses the daletou1003 text, which has no item name; other ids use daletou1004,
        // which includes the configured name.
        if (dat.itemId != 2)
        {
            infoLabel.text = LanguageRead.TextById("daletou1004",new object[]{" [00ff00][u]"+dat.name+"[/u][-]",LanguageRead.TextById(itemdat.lanNameID),dat.num});
        }
        else
        {
            infoLabel.text = LanguageRead.TextById("daletou1003", new object[] { " [00ff00][u]" + dat.name + "[/u][-]", dat.num });
        }
        var bounds = NGUIMath.CalculateRelativeWidgetBounds(transform);
        // Row height comes from the rendered widgets plus 5, so wrapped text makes a taller row.
        itemsize = (int)bounds.size.y+5;
    }
}
