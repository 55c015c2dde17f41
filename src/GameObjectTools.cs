using UnityEngine;

public static class GameObjectTools
{
    /// <summary>A copy of prefab under parent, at the parent's origin with unit scale.</summary>
    public static GameObject InstantiateToPoint(GameObject prefab, Transform parent)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static void ClearChild(Transform parent)
    {
        Assets.Scripts.R2Core.U3DUtils.RemoveAllChild(parent);
    }
}
