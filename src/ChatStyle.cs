/*
 * Renders one chat bubble in one of three layouts chosen by curstyle. Show first swaps the
 * [&Equip&] placeholder for the linked item's quality-coloured name. It then shows this object
 * only when curstyle fits the message: my for the player's own messages, other for others'
 * messages with sex not 2, and system for others' messages with sex 2. The Set*Style methods size
 * the content label to fit beside the name inside the panel's clip region, wrapping text that is
 * too wide, and size the bubble sprite around it.
 */
using OBRANOR.Config;
using UnityEngine;

public class ChatStyle : MonoBehaviour
{
    public chatStyleEnum curstyle;
    public SpriteSwitch sex;
    public UILabel name;
    public UILabel content;
    public UIPanel panel;
    public UISprite paopao;
    public void Show(bool ismy, ChatMsg msg)
    {
        var msgContent = msg.Value;

        // A zero EquipID skips the swap, and an ID missing from the item config leaves the
        // placeholder text as it was sent.
        if (msg.EquipID != 0)
        {
            var item = R2ConfigBase<int, R2CfgItem>.dataMap.Get(msg.EquipID);

            if (item != null)
            {
                string equipkey = "[&Equip&]";
                string equipName = ColorUtil.SetTextColorByQuality(LanguageRead.TextById(item.lanNameID),item.quality);
                if (msgContent.Contains(equipkey))
                {
                    msgContent = msgContent.Replace(equipkey, equipName);
                }
                else
                {
                OBRANOR.Util.LoggerHelper.Error("错误，不包含装备");
                }
                
            }
        }
        if (ismy)
        {
            if (curstyle == chatStyleEnum.my)
            {
                gameObject.SetActive(true);
                sex.ChangeSprite(msg.sex + 1);
                name.text = msg.Name;
                content.text = ColorUtil.SetTextColor(msgContent,"5b543f");
                SetMyStyle(msg);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (curstyle == chatStyleEnum.other && msg.sex != 2)
            {
                gameObject.SetActive(true);
                sex.ChangeSprite(msg.sex + 1);
                name.text = msg.Name;
                content.text = ColorUtil.SetTextColor(msgContent, "5b543f");
                SetOtherStyle(msg);
            }
            else if (curstyle == chatStyleEnum.system && msg.sex == 2)
            {
                gameObject.SetActive(true);
                content.text = ColorUtil.SetTextColor(msgContent, "ffffff");
                SetSystemStyle(msg);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void SetOtherStyle(ChatMsg msg)
    {
        // The content starts 17 units right of the name's top-right corner.
        var r = transform.InverseTransformPoint(name.worldCorners[2]);
        content.transform.localPosition = new Vector3(r.x + 17, 13, 0);
        // Available width runs from the name's right edge to the clip region's right edge (centre
        // x plus half width), less 34.
        var x = (panel.finalClipRegion.x + panel.finalClipRegion.z/2);
        var width = (x - panel.transform.InverseTransformPoint(name.worldCorners[2]).x-34);
        // The label is set one unit wider than the space with ResizeFreely, so ProcessText sets it
        // to the text's one-line width. If that is still wider than the space, the width is
        // clamped and ResizeHeight wraps the text downward. With 300.4 free, the first width is
        // 301; text 180 wide stays on one line, while text 450 wide becomes 300 wide and several
        // lines tall.
        content.width = Mathf.FloorToInt(width) + 1;
        content.height = 26;
        content.overflowMethod=UILabel.Overflow.ResizeFreely;
        content.ProcessText();

        if (content.width > width)
        {
            content.width = (int)width;
            content.overflowMethod=UILabel.Overflow.ResizeHeight;
        }
        else
        {
            content.overflowMethod = UILabel.Overflow.ResizeFreely;
        }
        content.ProcessText();
        content.transform.localPosition = new Vector3(r.x + 17, 13, 0);
        // The bubble adds 20 units of height and 37 of width around the final text size.
        paopao.height = content.height+20;
        paopao.width = content.width+37;
        paopao.transform.localPosition = new Vector3(-20, 10, 0);
    }

    private void SetMyStyle(ChatMsg msg)
    {
        // The name is processed first so that its corners match its new text before the layout
        // reads them.
        name.ProcessText();
        var r = transform.InverseTransformPoint(name.worldCorners[0]);
        sex.transform.localPosition = new Vector3(r.x,0,0);
        // Mirror of the other layout: the space runs from the clip region's left edge to 61 units
        // (44 + 17) left of the name's bottom-left corner. The left-aligned text sits 44 units
        // left of that corner.
        var x = (panel.finalClipRegion.x - panel.finalClipRegion.z/2);
        var width = (panel.transform.InverseTransformPoint(name.worldCorners[0]).x - 44 -17-x);
        content.alignment = NGUIText.Alignment.Left;
        content.width = Mathf.FloorToInt(width) + 1;
        content.height = 26;
        content.overflowMethod = UILabel.Overflow.ResizeFreely;
        content.ProcessText();
        if (content.width > width)
        {
            content.width = (int) width;
            content.overflowMethod = UILabel.Overflow.ResizeHeight;
        }
        else
        {
            content.overflowMethod = UILabel.Overflow.ResizeFreely;
        }
        content.ProcessText();
        content.transform.localPosition = new Vector3(r.x-20-24, 13, 0);
        paopao.height = content.height+20;
        paopao.width = content.width+37;
        paopao.transform.localPosition = new Vector3(20, 10, 0);
    }

    /// <summary>
    /// Unity stores inspector enum fields by value, so reordering these members changes the style
    /// each existing ChatStyle uses.
    /// </summary>
    public enum chatStyleEnum
    {
        other,
        my,
        system
    }

    private void SetSystemStyle(ChatMsg msg)
    {

        var x = (panel.finalClipRegion.x + panel.finalClipRegion.z / 2);
        // Same fitting as the other layout with 52 units held back; the text is placed 110 units
        // right of and 26 above the sex icon.
        var width = (x - panel.transform.InverseTransformPoint(name.worldCorners[2]).x-34-18);
        content.width = Mathf.FloorToInt(width) + 1;
        content.height = 26;
        content.overflowMethod = UILabel.Overflow.ResizeFreely;
        content.ProcessText();
        if (content.width > width)
        {
            content.width = (int)width;
            content.overflowMethod = UILabel.Overflow.ResizeHeight;
        }
        else
        {
            content.overflowMethod = UILabel.Overflow.ResizeFreely;
        }
        content.ProcessText();
        content.transform.localPosition = new Vector3(sex.transform.localPosition.x + 110,sex.transform.localPosition.y+26, 0);
        paopao.height = content.height + 20;
        paopao.width = content.width + 37;
        paopao.transform.localPosition = new Vector3(-20, 10, 0);
    }
}
