using UnityEngine;

public static class GameObjectTools
{
    /// <summary>A copy of prefab under parent, at the parent's origin with unit scale.</summary>
    public static GameObject InstantiateToPoint(this GameObject prefab, Transform parent)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }

    /// <summary>Takes every child off parent at once and destroys it.</summary>
    public static void ClearChild(this Transform parent)
    {
        if (parent == null)
            return;
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            GameObject child = parent.GetChild(i).gameObject;
            child.transform.SetParent(null);
            Object.Destroy(child);
        }
    }
}
