/*
 * Shows one equipment bag slot and turns a held press on its icon into an equipment tip. ShowUI
 * fills the slot from the equipment bag by iPackUId or shows it empty. A press stores the screen
 * point and the scroll panel's clip offset and starts a 0.5-second coroutine. Releasing, or an
 * UpdateClipMove event showing the list moved more than 5 units, clears pressSign so the coroutine
 * shows nothing. The slot listens for UpdateClipMove while enabled and unregisters when disabled
 * or destroyed.
 */
using UnityEngine;
using System.Collections;
using System;

public class PackEquipItem : MonoBehaviour
{

    #region define
    public int iPackUId { get; set; }
    public PackType eGoodsType { get; set; }
    public bool bPackSign { get; set; }
    public GameObject iconBtn;
    #endregion
    /// <summary>
    /// True between press and release unless scroll movement has cancelled it; yieldShow reads it
    /// after its delay.
    /// </summary>
    private bool pressSign;
    /// <summary>
    /// Clip offset y at press time, used as the baseline for the movement check.
    /// </summary>
    private float yBase;
    private Vector3 m_screenPos = new Vector3(0f, 0f, 0f);

    void Awake()
    {
        UIEventListener.Get(iconBtn).onPress = btnPress;
    }
	
    void Start() 
    {
        ShowUI();
    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateClipMove, UpdateClipMoveHandel);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateClipMove, UpdateClipMoveHandel);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateClipMove, UpdateClipMoveHandel);
    }


    //显示UI界面
    public void ShowUI()
    {
        UISprite Bg = transform.FindChild("Bg").gameObject.GetComponent<UISprite>();

        GameObject cover = transform.FindChild("Cover").gameObject;
        UISprite icon = cover.transform.FindChild("IconBtn").gameObject.GetComponent<UISprite>();
        UIButton iconButton = cover.transform.FindChild("IconBtn").gameObject.GetComponent<UIButton>();
        UISprite frame = cover.transform.FindChild("Kuang").gameObject.GetComponent<UISprite>();
        UILabel equipLevel = cover.transform.FindChild("EquipLv").gameObject.GetComponent<UILabel>();
        UILabel strenthLevel = cover.transform.FindChild("StrenthLv").gameObject.GetComponent<UILabel>();
        GameObject LockState = cover.transform.FindChild("Locked").gameObject;
        GameObject effect = cover.transform.FindChild("Effect2").gameObject;
        // This is reset on every call, so a refreshed slot keeps the effect only while its item
        // still has quality 6.
        effect.SetActive(false);
        GameObject fengyinKuang = cover.transform.FindChild("SealFrame").gameObject;
        GameObject unSealFx = cover.transform.FindChild("SealFx").gameObject;
        
        if (bPackSign == true)
        {
            cover.SetActive(true);
            // With an empty bag, or a null entry below, the method returns after showing Cover
            // without touching the sprites, so they keep their earlier values.
            if (Singleton<GameData>.Instance.equipBagListData.m_equipBagListData.Count == 0)
            {
                return;    
            }
            
            EquipBagData myEquipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[iPackUId];
            if (myEquipBagData == null)
            {
                return;
            }
            Bg.spriteName = "Icon_110";
            icon.spriteName = myEquipBagData.strIcon;
            iconButton.normalSprite = myEquipBagData.strIcon;
            frame.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[myEquipBagData.iQuality - 1];
            equipLevel.text = LanguageRead.TextById("Basic_302") + myEquipBagData.iLv.ToString();
            strenthLevel.text = ("+" + myEquipBagData.iStrenLv.ToString());
            LockState.SetActive(myEquipBagData.iLocked == 1 ? true : false);
            // There are four gem slots. A slot shows only if the equipment has that many gem
            // entries, and its inner icon shows only for a non-zero gem id. For example, gems {0,
            // 5} shows Gem1 empty and Gem2 with gemIconNames[1], and hides Gem3 and Gem4.
            for (int i = 1; i <= 4; i++)
            {
                UISprite starUI = cover.transform.FindChild("Gems/Gem" + i).GetComponent<UISprite>();
                if (starUI != null)
                {
                    if (i <= myEquipBagData.gems.Count)
                    {
                        starUI.gameObject.SetActive(true);

                        UISprite gemUI = cover.transform.FindChild("Gems/Gem" + i + "/Sprite").gameObject.GetComponent<UISprite>();
                        
                        if (myEquipBagData.gems[i - 1] != 0)
                        {
                            gemUI.spriteName = myEquipBagData.gemIconNames[i - 1];
                            gemUI.gameObject.SetActive(true);
                        }
                        else
                        {
                            gemUI.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        starUI.gameObject.SetActive(false);
                    }
                }
            }

            
            if (myEquipBagData.iQuality == 6)
            {
                effect.SetActive(true);
            }

            if(fengyinKuang != null)
            {
                fengyinKuang.SetActive(myEquipBagData.IsInSeal);
            }
            if(unSealFx != null)
            {
                unSealFx.SetActive(myEquipBagData.IsUnSeal);
            }
           

            NewEquipDetail detail = icon.GetComponent<NewEquipDetail>();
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

    /// <summary>
    /// 物品图标长按事件点击的处理，显示物品tips
    /// </summary>
    void btnPress(GameObject go, bool state)
    {
        if (Input.GetMouseButton(0))
        {
            // This is refreshed only while the left mouse button is down; otherwise the tip opens
            // at the last recorded point.
            m_screenPos = Input.mousePosition;
        }
        if (state)
        {
            // The icon must have a UIDragScrollView whose scrollView carries a UIPanel.
            UIScrollView scrollView = iconBtn.GetComponent<UIDragScrollView>().scrollView;
            yBase = scrollView.GetComponent<UIPanel>().clipOffset.y;
            pressSign = true; //长按上了
            StartCoroutine(yieldShow(0.5f)); //0.5秒后显示物品tips
        }
        else
        {
            this.pressSign = false;
        }
    }

    System.Collections.IEnumerator yieldShow(float time)
    {
        yield return new WaitForSeconds(time);
        if (pressSign)
        {
            //显示物品tips界面
            ShowEquipTips();
        }
    }

    //如果scroll移动了不显示物品tips
    void UpdateClipMoveHandel(params object[] param)
    {
        if (!pressSign)
        {
            return;
        }
        if (param.Length > 0)
        {
            // The first parameter must be the UIPanel that moved.
            UIPanel panel = (UIPanel)param[0];
            float yNow = panel.clipOffset.y;
            // More than 5 units of vertical clip movement counts as scrolling. A baseline of 100
            // and a current value of 106 differ by 6 and cancel the tip, while 104 does not.
            if (Mathf.Abs(yNow - yBase) > 5)
            {
                pressSign = false; //位置移动不生成tips
            }
        }
    }

    private void ShowEquipTips()
    {
        // The callback passes iPackUId as the item id, which ItemTipsWindow.ShowUI looks up in the
        // same equipment bag.
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>(
                                    delegate(ItemTipsWindow c)
                                    {
                                        c.ShowUI(ItemType.ItemType_equip, iPackUId,m_screenPos);
                                    });   
    }
}
