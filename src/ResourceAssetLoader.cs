using UnityEngine;

/// <summary>
/// The loader GameManager adds in Resources mode: an asset path such as "UI/LoginWindow.prefab"
/// is read from Resources without its ending.
/// </summary>
public class ResourceAssetLoader : MonoBehaviour
{
    public T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(AssetCacheMgr.ResourcePath(path));
    }
}
