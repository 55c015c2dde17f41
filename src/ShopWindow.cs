/*
 * Lists up to six entries of one shop type and handles refresh and close. Init sets the title and
 * currency icon for the type. InitItems then rebuilds six rows from ItemNode, attaching the
 * ShopItem subclass for that type, and asks ShopLogic to send the shop contents. UpdateItems fills
 * the rows from GameData.shopData once the data is there and refreshes the balance via
 * UpdateTopInfo. All of these, and the refresh request, read the shop type in _type.
 */
using Assets.Scripts.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using OBRANOR;
using LanveTo;
using Assets.Scripts.R2Core;
public class ShopWindow : WindowBase
{
    protected Transform _Root = null;
    protected GameObject _GridObj = null;//列表
    protected UIGrid _Grid = null;//列表Grid

    public GameObject ItemNode = null;//子节点
    protected List<ShopItem> _itemObjs = new List<ShopItem>();//列表item

    /// <summary>
    /// Selected shop; Init sets it, and row creation, data lookup, balance display and refresh all
    /// read it.
    /// </summary>
    public ShopType _type = ShopType.Honor;

    private string _ArenaItemPath = "Prefabs/Arena/ArenaShopItem.prefab";

    public override void OnAwake()
    {
        base.OnAwake();
        _Root = this.transform;

        _GridObj = _Root.Find("Container").gameObject;
        _Grid = _GridObj.transform.gameObject.GetComponent<UIGrid>();

    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    public override void doDestroy()
    {
        base.doDestroy();
    }

    /// <summary>
    /// costIcon starts as gold_3, which the Honor case uses. Guild swaps it and hides the refresh
    /// button; the LV and VIP shops only set the title.
    /// </summary>
    public virtual void Init(ShopType type)
    {
        _type = type;
        string costIcon = "gold_3";

        switch (type)
        {
            case ShopType.Guild:
                costIcon = "gold_6";
                U3DUtils.SetActive(_Root,"RefreshBtn",false);
                U3DUtils.ChangeLabelTex(_Root,"Title/Name", LanguageRead.TextById("guildshop1001"));
                U3DUtils.ChangeSprite(_Root, "ShopTypeIcon", costIcon);
                break;
            case ShopType.Honor:
                U3DUtils.ChangeLabelTex(_Root, "Title/Name", LanguageRead.TextById("Arenashop1001"));
                U3DUtils.ChangeSprite(_Root, "ShopTypeIcon", costIcon);
                break;
            case ShopType.LVShop:
            case ShopType.VIPShop:
                U3DUtils.ChangeLabelTex(_Root, "Title/Name", LanguageRead.TextById("shops1001"));
                break;
            default:
                break;
        }
        InitItems();
    }

    private void OncloseBtnClick()
    {
        Singleton<UIManager>.Instance.removeWindow(this);
        ArenaWindow aren = Singleton<UIManager>.Instance.getWindow<ArenaWindow>();
        if (aren != null)
        {
            aren.ResetToggle();
        }

    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        string buttonName = go.name;
        switch (buttonName)
        {
            // The confirmation shows this shop's refresh price from shopData, and the refresh
            // request is sent only if the player confirms.
            case "Refresh":
                string costIcon = "gold_3";
                if (_type == ShopType.Guild)
                {
                    costIcon = "gold_6";
                }

                int costNum = Singleton<GameData>.Instance.shopData.GetRefreshCost(_type);
                string title = LanguageRead.TextById("Arenashop1001");
                string content =LanguageRead.TextById("Arenashop1004");
                Singleton<MsgBoxMgr>.Instance.ShowIconBox(title, content, (bool ok) =>
                   {
                       if (ok)
                       {
                           Singleton<ShopLogic>.Instance.SendRefreshShop(_type);
                       }
                   }, costIcon, ("x" + costNum.ToString()));
                break;
            // After closing, an open ArenaWindow has its toggle reset; if none is open, nothing
            // else happens.
            case "Close":
                Singleton<UIManager>.Instance.removeWindow(this);
                ArenaWindow aren = Singleton<UIManager>.Instance.getWindow<ArenaWindow>();
                if (aren != null)
                {
                    aren.ResetToggle();
                }
                break;
            default:
                break;
        }
        

    }

    public void InitItems()
    {
        // Old rows are destroyed and the list cleared first, so calling Init again does not stack
        // rows.
        Utils.DestoryChilds(_GridObj);
        _itemObjs.Clear();

        if (ItemNode != null)
        {
            // Always six rows: each clone is named by its slot number, and its ShopItem subclass
            // matches _type.
            for (int i = 0; i < 6; i++)
            {
                GameObject go = GameObject.Instantiate(ItemNode) as GameObject;
                go.transform.parent = _GridObj.transform;
                go.transform.localScale = Vector3.one;
                go.name = i.ToString();
                ShopItem _item = null;
                switch (_type)
                {
                    case ShopType.Honor:
                        _item = go.AddComponent<ArenaShopItem>();
                        break;
                    case ShopType.Guild:
                        _item = go.AddComponent<GuildShopItem>();
                        break;
                    case ShopType.LVShop:
                        _item = go.AddComponent<LVTimeShopItem>();
                        break;
                    case ShopType.VIPShop:
                        _item = go.AddComponent<VIPTimeShopItem>();
                        break;
                    default:
                        break;
                }
                go.SetActive(true);
                _itemObjs.Add(_item);

            }
            // The grid is laid out after all rows exist, and the shop data request goes out only
            // when ItemNode is set.
            _Grid.Reposition();

            Singleton<ShopLogic>.Instance.SendInitShop(_type);
        }
    }

    public virtual void UpdateItems()
    {
        List<INFO_SHOP_ITEM> itemDatas = Singleton<GameData>.Instance.shopData.GetItemsByType(_type);
        // Slot i takes the i-th entry and is hidden when the data runs out: with four entries,
        // rows 0 to 3 show and rows 4 and 5 hide. i is also the index each row sends back when
        // buying.
        for (short i = 0; i < _itemObjs.Count; i++)
        {
            ShopItem gi = _itemObjs[i];
            if (i < itemDatas.Count)
            {
                INFO_SHOP_ITEM iii = itemDatas[i];
                gi.gameObject.SetActive(true);
                gi.UpdateInfo(iii, i);
            }
            else
            {
                gi.gameObject.SetActive(false);
            }
        }

        UpdateTopInfo();
    }

    public void UpdateTopInfo()
    {
        // The LV and VIP shops show no balance; Honor shows iHonor and Guild shows iGuideGold.
        if (_type == ShopType.LVShop || _type == ShopType.VIPShop)
            return;
        if (_type == ShopType.Honor)
        {
            U3DUtils.ChangeLabelTex(_Root, "ConsumablesNum", Singleton<GameData>.Instance.playerData.iHonor.ToString());
        }
        else if (_type == ShopType.Guild)
        {
            U3DUtils.ChangeLabelTex(_Root, "ConsumablesNum", Singleton<GameData>.Instance.playerData.iGuideGold.ToString());
        }
    }
}
