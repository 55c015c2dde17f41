/*
 * Displays one recharge product from an R2CfgPay entry and sends a pay order when its buy button
 * is clicked. InitNode must run before a click, because the buy handler reads the stored entry.
 * The diamond label depends on whether the player has charged diamonds before. Clicking the goods
 * object opens an item tips window at the pointer position.
 */
using UnityEngine;
using Assets.Scripts.R2Core;
using OBRANOR;
using OBRANOR.Config;


public class RechargeProductNode : MonoBehaviour {

    public UISprite productSprite;

    public GameObject BuyProductButton;

    private Transform _Root;

    OBRANOR.Config.R2CfgPay pdata = null ;

    public GameObject GoodsGO;

    void Awake()
    {
        _Root = this.transform;
        UIEventListener.Get(GoodsGO).onClick = GoodsGOClick;
    }
    void Start()
    {
        BuyProductButton.AddComponent<UIEventListener>().onClick = OnClickBuyButton;
    }

    void OnClickBuyButton(GameObject go)
    {
        Singleton<RechargeLogic>.Instance.SendPayOrderRequest(pdata.productID);
        // The analytics call is wrapped, so an error there is only logged and does not affect the
        // order request already sent.
        try
        {
            GoogleAnalyticsObject.Instance.OpenStoreEvent(pdata.productID.ToString());
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message + "\n" + ex.StackTrace);
        }
    }

    public void InitNode(OBRANOR.Config.R2CfgPay _pdata,int index)
    {
        pdata =_pdata;
        if (pdata != null)
        {
            productSprite.spriteName = "Recharge_0" + index.ToString();

            // Players who have already charged see diamondBF plus any diamondAF bonus. Others see
            // diamondBF plus diamond + diamondAF; for example, diamond 100 and diamondAF 20 show "
            // + 120".
            if (Singleton<GameData>.Instance.playerData.iChargedDiamond > 0)
            {

                
                if (pdata.diamondAF > 0)
                {
                    U3DUtils.ChangeLabelTex(_Root, "Info/ItemNumLabel", pdata.diamondBF.ToString() + "[ffcd00]" + " + " + pdata.diamondAF.ToString() + "[-]");
                }
                else
                {
                    U3DUtils.ChangeLabelTex(_Root, "Info/ItemNumLabel", pdata.diamondBF.ToString());
                }
            }
            else
            {
                int totalDiamond = pdata.diamond + pdata.diamondAF;
                U3DUtils.ChangeLabelTex(_Root, "Info/ItemNumLabel", pdata.diamondBF.ToString() + "[ffcd00]" + " + " + totalDiamond.ToString() + "[-]");
            }
			

			if (pdata.discount > 0) {
				U3DUtils.ChangeLabelTex (_Root, "Info/DiscountLabel", LanguageRead.TextById ("recharge1008", pdata.discount));
			} else {
				U3DUtils.SetActive(_Root,"Info/DiscountLabel",false);
			}

			U3DUtils.ChangeLabelTex(_Root,"Info/BuyButton/PriceLabel", pdata.price.ToString());
        }
    }

    public void UpdateNode()
    {
        if (pdata != null)
        {
            // Replaces the label with diamond alone, dropping the bonus markup that InitNode
            // wrote.
            U3DUtils.ChangeLabelTex(_Root, "Info/ItemNumLabel", pdata.diamond.ToString());
        }
    }


    void GoodsGOClick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>((c) =>
        {
            c.ShowUI(ItemType.ItemType_goods, 2, Input.mousePosition);
        });
    }
}
