/*
 * Shows a GameObject's state according to whether the function funID is unlocked, in a style
 * chosen by theType. It subscribes to UpdateFuncEnable in Awake, applies the state in Start and
 * again on every event, and unsubscribes in OnDestroy. ShowUI checks GameLogic.CheckFuncEnable and
 * applies one case. A case may toggle the object itself, grey its sprites, disable its button,
 * pause an animation, recolour a label, or add or remove a lock icon child. With funID left at 0,
 * nothing is ever changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class FuncEnable : MonoBehaviour {

    /// <summary>
    /// Selects which presentation ShowUI applies to this object.
    /// </summary>
    public enum UiType
    {
        uiMainTown,
        uiMain,
        uiEffect,
        uiLittleUI,
        uiTownLabelUI,
        uiMainLabelUI,
        uiSoulBtn,
        uiNormalBtn,
        uiLockBtnUI,
    }

    public int funID = 0;

    public UiType theType = UiType.uiMainTown;

    private void Awake()
    {
        // Registering in Awake means events that arrive before Start also call ShowUI.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateFuncEnable, UpdateUIHandel);
    }

    // Use this for initialization
    void Start () {
        ShowUI();
	}

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateFuncEnable, UpdateUIHandel);
    }

    void UpdateUIHandel(params object[] par)
    {
        ShowUI();
    }

    void ShowUI()
    {
        if(funID ==0)
        {
            return;
        }
        switch (theType)
        {
            // The logic is reversed here: the object stays visible while the function is locked
            // and is deactivated once it unlocks.
            case UiType.uiMainTown:
                {
                    if (GameLogic.CheckFuncEnable(funID))
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        gameObject.SetActive(true);
                    }
                }
                break;
            case UiType.uiMain:
                {
                    // This style expects a UISprite and a UIButton on the same object.
                    UISprite theSprite = GetComponent<UISprite>();
                    UIButton theButton = GetComponent<UIButton>();
                    if (GameLogic.CheckFuncEnable(funID))
                    {
                        Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(theSprite, false);
                        theButton.enabled = true;

                        // The lock icon is a child named "theSuo". It is destroyed on unlock and
                        // found by this name again later.
                        Transform theSuo = transform.FindChild("theSuo");
                        if (theSuo)
                        {
                            Destroy(theSuo.gameObject);
                        }
                    }
                    else
                    {
                        Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(theSprite, true);
                        theButton.enabled = false;

                        Transform theSuo = transform.FindChild("theSuo");
                        // The icon is only created when none exists, so repeated lock events do
                        // not stack icons.
                        if (theSuo == null)
                        {
                            // Without the common1 atlas, no lock icon is added, but the sprite is
                            // still greyed and the button disabled.
                            UIAtlas atlas = AtlasManager.Instance.common1;
                            if (atlas != null)
                            {
                                UISprite theTempSprite = new UISprite();
                                // The "Lock4" sprite is added as a child and reset to the origin
                                // at scale 1. It is tilted 30 degrees, sized 54 by 59, and renamed
                                // so FindChild can locate it.
                                theTempSprite = NGUITools.AddSprite(gameObject, atlas, "Lock4");
                                theTempSprite.transform.parent = transform;
                                theTempSprite.transform.localPosition = new Vector3(0, 0, 0);
                                theTempSprite.transform.localScale = new Vector3(1, 1, 1);
                                theTempSprite.transform.localRotation = Quaternion.Euler(0f, 0f, 30f);
                                theTempSprite.width = 54;
                                theTempSprite.height = 59;
                                theTempSprite.transform.name = "theSuo";
                            }
                        }
                    }
                }
                break;
            case UiType.uiEffect:
                {
                    // This style pauses the SkeletonAnimation while the function is locked.
                    if(GameLogic.CheckFuncEnable(funID))
                    {
                       gameObject.GetComponent<SkeletonAnimation>().pause = false;
                    }
                    else
                    {
                        gameObject.GetComponent<SkeletonAnimation>().pause = true;
                    }
                }
                break;
            case UiType.uiLittleUI:
                {
                    UISprite theSprite = GetComponent<UISprite>() ;
                    
                    // This style toggles an existing "LockSprite" child instead of creating one. A
                    // missing child is skipped.
                    Transform theTransform = transform.FindChild("LockSprite");
                    if (GameLogic.CheckFuncEnable(funID))
                    {
                        gameObject.transform.localScale = Vector3.one;
                        Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(theSprite, false);
                        if(theTransform!=null)
                        {
                            theTransform.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        // Locked entries are shrunk to 90 percent size, and unlocked ones return
                        // to full size.
                        gameObject.transform.localScale = Vector3.one * 0.9f;
                        Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(theSprite, true);
                        if (theTransform != null)
                        {
                            theTransform.gameObject.SetActive(true);
                        }
                    }
                }
                break;
            case UiType.uiTownLabelUI:
                {
                    // The label is yellow with a brown outline when unlocked, and gray with a gray
                    // outline when locked.
                    UILabel theLabel = GetComponent<UILabel>();
                    if (GameLogic.CheckFuncEnable(funID))
                    {
                        theLabel.color = Colors.LABEL_COLOR_YELLOW;
                        theLabel.effectColor = Colors.LABEL_EFFECTCOLOR_BROWN;
                    }
                    else
                    {
                        theLabel.color = Colors.LABEL_COLOR_GRAY;
                        theLabel.effectColor = Colors.LABEL_EFFECTCOLOR_GRAY;
                    }
                }
                break;
            case UiType.uiMainLabelUI:
                {
                    // The colour gradient is turned on only while the function is unlocked.
                    UILabel theLabel = GetComponent<UILabel>();
                    if (GameLogic.CheckFuncEnable(funID))
                    {
                        theLabel.color = Colors.LABEL_COLOR_WHITE ;
                        theLabel.applyGradient = true ;
                    }
                    else
                    {
                        theLabel.color = Colors.LABEL_COLOR_DARKGRAY ;
                        theLabel.applyGradient = false ;
                    }
                }
                break;
            case UiType.uiSoulBtn:
                {
                    // GetComponentsInChildren without includeInactive collects only the active
                    // sprites on this object and its children.
                    List<UISprite> uiSprite = new List<UISprite>(GetComponentsInChildren<UISprite>());

                    UIButton theButton = GetComponent<UIButton>();
                    if (GameLogic.CheckFuncEnable(funID))
                    {
                        uiSprite.ForEach((e) => { Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(e, false); });

                        theButton.enabled = true;

                        Transform theSuo = transform.FindChild("theSuo");
                        if (theSuo)
                        {
                            Destroy(theSuo.gameObject);
                        }
                    }
                    else
                    {
                        uiSprite.ForEach((e) => { Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(e, true); });

                        theButton.enabled = false;

                        Transform theSuo = transform.FindChild("theSuo");
                        if (theSuo == null)
                        {
                            UIAtlas atlas = AtlasManager.Instance.common1;
                            if (atlas == null)
                            {
                                // This break leaves the switch, so locked buttons without the
                                // atlas stay greyed and disabled but get no lock icon.
                                break;
                            }
     
                            UISprite theTempSprite = new UISprite();
                            theTempSprite = NGUITools.AddSprite(gameObject, atlas, "Lock4");
                            theTempSprite.transform.parent = transform;
                            theTempSprite.transform.localPosition = new Vector3(0, 0, 0);
                            theTempSprite.transform.localScale = new Vector3(1, 1, 1);
                            // Unlike uiMain, this lock icon is not tilted.
                            theTempSprite.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                            theTempSprite.width = 54;
                            theTempSprite.height = 59;
                            theTempSprite.transform.name = "theSuo";
                        }
                    }
                }
                break;
            case UiType.uiNormalBtn:
                {
                    // This style only greys the sprite and toggles the button, without any lock
                    // icon.
                    UISprite theSprite = GetComponent<UISprite>();
                    UIButton theButton = GetComponent<UIButton>();
                    if (GameLogic.CheckFuncEnable(funID))
                    {
                        Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(theSprite, false);
                        theButton.enabled = true;
                    }
                    else
                    {
                        Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(theSprite, true);
                        theButton.enabled = false;
                    }
                }
                break;
            case UiType.uiLockBtnUI:
                {
                    UISprite theSprite = GetComponent<UISprite>();

                    UIButton theButton = GetComponent<UIButton>();
                    if (GameLogic.CheckFuncEnable(funID))
                    {
                        Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(theSprite, false);
                        // This style also works when no UIButton is present on the object.
                        if(theButton)
                        {
                            theButton.enabled = true;
                        }
                    }
                    else
                    {
                        Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(theSprite, true);
                        if (theButton)
                        {
                            theButton.enabled = false;
                        }
                    }
                }
                break;
                
            default:
                break;
        }
    }
}
