// Stand-in for NGUI's NGUITools: the helpers src/ calls.
using UnityEngine;

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : go.GetComponentInParent<T>();
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        return trans == null ? null : trans.gameObject.GetComponentInParent<T>();
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
            go.SetActive(state);
    }

    /// <summary>A new child object under parent, in its layer, at the origin.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject("GameObject");
        go.layer = parent.layer;
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>A copy of prefab under parent, in its layer, keeping the prefab's local position and scale.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.name = prefab.name;
        go.layer = parent.layer;
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>A new child carrying a sprite from atlas, drawn above the widgets already under parent.</summary>
    public static UISprite AddSprite(GameObject parent, UIAtlas atlas, string spriteName)
    {
        int depth = -1;
        foreach (UIWidget w in parent.GetComponentsInChildren<UIWidget>(true))
            depth = Mathf.Max(depth, w.depth);
        GameObject go = AddChild(parent);
        go.name = "Sprite";
        UISprite sprite = go.AddComponent<UISprite>();
        sprite.depth = depth + 1;
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }
}
