/*
 * One entry in the gem chooser. On Start it reads the consumable stored under iGemId in the bag
 * data and shows its icon, count and name. Clicking it asks to socket that gem into the equipment
 * whose guid GameData.itemGuid holds, then closes the chooser.
 */
using UnityEngine;
using OBRANOR;
using OBRANOR.Config;

public class GemItem : MonoBehaviour
{
    public UISprite m_oIcon;
    public UILabel m_oNum;
    public UILabel m_oName;
    public int iGemId { set; get; }

    void Awake()
    {
    }

    void Start()
    {
        // iGemId must be set before Start runs, since the lookup happens only once here.
        m_itemData = Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData[iGemId];
        m_oIcon.spriteName = m_itemData.strIcon;
        m_oNum.text = "x" + m_itemData.iNum;
        m_oName.text = m_itemData.strName;
    }

    public void btnCallback()
    {
        Singleton<EquipLogic>.Instance.SendGemOn(Singleton<GameData>.Instance.itemGuid, m_itemData.iItemID);
        Singleton<UIManager>.Instance.removeWindow<ChooseGemsWindow>();
    }

    private ConsumeItemBagData m_itemData;
}
