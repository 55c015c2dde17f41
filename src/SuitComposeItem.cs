/*
 * Shows one compose entry and lets the player compose it or go grab more fragments. Show takes a
 * pair of compose config id and owned fragment count, looks up the compose recipe and its target
 * item, and fills the labels. It then shows either the compose button or the grab button,
 * depending on whether the count meets the recipe's fragment requirement. The click handlers rely
 * on the id, recipe, target item and melt value that Show caches, so Show must run first.
 */
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class SuitComposeItem : MonoBehaviour {

    public UISprite eqIcon;
    public UILabel eqLv;
    public UILabel eqName;
    public UIButton ComBtn;
    public UIButton GrabBtn;
    public UILabel fragCount;
    public UILabel Ronglian;
    public GameObject Eff;
    public SpriteSwitch quality;
    public GameObject IconBg;
    private int rc;
    private R2CfgCompose com;
    R2CfgItem equip;
    private int itemId = 0;

    void Awake()
    {
        EventDelegate.Add(ComBtn.onClick, OnCom);
        EventDelegate.Add(GrabBtn.onClick, OnGrab);
        UIEventListener.Get(IconBg).onClick = OnIconClick;
    }
    void OnIconClick(GameObject go)
    {
        if (equip != null)
        {
            Singleton<UIManager>.Instance.openDialogWindow<EquipDetailWindow>((wnd) =>
            {
                wnd.showEquipDetailByType(EquipDetailType.equipPreview, 0, null, equip.itemID, null);
            });
        }
    }
    void OnGrab()
    {
        Singleton<UIManager>.Instance.openDialogWindow<SuitGrabWindow>((wnd) =>
        {
            wnd.Show(itemId);
        });
    }

    void OnCom()
    {
        if (com != null)
        {
            // rc is read only in Show, so this compares the melt value as it was at the last Show
            // call.
            if (rc < com.melt)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("err1009"),R2Color.yellow);
                return;
            }
            // Requests one compose of this id; the id is cast to short for the request.
            Singleton<PackLogic>.Instance.SendCompose((short) itemId,1);
        }
    }

    public void Show(int[] values)
    {
        // values[0] is the compose config id, which is also the id the grab window receives;
        // values[1] is the number of fragments held.
        itemId = values[0];
        com = R2CfgCompose.dataMap.Get(values[0]);
        equip = R2CfgItem.dataMap.Get(com.targetID);
         quality.ChangeSprite(equip.quality);
        eqIcon.spriteName = equip.icon;
        eqLv.text = LanguageRead.TextById("Basic_302") + equip.lv;
        eqName.text = LanguageRead.TextById(equip.lanNameID);
        rc = Singleton<GameData>.Instance.playerData.iMelt;
        // Held count in green when it meets the requirement, else red, then "/" and the
        // requirement; e.g. 3 held of 5 gives a red "3" followed by "/5".
        fragCount.text = (values[1] >= com.fromNum? ColorUtil.SetTextColor(values[1].ToString(), R2Color.green):ColorUtil.SetTextColor(values[1].ToString(), R2Color.red)) + "/" + com.fromNum;
         Ronglian.text = (rc >= com.melt ? ColorUtil.SetTextColor(rc.NumConvert(), R2Color.green) : ColorUtil.SetTextColor(rc.NumConvert(), R2Color.red)) + "/" + com.melt.NumConvert();
        
        // Only a ready entry (enough fragments) gets the effect and the compose button; otherwise
        // only the grab button is shown.
        if (values[1] >= com.fromNum)
        {
            gameObject.name = "item1";
            Eff.SetActive(true);
            ComBtn.gameObject.SetActive(true);
            GrabBtn.gameObject.SetActive(false);
        }
        else
        {
            gameObject.name = "item2";
            Eff.SetActive(false);
            ComBtn.gameObject.SetActive(false);
            GrabBtn.gameObject.SetActive(true);
        }
    }

}
