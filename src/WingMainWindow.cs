/*
 * Drives the wing refinement window: ten part slots, up to ten attribute labels and six feather
 * buttons showing owned against needed counts, all rebuilt from GameData.Instance.wingData.
 * ChooseWing is the hub: it reads upgrade rows keyed by part * 100 + level, previews the next
 * attribute gain and hands the needed feathers to ShowYumao, which decides whether a repair or
 * upgrade may be sent. LeftBtn repairs the chosen part with a feather effect; Repair_Button, once
 * every part is refined, upgrades with a Spine effect. While an effect plays, m_showEffectSign
 * blocks input and UpdateWing refreshes until a finish handler rebuilds the view.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using OBRANOR.Config;
using UnityEngine.UI;

public class WingMainWindow : WindowBase
{
    public UILabel titleLabel;
    public GameObject chooseIcon;
    public GameObject[] SlotButtons;
    public GameObject repairBtn;
    public GameObject attrLabelBg;
    public GameObject bottomUI1;
    public GameObject bottomUI2;

    public GameObject effectGo;
    public SkeletonAnimation wingUpgradeEffect;

    /// <summary>
    /// Six feather item IDs, one per bottom button in order; they are consecutive, so subtracting
    /// the first gives a button slot from 0 to 5, which ShowEffectYumao relies on.
    /// </summary>
    private int[] m_itemIds = { 10094, 10095, 10096, 10097, 10098, 10099 };  
    /// <summary>
    /// X positions the six feather buttons tween to in ShowYumao, matched to m_itemIds by position.
    /// </summary>
    private float[] m_theX = { -290, -174, -58, 58, 174, 290 };
    /// <summary>
    /// Part chosen in ChooseWing, 1 to 10, or 0 when none; it indexes SlotButtons and m_posToList
    /// after subtracting one.
    /// </summary>
    private int m_index;
    /// <summary>
    /// Number of entries in the requirement list ChooseWing passed to ShowYumao; ShowEffectYumao
    /// shows that many of its three effect groups.
    /// </summary>
    private int m_needTypeNum;
    /// <summary>
    /// Feather types of that requirement list in list order, rebuilt by ShowYumao and read by
    /// ShowEffectYumao as the start point of each effect group.
    /// </summary>
    private List<short> m_useResouces = new List<short>();
    
    /// <summary>
    /// Slot last passed to ChooseWing, so an UpdateWing refresh re-selects it.
    /// </summary>
    private GameObject slotGo;

    /// <summary>
    /// Set true by ChooseWing before ShowYumao and cleared there when any needed feather count
    /// exceeds the owned one; LeftBtn only sends a repair while it is true.
    /// </summary>
    private bool m_repairSign = true;
    /// <summary>
    /// The same check for the wing upgrade sent by Repair_Button.
    /// </summary>
    private bool m_upgradeSign = true;
    /// <summary>
    /// True while the feather or upgrade effect plays; buttonEventBase and UpdateWingUIHandel do
    /// nothing until EffectFinish or HideWingUpgredeEffect clears it.
    /// </summary>
    private bool m_showEffectSign = false;
    //部位1-10到UI起始位置(UI上边)
    private Vector3[] m_posToList = new Vector3[] { 
        new Vector3(-196, 180, 0),
        new Vector3(-195, 294, 0),
        new Vector3(-50, 215, 0), 
        new Vector3(71, 221, 0), 
        new Vector3(148, 92, 0), 
        new Vector3(157, -73, 0), 
        new Vector3(158, -180, 0), 
        new Vector3(22, -96, 0), 
        new Vector3(-104, -99, 0), 
        new Vector3(-179, 24, 0) 
    };
    /// <summary>
    /// 羽毛ID到UI起始位置(UI底部)
    /// </summary>
    private Vector3[] m_posFromList = new Vector3[] { 
        new Vector3(-293, -455, 0),
        new Vector3(-177, -455, 0),
        new Vector3(-61, -455, 0), 
        new Vector3(59, -455, 0), 
        new Vector3(175, -455, 0), 
        new Vector3(289, -455, 0)
    };

    void Awake()
    {
        // Each feather button's child sprite opens that feather's item detail; the Ask_Button
        // names themselves are handled in buttonEventBase.
        UIEventListener.Get(bottomUI2.transform.FindChild("Ask_Button1/Sprite").gameObject).onClick += OnItem1Click;
        UIEventListener.Get(bottomUI2.transform.FindChild("Ask_Button2/Sprite").gameObject).onClick += OnItem2Click;
        UIEventListener.Get(bottomUI2.transform.FindChild("Ask_Button3/Sprite").gameObject).onClick += OnItem3Click;
        UIEventListener.Get(bottomUI2.transform.FindChild("Ask_Button4/Sprite").gameObject).onClick += OnItem4Click;
        UIEventListener.Get(bottomUI2.transform.FindChild("Ask_Button5/Sprite").gameObject).onClick += OnItem5Click;
        UIEventListener.Get(bottomUI2.transform.FindChild("Ask_Button6/Sprite").gameObject).onClick += OnItem6Click;

        // The view is first built from the wing data already held, then fresh wing and heaven info
        // are requested.
        ShowUI();
        ShowAttrLabel();
        ChooseWing(null);

        WingLogic.Instance.SendWingInfo();
        WingLogic.Instance.SendHeavenInfo();
    }

    void Start()
    {
        m_showEffectSign = false;
    }

    void OnEnable()
    {
        EventManager.Instance.RegisterEvent(EventManager.EventType.UpdateWing, UpdateWingUIHandel);
    }

    void OnDisable()
    {
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateWing, UpdateWingUIHandel);
    }

    public override void OnStart()
    {
        base.OnStart();
    }

    public override void doDestroy()
    {
        base.doDestroy();
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateWing, UpdateWingUIHandel);
    }

    private void UpdateWingUIHandel(params object[] par)
    {
        // Skipped during an effect because the finish handlers rebuild everything; otherwise
        // redraws the slots and re-runs ChooseWing on the last chosen slot.
        if (m_showEffectSign == false)
        {
            ShowUI();
            ChooseWing(slotGo);
        }
    }

    public override void buttonEventBase(GameObject go)
    {
        // Every button, base handling included, is ignored while an effect plays.
        if (m_showEffectSign == true) return;
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "Back_Button":
                {
                    UIManager.Instance.openWindow<EquipWindow>();
                }
                break;
            case "Dungeon_Button":
                {
                    UIManager.Instance.openDialogWindow<WingDunWindow>();
                }
                break;
            case "Repair_Button":
                {
                    // Upgrading needs every part refined (flag 1 in refineSigns) and a level other
                    // than 30; m_upgradeSign holds the result of the last feather count check.
                    int refinedParts = 0;
                    WingData wd = GameData.Instance.wingData;
                    for (int i = 0; i < wd.refineSigns.Length; i++)
                    {
                        if (wd.refineSigns[i] == 1)
                            refinedParts++;
                    }

                    if (refinedParts == wd.refineSigns.Length)
                    {
                        if (wd.lv == 30)
                        {
                            TipsManager.Instance.ShowTips(LanguageRead.TextById("wing1015"), R2Color.Yellow);
                            break;
                        }
                        if (m_upgradeSign)
                        {
                            // The effect starts before the request so the flag already blocks
                            // UpdateWing refreshes until the animation completes and
                            // HideWingUpgredeEffect rebuilds the view.
                            ShowWingUpgredeEffect();
                            WingLogic.Instance.SendUpgradeWing();
                        }
                        else
                        {
                            TipsManager.Instance.ShowTips(LanguageRead.TextById("wing1019"), R2Color.Yellow);
                        }
                    }
                    else
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("wing1028"), R2Color.Yellow);
                    }
                }
                break;
            case "LeftBtn":
                {
                    if (m_repairSign)
                    {
                        // Hides the selector and flies feathers to the chosen part before
                        // requesting the repair of m_index; with no part chosen ShowEffectYumao
                        // does nothing and 0 is sent.
                        chooseIcon.SetActive(false);
                        ShowEffectYumao();
                        WingLogic.Instance.SendRepairFeather(m_index);
                    }
                    else
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("wing1019"), R2Color.Yellow);
                    }
                }
                break;
            case "Ask_Button1":
            case "Ask_Button2":
            case "Ask_Button3":
            case "Ask_Button4":
            case "Ask_Button5":
            case "Ask_Button6":
                {
                    // The last character of the name picks the feather: Ask_Button4 gives "4" and
                    // index 3. The first three IDs only show a tip; the others open the ask window
                    // for that ID.
                    string str = go.name.Substring(go.name.Length - 1, 1);
                    int index = int.Parse(str) - 1;
                    if (m_itemIds[index] == 10094 || m_itemIds[index] == 10095 || m_itemIds[index] == 10096)
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("wing1023"), R2Color.Yellow);
                        break;
                    }

                    UIManager.Instance.openDialogWindow<WingAskWindow>((wnd) =>
                    {
                        wnd.ShowUI(m_itemIds[index]);
                    });
                }
                break;
        }
    }

    void ShowUI()
    {
        WingData wd = GameData.Instance.wingData;
        titleLabel.text = string.Format(LanguageRead.TextById("wing1003"), wd.lv);

        string typeModel = string.Empty;
        R2CfgHero heroInfo = R2ConfigBase<int, R2CfgHero>.dataMap.Get(GameData.Instance.playerData.iCareer);
        typeModel = R2ConfigBase<int, R2CfgModel>.dataMap.Get(heroInfo.modelID[GameData.Instance.playerData.iSex]).model;

        // Slot i shows part i + 1: flag 0 darkens and greys it and shows Sprite2 with the effect
        // hidden; any other flag shows it in full colour with its effect. refineSigns needs at
        // least as many entries as SlotButtons.
        for (int i = 0; i < SlotButtons.Length; i++)
        {
            UISprite sprite = SlotButtons[i].transform.FindChild("Sprite").GetComponent<UISprite>();
            GameObject yigaizao = SlotButtons[i].transform.FindChild("Sprite2").gameObject;
            GameObject effect = SlotButtons[i].transform.FindChild("Effect").gameObject;
            if (wd.refineSigns[i] == 0)
            {
                sprite.color = new Color32(0, 0, 0, 140);
                sprite.ChangeSpriteGrey(true);
                yigaizao.SetActive(true);
                effect.SetActive(false);
            }
            else
            {
                sprite.color = new Color32(255, 255, 255, 255);
                sprite.ChangeSpriteGrey(false);
                yigaizao.SetActive(false);

                effect.SetActive(true);
            }
        }
    }

    public void ShowAttrLabel()
    {
        WingData wd = GameData.Instance.wingData;
        // Labels Text1 to Text10 show the first ten attrList entries as name and value; unused
        // labels are hidden, and TextTip appears only when the list is empty.
        for (int i = 1; i <= 10; i++)
        {
            UILabel label = attrLabelBg.transform.FindChild("Text" + i).GetComponent<UILabel>();
            if (i > wd.attrList.Count)
            {
                label.gameObject.SetActive(false);
            }
            else
            {
                label.gameObject.SetActive(true);
                int id = wd.attrList[i - 1].attrId;
                int val = wd.attrList[i - 1].attrVal;
                string attrName = AttrData.GetAttName(id);
                label.text = attrName + "  +" + val;
            }
        }

        GameObject text = attrLabelBg.transform.FindChild("TextTip").gameObject;
        if (wd.attrList.Count == 0)
        {
            text.SetActive(true);
        }
        else
        {
            text.SetActive(false);
        }
    }

    public void ChooseWing(GameObject go)
    {
        string str = string.Empty;
        slotGo = go;
        int index = 0;
        // A null object means no part; otherwise the part number is parsed from the name after its
        // first 11 characters.
        if (go == null)
        {
            index = 0;
        }
        else
        {
            str = go.name;
            index = int.Parse(str.Substring(11));
        }
        //升级过的部位飞走了
        WingData wd = GameData.Instance.wingData;
        // Choosing a refined part changes nothing except slotGo, which is already stored above.
        if (index > 0 && wd.refineSigns[index - 1] == 1) return;
        
        m_index = index;
        if (index == 0)
        {
            chooseIcon.SetActive(false);
        }
        else
        {
            chooseIcon.SetActive(true);
            chooseIcon.transform.localPosition = SlotButtons[index - 1].transform.localPosition;

            // Keys are part * 100 + level: part 3 at level 5 reads row 306 for the next step and
            // 305 for the current one, and the label shows the first attribute's difference, e.g.
            // 50 - 30 as +20. Entries are "id,value" strings.
            R2CfgWingUpgrade cfg = R2ConfigBase<int, R2CfgWingUpgrade>.dataMap.Get(index * 100 + wd.lv + 1);
            if (cfg.addAttrs != null && cfg.addAttrs.Count > 0)
            {
                int attId = int.Parse(cfg.addAttrs[0].Split(',')[0]);
                int attVal = int.Parse(cfg.addAttrs[0].Split(',')[1]);

                R2CfgWingUpgrade cfg1 = R2ConfigBase<int, R2CfgWingUpgrade>.dataMap.Get(index * 100 + wd.lv);
                int nowVal = 0;
                if (cfg1.addAttrs != null && cfg1.addAttrs.Count > 0)
                {
                    nowVal = int.Parse(cfg1.addAttrs[0].Split(',')[1]);
                }

                string str1 = ColorUtil.SetTextColor("+" + (attVal - nowVal), R2Color.Blue);
                string attrName = AttrData.GetAttName(attId);
                UILabel label = chooseIcon.transform.FindChild("Right/Text").GetComponent<UILabel>();
                label.text = attrName + str1;
            }

            // Both tweens restart from the beginning so the preview fades in again on every
            // choice.
            TweenAlpha t1 = chooseIcon.transform.FindChild("Right").GetComponent<TweenAlpha>();
            t1.ResetToBeginning();
            t1.Play();

            TweenAlpha t2 = chooseIcon.transform.FindChild("LeftBtn").GetComponent<TweenAlpha>();
            t2.ResetToBeginning();
            t2.Play();
        }

        int refinedParts = 0;
        for (int i = 0; i < wd.refineSigns.Length; i++)
        {
            if (wd.refineSigns[i] == 1)
                refinedParts++;
        }

        // The repair button always shows the same text; its Effect child lights only when every
        // part is refined.
        UILabel btnLabel = repairBtn.transform.FindChild("Text").GetComponent<UILabel>();
        btnLabel.text = LanguageRead.TextById("wing1014");
        repairBtn.SetActive(true);
        GameObject icon = repairBtn.transform.FindChild("Effect").gameObject;
        if (refinedParts == wd.refineSigns.Length)
        {
            icon.SetActive(true);
        }
        else
        {
            icon.SetActive(false);
        }

        // No part chosen with parts left to refine, or level 30: the feather row is drawn without
        // requirements, so each button shows its owned count against 0 and sits in the lower
        // position.
        if ((index == 0 && refinedParts != wd.refineSigns.Length && wd.lv != 30) || (m_index > 0 && wd.refineSigns[m_index - 1] == 1))
        {
            ShowYumao(null);
        }
        else if (wd.lv == 30)
        {
            ShowYumao(null);
        }
        else if (index != 0 && refinedParts != wd.refineSigns.Length)
        {
            // Repair path: needed feathers come from the current row (part * 100 + level) and the
            // preview from the next row. m_repairSign is set before ShowYumao because ShowYumao
            // only ever clears it.
            int wingId = index * 100 + wd.lv;
            R2CfgWingUpgrade cfg1 = R2ConfigBase<int, R2CfgWingUpgrade>.dataMap.Get(wingId);
            List<string> refines = cfg1.useResouces;
            m_needTypeNum = refines.Count;
            m_repairSign = true;

            ShowYumao(refines);

            //界面属性显示
            int theAttId = 0;
            int theAttVal = 0;

            R2CfgWingUpgrade cfg2 = R2ConfigBase<int, R2CfgWingUpgrade>.dataMap.Get(wingId + 1);
            if (cfg2.addAttrs != null && cfg2.addAttrs.Count > 0)
            {
                theAttId = int.Parse(cfg2.addAttrs[0].Split(',')[0]);
                theAttVal = int.Parse(cfg2.addAttrs[0].Split(',')[1]);                
            }

            // mark allows one extra label for the next attribute: if attrList holds that attribute
            // its line gets the blue difference, otherwise the first free label shows it with its
            // full next value. List entries fill labels before any free one, so a match there
            // always suppresses the extra label.
            bool mark = true;
            bool isHaveAttr = false;

            for (int i = 1; i <= 10; i++)
            {
                UILabel label = attrLabelBg.transform.FindChild("Text" + i).GetComponent<UILabel>();
                if (i > wd.attrList.Count)
                {
                    if (mark)
                    {
                        label.gameObject.SetActive(true);
                        isHaveAttr = true;

                        int id = theAttId;
                        string str1 = ColorUtil.SetTextColor("+" + theAttVal, R2Color.Blue);
                        string attrName = AttrData.GetAttName(id);
                        label.text = attrName + str1;
                        mark = false;
                    }
                    else
                    {
                        label.gameObject.SetActive(false);
                    }
                }
                else
                {
                    label.gameObject.SetActive(true);
                    isHaveAttr = true;

                    int id = wd.attrList[i - 1].attrId;
                    int val = wd.attrList[i - 1].attrVal;
                    string attrName = AttrData.GetAttName(id);
                    string str3 = string.Empty;

                    if (id == theAttId)
                    {
                        R2CfgWingUpgrade cfg3 = R2ConfigBase<int, R2CfgWingUpgrade>.dataMap.Get(wingId);
                        int nowVal = 0;
                        if (cfg3.addAttrs != null && cfg3.addAttrs.Count > 0)
                        {
                            nowVal = int.Parse(cfg3.addAttrs[0].Split(',')[1]);
                        }

                        str3 = val.ToString() + ColorUtil.SetTextColor("+" + (theAttVal - nowVal), R2Color.Blue);
                        mark = false;
                    }
                    else
                    {
                        str3 = val.ToString();
                    }

                    label.text = attrName + "  +" + str3;
                }
            }

            GameObject text = attrLabelBg.transform.FindChild("TextTip").gameObject;
            if (isHaveAttr)
                text.SetActive(false);
            else
                text.SetActive(true);
        }
        else if (refinedParts == wd.refineSigns.Length && wd.lv != 30)
        {
            // Upgrade path, taken once every part is refined: rows with part number 1 are used, so
            // at level 5 the feathers come from row 105 and the attribute targets from row 106.
            int theWingId = 100 + wd.lv + 1;
            R2CfgWingUpgrade cfg1 = R2ConfigBase<int, R2CfgWingUpgrade>.dataMap.Get(theWingId - 1);
            List<string> refines = cfg1.upgradeResouces;
            m_needTypeNum = refines.Count;
            m_upgradeSign = true;

            ShowYumao(refines);

            //界面属性显示
            R2CfgWingUpgrade cfg2 = R2ConfigBase<int, R2CfgWingUpgrade>.dataMap.Get(theWingId);
            List<string> addAttrs = cfg2.updateAttrs;

            for (int i = 1; i <= 10; i++)
            {
                UILabel label = attrLabelBg.transform.FindChild("Text" + i).GetComponent<UILabel>();
                if (i > wd.attrList.Count)
                {
                    label.gameObject.SetActive(false);
                }
                else
                {
                    label.gameObject.SetActive(true);
                    int id = wd.attrList[i - 1].attrId;
                    int val = wd.attrList[i - 1].attrVal;
                    string attrName = AttrData.GetAttName(id);
                    string str2 = string.Empty;

                    // Each held attribute is matched against the next row's updateAttrs; on a
                    // match the blue gain is its value minus the value at the same position x in
                    // the current row, so both rows must list attributes in the same order.
                    for (int x = 0; x < addAttrs.Count; x++)
                    {
                        int attId = int.Parse(addAttrs[x].Split(',')[0]);
                        int attVal = int.Parse(addAttrs[x].Split(',')[1]);
                        if (id == attId)
                        {
                            R2CfgWingUpgrade cfg3 = R2ConfigBase<int, R2CfgWingUpgrade>.dataMap.Get(theWingId - 1);
                            List<string> nextAttrs = cfg3.updateAttrs;
                            int nowAttVal = 0;
                            if (nextAttrs != null && nextAttrs.Count > 0)
                            {
                                nowAttVal = int.Parse(nextAttrs[x].Split(',')[1]);
                            }
                            str2 = val.ToString() + ColorUtil.SetTextColor("+" + (attVal - nowAttVal), R2Color.Blue);
                            break;
                        }
                        else
                        {
                            str2 = val.ToString();
                        }
                    }

                    label.text = attrName + "  +" + str2;
                }
            }

            GameObject text = attrLabelBg.transform.FindChild("TextTip").gameObject;
            if (wd.attrList.Count == 0)
            {
                text.SetActive(true);
            }
            else
            {
                text.SetActive(false);
            }
        }
    }

    void ShowEffectYumao()
    {
        // Needs a chosen part. Up to three groups, one per requirement entry, each move three
        // sprites from that feather's button (type minus the first ID, e.g. the fourth ID gives
        // slot 3) to the chosen part while rotating them; m_useResouces and m_needTypeNum come
        // from ChooseWing's ShowYumao call.
        if (m_index < 1) return;

        m_showEffectSign = true;
        effectGo.SetActive(true);
        for (int i = 1; i <= 3; i++)
        {
            GameObject go = effectGo.transform.FindChild("Sprite" + i).gameObject;
            if (i > m_needTypeNum)
                go.SetActive(false);
            else
            {
                go.SetActive(true);
                for (int j = 1; j <= 3; j++)
                {
                    TweenPosition t1 = go.transform.FindChild("Sprite" + i + "_" + j).GetComponent<TweenPosition>();
                    t1.from = m_posFromList[m_useResouces[i-1] - m_itemIds[0]];
                    t1.to = m_posToList[m_index - 1];
                    t1.ResetToBeginning();
                    t1.PlayForward();

                    TweenRotation t2 = go.transform.FindChild("Sprite" + i + "_" + j).GetComponent<TweenRotation>();
                    t2.ResetToBeginning();
                    t2.PlayForward();
                }
            }
        }
    }

    public void EffectFinish()
    {
        // Ends the feather effect: clears the flag and rebuilds labels, slots and selection with
        // no part chosen, so the selector stays hidden.
        effectGo.SetActive(false);
        m_showEffectSign = false;
        ShowAttrLabel();
        ShowUI();
        ChooseWing(null);
    }

    public void ShowWingUpgredeEffect()
    {
        // Restarts the upgrade animation and adds UpgredeComplete to its Complete event, which
        // ends the effect through HideWingUpgredeEffect.
        m_showEffectSign = true;
        wingUpgradeEffect.gameObject.SetActive(true);
        wingUpgradeEffect.Reset();
        wingUpgradeEffect.state.Complete += UpgredeComplete;
    }

    void UpgredeComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        HideWingUpgredeEffect();
    }

    public void HideWingUpgredeEffect()
    {
        m_showEffectSign = false;
        wingUpgradeEffect.gameObject.SetActive(false);
        ShowAttrLabel();
        ShowUI();
        ChooseWing(null);
    }

    public void ShowYumao(List<string> useResouces)
    {
        // For each of the six buttons the first "type,count" entry with its item ID gives the
        // needed count, or 0 with a null list or no match. Owned counts come from the consume bag:
        // 3 owned of 5 needed takes the shortfall colour and clears both m_repairSign and
        // m_upgradeSign.
        bottomUI2.SetActive(true);
        for (int i = 1; i < 7; i++)
        {
            GameObject go = bottomUI2.transform.FindChild("Ask_Button" + i).gameObject;
            go.SetActive(true);
            UILabel textLabel = go.transform.FindChild("Text").GetComponent<UILabel>();
            int index = 0;
            if (useResouces != null)
            {
                //需要的羽毛类型和数量
                m_useResouces.Clear();
                // m_useResouces is cleared and refilled for every button, so afterwards it holds
                // each entry's type once, in list order.
                for (int j = 1; j <= useResouces.Count; j++)
                {
                    short type = short.Parse(useResouces[j - 1].Split(',')[0]);
                    m_useResouces.Add(type);
                    if (type == m_itemIds[i - 1] && index == 0)
                    {
                        index = j;
                    }
                }
            }

            int needNum = 0;
            if (index > 0)
            {
                needNum = int.Parse(useResouces[index - 1].Split(',')[1]);
            }

            int itemNum = GameData.Instance.consumeItemBagListData.findItemNumByItemID((short)m_itemIds[i - 1]);

            string yumaoStr = string.Empty;

            if (needNum > itemNum)
            {
                yumaoStr = "[dd0000]" + itemNum + "[ffffff]/" + needNum;
                m_repairSign = false;
                m_upgradeSign = false;
            }
            else
            {
                yumaoStr = "[00dd1f]" + itemNum + "[ffffff]/" + needNum;
            }
            textLabel.text = yumaoStr;

            UISprite sprite = go.GetComponent<UISprite>();
            // The first three feather IDs are always greyed, matching their tip-only handling in
            // buttonEventBase.
            if (m_itemIds[i - 1] == 10094 || m_itemIds[i - 1] == 10095 || m_itemIds[i - 1] == 10096)
            {
                sprite.ChangeSpriteGrey(true);
            }
            else
            {
                sprite.ChangeSpriteGrey(false);
            }

            TweenPosition t1 = go.GetComponent<TweenPosition>();
            // Needed feathers rise to y -60; the others sit at -116.
            if (index > 0)
            {
                t1.to = new Vector3(m_theX[i - 1], -60, 0);
            }
            else
            {
                t1.to = new Vector3(m_theX[i - 1], -116, 0);
            }
            t1.ResetToBeginning();
            t1.Play();
        }
    }

    /// <summary>
    /// Each of these six handlers opens the detail window for its feather, passing the wing storage
    /// type and a count of 1.
    /// </summary>
    public void OnItem1Click(GameObject obj)
    {
        UIManager.Instance.openDialogWindow<GoodsDetailWindow>((wnd) =>
        {
            wnd.Init(GoodsStoregePos.WingType, m_itemIds[0], 1);
        });
    }

    public void OnItem2Click(GameObject obj)
    {
        UIManager.Instance.openDialogWindow<GoodsDetailWindow>((wnd) =>
        {
            wnd.Init(GoodsStoregePos.WingType, m_itemIds[1], 1);
        });
    }

    public void OnItem3Click(GameObject obj)
    {
        UIManager.Instance.openDialogWindow<GoodsDetailWindow>((wnd) =>
        {
            wnd.Init(GoodsStoregePos.WingType, m_itemIds[2], 1);
        });
    }

    public void OnItem4Click(GameObject obj)
    {
        UIManager.Instance.openDialogWindow<GoodsDetailWindow>((wnd) =>
        {
            wnd.Init(GoodsStoregePos.WingType, m_itemIds[3], 1);
        });
    }

    public void OnItem5Click(GameObject obj)
    {
        UIManager.Instance.openDialogWindow<GoodsDetailWindow>((wnd) =>
        {
            wnd.Init(GoodsStoregePos.WingType, m_itemIds[4], 1);
        });
    }

    public void OnItem6Click(GameObject obj)
    {
        UIManager.Instance.openDialogWindow<GoodsDetailWindow>((wnd) =>
        {
            wnd.Init(GoodsStoregePos.WingType, m_itemIds[5], 1);
        });
    }
}
