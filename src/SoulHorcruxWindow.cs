/*
 * Window that shows how many of the soul item the player holds, next to a Spine model of their
 * hero with wings and suit glow. Start builds the hero model from the career and sex configs,
 * fills the count and starts this window's guide. An UpdateSoul subscription, held while the
 * window is enabled, keeps the count current. Clicking the goods object opens an item tips dialog,
 * and the reset button opens SoulResetWindow.
 */
using System.Collections.Generic;
using UnityEngine;
using OBRANOR;

public class SoulHorcruxWindow : WindowBase {
    public UILabel m_oSoulNum;                                      // 紫晶数量文本
    public GameObject GoodsGO;                                      // 紫晶
    [SerializeField]
    private SkeletonAnimation m_OHeroAnimation;                     // 骨骼动画脚本

    private static CallBack<ItemTipsWindow> itemTipsCallback;
    private void Awake() {
        UIEventListener.Get(GoodsGO).onClick = GoodsGOClick;
    }

    // Use this for initialization
    void Start() {
        {
            string heroModel = string.Empty;
            // The hero config is keyed by career, and its modelID list is indexed by the sex
            // value, so there must be an entry for each sex.
            OBRANOR.Config.R2CfgHero heroData = OBRANOR.Config.R2CfgHero.dataMap.Get((int)Singleton<GameData>.Instance.playerData.iCareer);
            heroModel = OBRANOR.Config.R2CfgModel.dataMap.Get(heroData.modelID[(int)Singleton<GameData>.Instance.playerData.iSex]).model;
            ShowHeroAnimation(heroModel);
        }
        this.ShowUI();
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.SoulHorcruxWindow);
    }

    void OnEnable() {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);
    }

    void OnDisable() {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);
    }

    public override void doDestroy() {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);
    }

    private void UpdateSoulUIHandel(params object[] par) {
        this.ShowUI();
    }

    void ShowUI() {
        // Rewrites the label from the bag's current count of GameData.soulID, with an x in front,
        // so each refresh replaces the old text.
        m_oSoulNum.text = "x" + Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(GameData.soulID);
    }

    public override void buttonEventBase(GameObject go) {
        base.buttonEventBase(go);
        string buttonName = go.name;
        // The base handler runs first; this window only reacts to the button whose GameObject is
        // named ResetSoulBtn.
        if (buttonName == "ResetSoulBtn") {
            Singleton<UIManager>.Instance.openDialogWindow<SoulResetWindow>();
        }
    }

    void GoodsGOClick(GameObject go) {
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>((c) => {
            c.ShowUI(ItemType.ItemType_goods, 10085, Input.mousePosition);
        });
    }

    public void ShowHeroAnimation(string strSkeleton, bool visiable = true) {
        if (visiable) {
            m_OHeroAnimation.gameObject.SetActive(true);
            m_OHeroAnimation.IgnoreBattleSpeed = true;
            // The asset path is built as Spine/<name>/<name>_SkeletonData.asset. Scale, data and
            // Reset are applied in the loader's callback once the asset is delivered.
            Singleton<AssetCacheMgr>.Instance.LoadResource("Spine/" + strSkeleton + "/" + strSkeleton + "_SkeletonData.asset",
            delegate (SkeletonDataAsset skeletonDataAsset) {
                m_OHeroAnimation.transform.localScale = Vector3.one * 2.222222f;
                m_OHeroAnimation.skeletonDataAsset = skeletonDataAsset;
                m_OHeroAnimation.Reset();
            });

            // The wing is looked up inside the hero's skeleton hierarchy, so it follows the hero
            // and is hidden with it when visiable is false.
            SkeletonAnimation wingAnimation = m_OHeroAnimation.transform.FindChild("SkeletonUtility-Root/root/WingAnimation").GetComponent<SkeletonAnimation>();
            if (Singleton<GameData>.Instance.wingData.lv > 0) {
                wingAnimation.gameObject.SetActive(true);
                OBRANOR.Config.R2CfgHero heroData = OBRANOR.Config.R2CfgHero.dataMap.Get((int)Singleton<GameData>.Instance.playerData.iCareer);
                List<string> wingStrSkeleton = OBRANOR.Config.R2CfgModel.dataMap.Get(heroData.modelID[(int)Singleton<GameData>.Instance.playerData.iSex]).wingModel;
                // Integer division picks one of three wing models by level: 1 to 9 give 0, 10 to
                // 19 give 1, and 20 or more are capped at 2. For example, level 25 gives 2, so
                // wingModel needs at least three entries.
                int idx = Singleton<GameData>.Instance.wingData.lv / 10;
                if (idx > 2) {
                    idx = 2;
                }
                string wingModel = wingStrSkeleton[idx];
                Singleton<AssetCacheMgr>.Instance.LoadResource("Spine/" + wingModel + "/" + wingModel + "_SkeletonData.asset",
                delegate (SkeletonDataAsset skeletonDataAsset) {
                    // Dividing by the same factor the hero root is multiplied by offsets that
                    // parent's enlargement for this child.
                    wingAnimation.transform.localScale = Vector3.one / 2.222222f;
                    wingAnimation.skeletonDataAsset = skeletonDataAsset;
                    wingAnimation.Reset();
                });
            }
            else {
                wingAnimation.gameObject.SetActive(false);
            }

            GameObject heroSuitArrayEffect = m_OHeroAnimation.transform.FindChild("SkeletonUtility-Root2").gameObject;            
            if (Singleton<GameData>.Instance.m_iSuitMax == 2                                            //先黄色圣光，动作1
                || Singleton<GameData>.Instance.m_iSuitMax == 4                                          //先红色圣光，动作2
                || Singleton<GameData>.Instance.m_iSuitMax == 6                                          //先紫色光芒，动作3
                || Singleton<GameData>.Instance.m_iSuitMax == 8                                          //橙色光环，动作4
                || Singleton<GameData>.Instance.m_iSuitMax == 10) {
                heroSuitArrayEffect.SetActive(true);
                SkeletonAnimation skeletonAnimation = heroSuitArrayEffect.transform.FindChild("GuangAnimation").GetComponent<SkeletonAnimation>();
                skeletonAnimation.transform.localScale = Vector3.one / 2.222222f;

                // Tiers 2, 4, 6, 8 and 10 map to 1 to 5, and the cap folds 5 into 4, so tiers 8
                // and 10 both play the animation named 4.
                int idx = Singleton<GameData>.Instance.m_iSuitMax / 2;
                if (idx > 4) {
                    idx = 4;
                }
                string idxStr = idx.ToString();
                // The name is only replaced when a component was found and already has an
                // animation name set.
                if (skeletonAnimation != null && skeletonAnimation.AnimationName != null) {
                    skeletonAnimation.AnimationName = idxStr;
                }
            }
            else {
                // Any other tier, including 0 and odd values, hides the glow.
                heroSuitArrayEffect.SetActive(false);
            }
        }
        else {
            // Hiding the root also hides the wing and the glow, which are its children.
            m_OHeroAnimation.gameObject.SetActive(false);
        }
    }
}
