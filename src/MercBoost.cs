/*
 * Shows the mercenary boost for one career in two labels: the attribute text and a count pair. It
 * draws once on Awake. While the object is enabled it redraws whenever OnMercCountChange fires,
 * because the handler is registered in OnEnable and removed in OnDisable.
 */
using UnityEngine;

public class MercBoost : MonoBehaviour
{
    public ENUM_CAREER Career;
    public UILabel Count;
    public UILabel Attr;

	// Use this for initialization
    private void Awake()
    {
        Show(Career);
    }	

    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.OnMercCountChange, OnMercCountChange);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.OnMercCountChange, OnMercCountChange);
    }

    void OnMercCountChange(params object[] par)
    {
        Show(Career);
    }

    /// <summary>
    /// Only Warrior, Master and Huntsman map to a Boost, so any other career leaves both labels as
    /// they were.
    /// </summary>
    public void Show(ENUM_CAREER career)
    {
        switch (career)
        {
            case ENUM_CAREER.Warrior:
                SetValue(Singleton<GameData>.Instance.mercenaryData.WarriorBoost);
                break;
            case ENUM_CAREER.Master:
                SetValue(Singleton<GameData>.Instance.mercenaryData.MasterBoost);
                break;
            case ENUM_CAREER.Huntsman:
                SetValue(Singleton<GameData>.Instance.mercenaryData.HuntsmanBoost);
                break;
        }
    }

    void SetValue(Boost boost)
    {
        Attr.text = GetAttrs(boost);
        // Shows merCnt over totalCount, so 3 and 5 give "3/5".
        Count.text = boost.merCnt + "/" + boost.totalCount;
    }

    string GetAttrs(Boost boost)
    {
        string result = AttrData.GetAttName(boost.attrId) + "+" + AttrData.GetAttrStr(boost.attrId, boost.attrNum);
        return result;
    }

}
