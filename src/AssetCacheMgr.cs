using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The game's asset cache: loads assets by their path under the resource root (the ".prefab",
/// ".png" ending of a bundle path is dropped for Resources) through the loader component that
/// GameManager adds, and keeps them for later calls. Loading finishes at once, so callbacks run
/// before the call returns.
/// </summary>
public partial class AssetCacheMgr : Singleton<AssetCacheMgr>
{
    private readonly System.Collections.Generic.Dictionary<string, Object> cache = new System.Collections.Generic.Dictionary<string, Object>();

    public T LoadAsset<T>(string path, bool unloadBundle) where T : Object
    {
        Object asset;
        if (!cache.TryGetValue(path, out asset) || asset == null || !(asset is T))
        {
            asset = Load<T>(path);
            if (asset != null)
                cache[path] = asset;
        }
        return asset as T;
    }

    private ResourceAssetLoader loader;

    /// <summary>Before GameManager has added its loader (tables read early) Resources is read directly.</summary>
    private T Load<T>(string path) where T : Object
    {
        if (loader == null)
            loader = Object.FindObjectOfType<ResourceAssetLoader>();
        return loader != null ? loader.Load<T>(path) : Resources.Load<T>(ResourcePath(path));
    }

    public static string ResourcePath(string path)
    {
        int dot = path.LastIndexOf('.');
        return dot > path.LastIndexOf('/') ? path.Substring(0, dot) : path;
    }

    /// <summary>Loads a prefab into the cache, then calls onLoaded (also when it is missing).</summary>
    public void CacheAsset(string path, Action onLoaded)
    {
        if (LoadAsset<GameObject>(path, false) == null)
            Debug.LogError("AssetCacheMgr: no asset " + path);
        if (onLoaded != null)
            onLoaded();
    }

    public void CacheAssets(string[] paths, Action onLoaded)
    {
        for (int i = 0; i < paths.Length; i++)
            CacheAsset(paths[i], null);
        if (onLoaded != null)
            onLoaded();
    }

    /// <summary>A new copy of the asset, null when it is missing.</summary>
    public T GetInstance<T>(string path) where T : Object
    {
        T asset = LoadAsset<T>(path, false);
        return asset != null ? Object.Instantiate(asset) : null;
    }

    /// <summary>onLoaded gets the asset; it is not called when the asset is missing.</summary>
    public void LoadResource<T>(string path, Action<T> onLoaded) where T : Object
    {
        T asset = LoadAsset<T>(path, false);
        if (asset == null)
            Debug.LogError("AssetCacheMgr: no asset " + path);
        else if (onLoaded != null)
            onLoaded(asset);
    }

    public void LoadInstance<T>(string path, Action<T> onLoaded) where T : Object
    {
        T obj = GetInstance<T>(path);
        if (obj == null)
            Debug.LogError("AssetCacheMgr: no asset " + path);
        else if (onLoaded != null)
            onLoaded(obj);
    }

    /// <summary>Forgets every cached asset (on logout); later calls load again.</summary>
    public void ClearLoad()
    {
        cache.Clear();
    }
}
