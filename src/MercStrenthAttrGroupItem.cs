/*
 * One row in a mercenary's strengthen level list. It shows a config level and its two attributes,
 * styled by how that level compares with the strengthen level the server reports. Show stores the
 * config row and the mercenary and then calls UpdateItem, which can be called again to restyle the
 * row. The row at the current level scrolls its panel so that it comes into view.
 */
using System.Collections;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class MercStrenthAttrGroupItem : MonoBehaviour
{
    public GameObject Line;
    public GameObject OutLine;
    public CustomLabel Attr1Name;
    public CustomLabel Attr1Value;
    public CustomLabel Attr2Name;
    public CustomLabel Attr2Value;
    public CustomLabel LvLabel;

    UISprite[] spriteList;

    R2CfgMerStrenthen mdata;
    OwnMercnary mmerc;
    void Awake()
    {
        // Inactive children are included, so SetSpriteGray also greys sprites that are hidden now.
        spriteList = GetComponentsInChildren<UISprite>(true);
    }

    public void Show(R2CfgMerStrenthen data, OwnMercnary merc)
    {
        mdata = data;
        mmerc = merc;
        UpdateItem();
    }

    public void UpdateItem()
    {
        // Example with a current level of 5: rows 1 to 5 get the reached style, row 6 gets the
        // next-level style without grey, and rows 7 and above are greyed.
        int curlv = mmerc.InfoFrServer.strenLv;
        if (mdata.lv == 1)
        {
            // Level 1 is the first row, so it has no connecting line.
            Line.gameObject.SetActive(false);
        }
        else
        {
            Line.gameObject.SetActive(true);
        }
        //开启
        if (mdata.lv <= curlv)
        {
            SetAttrTextStyle("txt031");
            LvLabel.SetStyleID("txt032");
            OutLine.SetActive(true);
            SetSpriteGray(false);
            //出现
            if (mdata.lv == curlv)
            {
                StartCoroutine(KeepInClip());//显示出来
            }
        }
        else
        {
            //未开启
            if (mdata.lv > curlv + 1)
            {
                SetAttrTextStyle("txt033");
                LvLabel.SetStyleID("txt034");
                SetSpriteGray(true);
                OutLine.SetActive(false);
            }
            else//下个等级
            {
                SetAttrTextStyle("txt033");
                LvLabel.SetStyleID("txt041");
                OutLine.SetActive(false);
                SetSpriteGray(false);
            }
        }
        LvLabel.text = mdata.lv.ToString();
        // showAttrs needs at least two "attrId,value" entries; the value is shown as raw text.
        string[] list = mdata.showAttrs[0].Split(',');
        Attr1Name.text = AttrData.GetAttName(int.Parse(list[0]));
        Attr1Value.text = list[1];

        string[] list1 = mdata.showAttrs[1].Split(',');
        Attr2Name.text = AttrData.GetAttName(int.Parse(list1[0]));
        Attr2Value.text = list1[1];
    }

    void SetAttrTextStyle(string id)
    {
        Attr1Name.SetStyleID(id);
        Attr1Value.SetStyleID(id);
        Attr2Name.SetStyleID(id);
        Attr2Value.SetStyleID(id);
    }

    void SetSpriteGray(bool gray)
    {
        for (int i = 0; i < spriteList.Length; i++)
        {
            if (gray)
            {
                Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(spriteList[i], true);
            }
            else
            {
                Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(spriteList[i], false);
            }
        }
    }


    IEnumerator KeepInClip()
    {
        // Yielding a plain value waits one frame, so the panel and grid layout exist before they
        // are measured.
        yield return 3;
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        UIScrollView sc = panel.GetComponent<UIScrollView>();
        // Clipbot is the lower edge of the panel's clip region.
        float Clipbot = panel.finalClipRegion.y - panel.finalClipRegion.w * 0.5f;
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(panel.transform.parent, panel.transform);//panel大小
        float ItemR = NGUITools.FindInParents<UIGrid>(gameObject).cellHeight * 0.5f;//创建物体高度
        float boundleBot = sc.bounds.min.y;
        // The target moves the panel so that this row sits at the top, offset by half a grid cell.
        Vector3 targetPos = -panel.cachedTransform.InverseTransformPoint(transform.position) + new Vector3(0, ItemR, 0);
        Vector3 offset = targetPos - panel.transform.localPosition;
        // If this move would lift the bottom of the content above the clip's lower edge, the
        // target is clamped. It becomes the content height minus the clip height plus half a cell
        // and twice the soft clip, so the list stops at its end.
        if ((Clipbot) < (boundleBot + offset.y))
        {
            targetPos.y = bounds.size.y - panel.finalClipRegion.w + ItemR + panel.clipSoftness.y * 2;
        }
        // SpringPanel animates the panel to the target with strength 6.
        SpringPanel.Begin(panel.cachedGameObject, targetPos, 6);
    }
}
