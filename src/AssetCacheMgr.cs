using UnityEngine;

/// <summary>
/// The game's asset cache: loads assets by their path under the resource root (the ".prefab",
/// ".png" ending of a bundle path is dropped for Resources) and keeps them for later calls.
/// </summary>
public class AssetCacheMgr : Singleton<AssetCacheMgr>
{
    private readonly System.Collections.Generic.Dictionary<string, Object> cache = new System.Collections.Generic.Dictionary<string, Object>();

    public T LoadAsset<T>(string path, bool unloadBundle) where T : Object
    {
        Object asset;
        if (!cache.TryGetValue(path, out asset) || asset == null)
        {
            asset = Resources.Load<T>(ResourcePath(path));
            if (asset != null)
                cache[path] = asset;
        }
        return asset as T;
    }

    public static string ResourcePath(string path)
    {
        int dot = path.LastIndexOf('.');
        return dot > path.LastIndexOf('/') ? path.Substring(0, dot) : path;
    }
}
