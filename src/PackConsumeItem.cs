/*
 * Shows one consumable bag slot. A filled slot reads its data from the consumable bag by iPackUId,
 * while an empty slot hides the Cover group and shows the empty background. Start calls ShowUI
 * once, so the properties need to be set before the first frame, and calling ShowUI again
 * refreshes the slot.
 */
using UnityEngine;

public class PackConsumeItem : MonoBehaviour
{

    #region define
    public int iPackUId { get; set; }
    public PackType eGoodsType { get; set; }
    public bool bPackSign { get; set; }

    #endregion

    void Awake()
    {

    }
    void Start()
    {

        ShowUI();
    }



    //显示UI界面
    public void ShowUI()
    {
        UISprite Bg = transform.FindChild("Bg").gameObject.GetComponent<UISprite>();

        GameObject cover = transform.FindChild("Cover").gameObject;
        UISprite icon = cover.transform.FindChild("IconBtn").gameObject.GetComponent<UISprite>();
        UIButton iconButton = cover.transform.FindChild("IconBtn").gameObject.GetComponent<UIButton>();
        UISprite frame = cover.transform.FindChild("Kuang").gameObject.GetComponent<UISprite>();
        UILabel numLabel = cover.transform.FindChild("Num").gameObject.GetComponent<UILabel>();

        if (bPackSign == true)
        {
            cover.SetActive(true);
            ConsumeItemBagData myConsumeItemBagData = Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData[iPackUId];

            Bg.spriteName = "Icon_110";

            // The atlas is chosen per item id before the sprite name is set, because the sprite
            // name is resolved within the assigned atlas.
            icon.atlas = AtlasManager.Instance.getItemAtlas(myConsumeItemBagData.iItemID);
            icon.spriteName = myConsumeItemBagData.strIcon;
            iconButton.normalSprite = myConsumeItemBagData.strIcon;

            frame.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[myConsumeItemBagData.iQuality - 1];

            // The quality frame shows only for subtypes 4 and 11 and for item ids 10118 through
            // 10129 inclusive.
            if (myConsumeItemBagData.iItemSubType == 4 || myConsumeItemBagData.iItemSubType == 11
                || (myConsumeItemBagData.iItemID >= 10118 && myConsumeItemBagData.iItemID <= 10129))
            {
                frame.gameObject.SetActive(true);
            }
            else
            {
                frame.gameObject.SetActive(false);
            }

            numLabel.GetComponent<UILabel>().text = "x" + Utils.NumConvert(myConsumeItemBagData.iNum, 0);

            GameObject fragIcon = cover.transform.FindChild("FragSprite").gameObject;

            // The FragSprite marker shows for item 10086 and for subtypes 9 and 10.
            if (myConsumeItemBagData.iItemID == 10086 ||  myConsumeItemBagData.iItemSubType==9 || myConsumeItemBagData.iItemSubType == 10)
            {
                fragIcon.SetActive(true);
            }
            else
            {
                fragIcon.SetActive(false);
            }

            NewEquipDetail detail = icon.GetComponent<NewEquipDetail>();
            // An optional NewEquipDetail on the icon receives the slot's UId.
            if (null != detail)
            {
                detail.iEquipmentUId = iPackUId;
            }
        }
        else
        {
            cover.SetActive(false);
            Bg.spriteName = "Icon_Empty_Icon";
        }
    }
}
