/*
 * Shows the strengthening screen for one owned mercenary. It has the mercenary's level, a row per
 * strengthen level with its attributes, the materials and coins needed for the next level, and
 * buttons for strengthen, forget, more attributes and explore. InitMerc must be called with the
 * mercenary first. It fills the header, starts a coroutine that builds the level rows over several
 * frames, and builds the material list. While enabled, the window listens for the strengthen
 * update event and then refreshes materials, rows and header from the same OwnMercnary. Rows and
 * material items are pooled, with the prefab objects themselves as the first entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MercstrengthenWindow : WindowBase
{
    public OwnMercnary m_OwnMerc;
    public MercItemBase mercitem;
    public MercStrengthLvItem lvItem;
    public GameObject Prefab;
    public GameObject MatPrefab;
    public UIGrid grid;
    public UIGrid MatGrid;
    public UILabel StrenthenTipsLabel;
    public UILabel coinLabel;
    public UIButton MoreAttrBtn;
    public UIButton StrenthenBtn;
    public UIButton CloseBtn;
    public UIButton ForgetBtn;
    public UIButton ExploreBtn;
    [HideInInspector]
    public List<MercStrenthAttrGroupItem> attrGoupItemList = new List<MercStrenthAttrGroupItem>();
    [HideInInspector]
    public List<MaterialItem> CurMateriaItemList = new List<MaterialItem>();

    private void Awake()
    {
        // The prefab objects are reused as pool entry 0, so only extra rows and materials are
        // instantiated.
        attrGoupItemList.Add(Prefab.GetComponent<MercStrenthAttrGroupItem>());
        CurMateriaItemList.Add(MatPrefab.GetComponent<MaterialItem>());
        EventDelegate.Add(MoreAttrBtn.onClick, OnMoreattBtnClick);
        EventDelegate.Add(CloseBtn.onClick, OnCloseBtnClick);
        EventDelegate.Add(ForgetBtn.onClick, OnForgetBtnClick);
        EventDelegate.Add(StrenthenBtn.onClick, OnStrenthenBtnClick);
        EventDelegate.Add(ExploreBtn.onClick, OnExploreBtnClick);
    }

    private void OnExploreBtnClick()
    {
        Singleton<UIManager>.Instance.openWindow<ExploreWindow>((c) => 
        {
            // When the explore window closes, it reopens this window as a dialog for the same
            // mercenary.
            c.CloseAction = () => 
            {
                Singleton<UIManager>.Instance.openDialogWindow<MercstrengthenWindow>((m) => 
                {
                    m.InitMerc(m_OwnMerc);
                });                
            };
        });
    }

    private void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMercStrenthen, OnMercStrenthenChange);
    }

    private void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercStrenthen, OnMercStrenthenChange);
    }

    private void OnMercStrenthenChange(params object[] par)
    {
        
        CreatMatList();
        for (int i = 0; i < attrGoupItemList.Count; i++)
        {
            attrGoupItemList[i].UpdateItem();
        }
        mercitem.Show(m_OwnMerc.MercInfo);
        lvItem.Show(m_OwnMerc.InfoFrServer.strenLv);
    }

    private void OnStrenthenBtnClick()
    {
        // Only sends the request. This window redraws in OnMercStrenthenChange when the
        // UpdateMercStrenthen event is raised.
        Singleton<MercLogic>.Instance.ReqMercStrenthen(m_OwnMerc.InfoFrServer.mercenaryId);

    }

    private void OnForgetBtnClick()
    {
        Singleton<UIManager>.Instance.openDialogWindow<MercStrenthenForgetWindow>((c) =>
        {
            c.Init(m_OwnMerc.InfoFrServer.mercenaryId);
        });

    }

    private void OnCloseBtnClick()
    {
        Singleton<UIManager>.Instance.removeWindow(this);

    }

    private void OnMoreattBtnClick()
    {
        Singleton<UIManager>.Instance.openDialogWindow<AttrDetailWindow>((c) =>
        {
            c.ShowMercenaryInfo(m_OwnMerc.MercInfo);
            c.addAttrDetailItem.TableAddItems(Singleton<GameData>.Instance.playerData.iLv, m_OwnMerc.mercenarySlotInfo, typeof(MercenarySlotInfo));

        });
    }

    public void InitMerc(OwnMercnary ownmerc)
    {
        m_OwnMerc = ownmerc;

        mercitem.Show(ownmerc.MercInfo);
        lvItem.Show(ownmerc.InfoFrServer.strenLv);

        StartCoroutine(CreatAttrItem());
        CreatMatList();
    }

    private void CreatMatList()
    {

        // Below level 50, the next level's config gives the cost. The key is sType * 10000 + next
        // level, so sType 3 at level 7 reads 30008.
        if (m_OwnMerc.InfoFrServer.strenLv < 50)
        {
            OBRANOR.Config.R2CfgMerStrenthen cfg = OBRANOR.Config.R2CfgMerStrenthen.dataMap.Get(m_OwnMerc.MercInfo.mercBase.sType * 10000 + m_OwnMerc.InfoFrServer.strenLv + 1);
            int length = 0, coin = 0;
            // Both cost lists share one pool position counter and one coin total, so regular and
            // extra materials show side by side.
            CreatMatItem(cfg.resCost, ref length, ref coin);
            CreatMatItem(cfg.resCostRec, ref length, ref coin);
            // Hides pooled items left over from a level that needed more materials.
            for (int i = length; i < CurMateriaItemList.Count; i++)
            {
                CurMateriaItemList[i].gameObject.SetActive(false);
            }
            coinLabel.text = Utils.NumConvert(coin);
            MatGrid.Reposition();
        }
        //最高级别 
        else
        {
            for (int i = 0; i < CurMateriaItemList.Count; i++)
            {
                CurMateriaItemList[i].gameObject.SetActive(false);
            }
        }

        // At level 50 the button is disabled and the coin label hidden. Otherwise the tip shows
        // curStar * 10 clamped to 1 to 50: 3 stars gives 30, 0 stars gives 1 and 6 stars gives 50.
        if (m_OwnMerc.InfoFrServer.strenLv == 50)
        {
            StrenthenTipsLabel.text = LanguageRead.TextById("mercenaryStrengthen1014");
            StrenthenTipsLabel.transform.localPosition = new Vector3(0, 180, 0);
            coinLabel.gameObject.SetActive(false);
            StrenthenBtn.isEnabled = false;
        }
        else
        {
            coinLabel.gameObject.SetActive(true);
            StrenthenTipsLabel.text = LanguageRead.TextById("mercenaryStrengthen1004", Mathf.Clamp(m_OwnMerc.InfoFrServer.curStar * 10, 1, 50));
            StrenthenTipsLabel.transform.localPosition = new Vector3(0, 53, 0);
            StrenthenBtn.isEnabled = true;
        }

    }

    private void CreatMatItem(List<string> data, ref int length, ref int coin)
    {

        for (int i = 0; i < data.Count; i++)
        {
            // Each entry is an id and a count separated by a comma. Id 1 counts as coins, so an
            // entry of 1 and 500 adds 500 to coin and takes no item slot.
            string[] items = data[i].Split(',');
            if (items[0] == "1")
            {
                coin += int.Parse(items[1]);
                continue;
            }
            // Grows the pool when the next position has no item yet.
            if (length >= CurMateriaItemList.Count)
            {
                MaterialItem item = GameObjectTools.InstantiateToPoint(MatPrefab, MatGrid.transform).GetComponent<MaterialItem>();
                CurMateriaItemList.Add(item);
            }
            CurMateriaItemList[length].gameObject.SetActive(true);
            CurMateriaItemList[length].Show(int.Parse(items[0]), int.Parse(items[1]));
            length++;
        }
    }


    IEnumerator CreatAttrItem()
    {
        int length = 0;
        int row = 0;
        // Walks levels 1 to 50, three per frame. Levels without a config are skipped without using
        // a row. With all 50 present this takes 17 frames: 16 of three levels and one of two.
        while (length < 50)
        {
            for (int i = 0; i < 3; i++)
            {
                // Same key scheme as CreatMatList: sType * 10000 + level.
                OBRANOR.Config.R2CfgMerStrenthen data = OBRANOR.Config.R2CfgMerStrenthen.dataMap.Get(m_OwnMerc.MercInfo.mercBase.sType * 10000 + length + 1);
                if (data != null)
                {

                    // New rows are instantiated only past the pooled count.
                    if (row >= attrGoupItemList.Count)
                    {
                        MercStrenthAttrGroupItem item = GameObjectTools.InstantiateToPoint(Prefab, grid.transform).GetComponent<MercStrenthAttrGroupItem>();
                        attrGoupItemList.Add(item);
                    }
                    attrGoupItemList[row].Show(data, m_OwnMerc);
                    row++;

                    grid.Reposition();

                }

                length++;
                if (length >= 50)
                {
                    break;
                }

            }
            // Yields one frame so that row creation is spread out.
            yield return 1;
        }
    }
}
