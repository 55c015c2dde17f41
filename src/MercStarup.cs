/*
 * Star-up window for an owned mercenary. It shows the avatar, name, career, the player level, the
 * current and next star rows, the four attributes before and after the next star, the skill
 * unlocked at the next star and the material list. Show fills everything and is re-run on each
 * UpdateMercStarUp event while the window is enabled, so the panel refreshes after a star-up. The
 * ensure button checks the max star, then checks materials on the client against the upgrade
 * config, and only then sends the request. At max star the next-star sections are hidden and the
 * max-star row is shown.
 */
using UnityEngine;
using System;
using OBRANOR;
using OBRANOR.Config;
using Assets.Scripts.R2Core;

public class MercStarup : WindowBase
{
    public UISprite Icon;
    public UILabel NameLable;
    public SpriteSwitch career;
    public UILabel careerLable;
    public UILabel Lv;
    public Stars perStars;
    public Stars nextStars;
    public Stars maxStars;
    public MercAttrStar[] StarUpAttrList;
    public UISprite NextStarUnlockSkill;
    public MaterialList materialList;
    public UIButton EnsureBtn;
    public UIButton CloseBtn;
    public Transform offset;
    public GameObject AttList;
    public GameObject FullStarTips;
    
    public UILabel skillLv;
    public GameObject StarAttrHint;
    public GameObject GoodsGO;// 增加勋章数量

    MercenaryInfo m_merc;
    R2CfgSkill nextskill;
    int skilllv;

    void Awake()
    {
        EventDelegate.Add(EnsureBtn.onClick,OnEnsureBtnClick);
        EventDelegate.Add(CloseBtn.onClick, OnCloseBtnClick);
        UIEventListener.Get(NextStarUnlockSkill.gameObject).onClick = OnIconClick;

        UIEventListener.Get(GoodsGO).onClick = GoodsGOClick;
    }

    private static CallBack<ItemTipsWindow> awm = null;
    private void GoodsGOClick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>((ItemTipsWindow c) =>
        {
            // Opens tips for the same item id that checkMaterialCount compares against the medal
            // cost, placed at the mouse position.
            c.ShowUI(ItemType.ItemType_goods, 10087, Input.mousePosition);
        });
    }

    private void OnIconClick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<SkillDetailWindow>((SkillDetailWindow c) =>
        {
            c.Show(nextskill,skilllv, m_merc.mercBase.mercenaryID);
        });
    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMercStarUp, MercstarUpHandel);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercStarUp, MercstarUpHandel);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercStarUp, MercstarUpHandel);
    }

    void MercstarUpHandel(params object[] par)
    {
        Show(m_merc);
    }

    void OnCloseBtnClick()
    {
        Singleton<UIManager>.Instance.removeWindow(this, null);
    }

    void OnEnsureBtnClick()
    {
        // At or above the max star a tip is shown and no request is sent.
        if (m_merc.OwnMercanry.InfoFrServer.curStar >= m_merc.MaxStarNum)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Merce_40016"));
        }
        else
        {
            //检测直接
            if (checkMaterialCount())
            {
                Singleton<MercLogic>.Instance.RequestStarUp(this.m_merc.mercBase.mercenaryID, 0);
            }
            else
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("err2205"));
            }
        }
    }

    private bool checkMaterialCount()
    {
        // The upgrade row key is mercenaryID × 100 + curStar + 1; for example, mercenary 12 at
        // star 3 uses row 1204. The medal cost is compared with the bag count of the fixed item id
        // first, and the other resources are checked only if it passes.
        bool ret = false;
        //客户端检测材料数量
        R2CfgMercenaryUpgrade rCfgMer = R2ConfigBase<int, R2CfgMercenaryUpgrade>.dataMap.Get(this.m_merc.mercBase.mercenaryID * 100 + this.m_merc.OwnMercanry.InfoFrServer.curStar + 1);
        //酒足够
        ret = rCfgMer.medal <= Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10087);
        // Each otherRes entry is "itemId,count". The loop stops at the first shortfall, leaving
        // ret false. When otherRes is null, only the medal cost decides the result.
        if (ret == true && rCfgMer.otherRes != null)
        {
            for (int i = 0; i < rCfgMer.otherRes.Count; i++)
            {
                string[] arr = rCfgMer.otherRes[i].Split(',');
                int itemId = int.Parse(arr[0]);
                int needed = int.Parse(arr[1]);
                ret = needed <= Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)itemId);
                if (ret == false)
                {
                    break;
                }
            }
        }
        return ret;
    }

    public void Show(MercenaryInfo merc)
    {
        this.gameObject.SetActive(true);
        m_merc = merc;
        gameObject.SetActive(true);
        R2CfgMercenary m_base = merc.mercBase;
        // The avatar comes from the model config that the mercenary's modelID points to.
        Icon.spriteName = R2ConfigBase<int, R2CfgModel>.dataMap.Get(m_base.modelID).avatar;
        NameLable.text = LanguageRead.TextById(m_base.lanNameID);
        career.ChangeSprite(m_base.career);
        careerLable.text = LanguageRead.TextById(Singleton<GameData>.Instance.mercenaryData.CareerDic.Get(m_base.career));
        // The level label shows the player's level from playerData, not a mercenary level.
        Lv.text = LanguageRead.TextById("Basic_302") + Singleton<GameData>.Instance.playerData.iLv.ToString();

        UpdateAllAtt();

        // Below the max star the material list shows the cost for the current star. Otherwise the
        // unlock-skill block and the materials are hidden and the max-star row is filled.
        if (m_merc.OwnMercanry.InfoFrServer.curStar < m_merc.MaxStarNum)
        {
            if (materialList.gameObject.activeSelf == false)
            {
				 materialList.gameObject.SetActive(true);
            }
            materialList.Show(m_merc.mercBase.mercenaryID, m_merc.OwnMercanry.InfoFrServer.curStar);
        }
        else
        {
            NextStarUnlockSkill.transform.parent.gameObject.SetActive(false);
            materialList.gameObject.SetActive(false);
            maxStars.Show(m_merc.CurStarNum,m_merc.CurStarType);
        }

        UPdateNextStarSkill();

    }

    void UPdateNextStarSkill()
    {
        // The unlock-skill block starts hidden with the content shifted 51 units on x. It is shown
        // and re-centred only when some unlockStar entry equals the next star. skills runs
        // parallel to unlockStar as "skillId,level" strings, and if several entries match, the
        // last one wins.
        NextStarUnlockSkill.transform.parent.gameObject.SetActive(false);
        offset.localPosition = new Vector3(51,0,0);
        for (int i = 0; i < m_merc.mercBase.unlockStar.Count; i++)
        {
            if (m_merc.mercBase.unlockStar[i] == m_merc.OwnMercanry.InfoFrServer.curStar + 1)
            {
                //id代表技能id，方便下一级技能界面修改
                string[] arr = m_merc.mercBase.skills[i].Split(',');
                int skillid = int.Parse(arr[0]);
                nextskill = R2ConfigBase<int, R2CfgSkill>.dataMap.Get(skillid);
                NextStarUnlockSkill.spriteName = nextskill.skillIcon;
                skilllv = int.Parse(arr[1]);

                //skilllv:下一星级技能等级, 不存在临时获得技能
                skillLv.text = LanguageRead.TextById("Basic_302") + arr[1];
                NextStarUnlockSkill.transform.parent.gameObject.SetActive(true);
                offset.localPosition = Vector3.zero;
            }
        }
    }

    void UpdateAllAtt()
    {
        if (m_merc.OwnMercanry.InfoFrServer.curStar < m_merc.MaxStarNum)//当前星级小于满星
        {
            // The attribute list and the full-star tips are swapped only when the state changes.
            if (!AttList.activeSelf)//满星属性tips
            {
                AttList.SetActive(true);
                FullStarTips.SetActive(false);
            }
            
            perStars.Show(this.m_merc.CurStarNum, this.m_merc.CurStarType);
            nextStars.Show(this.m_merc.NextStarNum, this.m_merc.NextStarType);
            // Attribute values need slot info. Without it, the hint replaces the values. The four
            // attributes go in fixed order to StarUpAttrList entries 0 to 3, so that array needs
            // at least four entries.
            if (m_merc.OwnMercanry.mercenarySlotInfo != null)
            {
                AttList.transform.FindChild("Offset").gameObject.SetActive(true);
                StarAttrHint.SetActive(false);
                AttrEnum[] arr = new AttrEnum[4] { AttrEnum.ATTR_STR, AttrEnum.ATTR_AGI, AttrEnum.ATTR_INT, AttrEnum.ATTR_STA };
                for (int i = 0; i < arr.Length; i++)
                {
                    UpdateAtt(arr[i], StarUpAttrList[i]);
                }
            }
            else
            {
                StarAttrHint.SetActive(true);
                AttList.transform.FindChild("Offset").gameObject.SetActive(false);
            }
        }
        else
        {
            // At max star the list is swapped for the full-star tips only if it was still active,
            // and the max-star row is refreshed in the same step.
            if (AttList.activeSelf)
            {
                AttList.SetActive(false);
                FullStarTips.SetActive(true);
                maxStars.Show(this.m_merc.CurStarNum, this.m_merc.CurStarType);
            }
            StarAttrHint.SetActive(false);
        }
    }
    private void UpdateAtt(AttrEnum attrenum, MercAttrStar attr)
    {
        int tempatt = GetAttValue(attrenum);
        // The base value is the current value divided by the current star's multiplier, and the
        // next value is that base times the next star's multiplier, truncated. For example, a
        // value of 300 at multiplier 1.5 gives a base of 200; with a next multiplier of 2 this
        // shows "400 (2)".
        int baseAtt = (int)(tempatt / Singleton<GameData>.Instance.mercenaryData.StarParamDic.Get((int)m_merc.OwnMercanry.InfoFrServer.curStar));
        attr.att_per.Show(attrenum, (tempatt) + "(" + Singleton<GameData>.Instance.mercenaryData.StarParamDic.Get((int)m_merc.OwnMercanry.InfoFrServer.curStar) + ")");
        attr.att2_next.Show(attrenum, (int)(baseAtt * Singleton<GameData>.Instance.mercenaryData.StarParamDic.Get(m_merc.OwnMercanry.InfoFrServer.curStar + 1)) + " (" + Singleton<GameData>.Instance.mercenaryData.StarParamDic.Get(m_merc.OwnMercanry.InfoFrServer.curStar + 1) + ")");
    }
    private int GetAttValue(AttrEnum attrenum)
    {
        // Returns the value of the first attribute entry with a matching id, or 0 when none
        // matches.
        int attvalue = 0;
        for (int i = 0; i < m_merc.OwnMercanry.mercenarySlotInfo.attrs.Count; i++)
        {
            if (m_merc.OwnMercanry.mercenarySlotInfo.attrs[i].attrId == (byte)attrenum)
            {
                attvalue = m_merc.OwnMercanry.mercenarySlotInfo.attrs[i].attrVal;
                break;
            }
        }
        return attvalue;
    }


    /// <summary>
    /// The pair of widgets for one attribute: the value at the current star and the value at the
    /// next star.
    /// </summary>
    [Serializable]
    public class MercAttrStar
    {
        public MercenaryAtt att_per;//属性1
        public MercenaryAtt att2_next;//属性2
    }
}
