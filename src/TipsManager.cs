using System.Collections.Generic;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// Floating tips over the screens: each tip is a label (or an item icon) under the UI root that
/// goes away after a few seconds. The tips on screen are kept, newest last, in shown.
/// </summary>
public class TipsManager : Singleton<TipsManager>
{
    const float TipSeconds = 2f;
    public List<TipsData> shown = new List<TipsData>();

    /// <summary>Removes its object and its tip from the list once its time is up.</summary>
    public class TipsView : MonoBehaviour
    {
        public TipsData data;
        public float leftSeconds;

        void Update()
        {
            leftSeconds -= Time.deltaTime;
            if (leftSeconds > 0f)
                return;
            TipsManager.Instance.shown.Remove(data);
            Destroy(gameObject);
        }
    }

    public void ShowTips(string text, R2Color color = default(R2Color))
    {
        TipsData data = new TipsData { type = TipsType.Text, msg = ColorUtil.SetTextColor(text, color) };
        Show(data, TipSeconds, null);
    }

    /// <summary>A currency gain or cost, e.g. "+100" or "-500" beside the currency's icon.</summary>
    public void ShowTips(int currencyItemId, int amount)
    {
        TipsData data = new TipsData { type = TipsType.Currency, id = currencyItemId, msg = (amount > 0 ? "+" : "") + amount };
        Show(data, TipSeconds, ItemIcon(currencyItemId));
    }

    /// <summary>An attribute change, e.g. "Strength +5" or "Strength -3", named from AttrData.AttNameDic.</summary>
    public void ShowTips(AttrEnum attr, int delta)
    {
        string key;
        string name = AttrData.AttNameDic.TryGetValue(attr, out key) ? LanguageRead.TextById(key) : attr.ToString();
        ShowTips(name + (delta > 0 ? " +" : " ") + delta);
    }

    /// <summary>The item's icon, starting at from, shown for seconds on its way to the bag.</summary>
    public void ShowItemMoveToPack(int itemId, Transform from, float seconds)
    {
        TipsData data = new TipsData { type = TipsType.ItemToPack, id = itemId, msg = string.Empty };
        GameObject go = Show(data, seconds, ItemIcon(itemId));
        if (go != null && from != null)
            go.transform.position = from.position;
    }

    static string ItemIcon(int itemId)
    {
        R2CfgItem item = R2ConfigBase<int, R2CfgItem>.dataMap.Get(itemId);
        return item == null ? null : item.icon;
    }

    GameObject Show(TipsData data, float seconds, string icon)
    {
        shown.Add(data);
        Debug.Log("Tips: " + (string.IsNullOrEmpty(icon) ? data.msg : ("<" + icon + "> " + data.msg).TrimEnd()));
        GameObject root = Singleton<UIManager>.Instance.UIScaleRoot;
        if (root == null)
            return null;
        GameObject go = new GameObject("Tips");
        go.transform.SetParent(root.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        if (!string.IsNullOrEmpty(data.msg))
            go.AddComponent<UILabel>().text = data.msg;
        if (!string.IsNullOrEmpty(icon))
        {
            GameObject iconGo = new GameObject("Icon");
            iconGo.transform.SetParent(go.transform);
            iconGo.AddComponent<UISprite>().spriteName = icon;
        }
        TipsView view = go.AddComponent<TipsView>();
        view.data = data;
        view.leftSeconds = seconds;
        return go;
    }
}
