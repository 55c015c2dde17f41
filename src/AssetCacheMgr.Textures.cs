using UnityEngine;

/// <summary>
/// The asset cache's members that set widget art and free unused assets.
/// </summary>
public partial class AssetCacheMgr
{
    public void LoadTexture(string path, UITexture target)
    {
        target.mainTexture = LoadAsset<Texture2D>(path, false);
    }

    public void LoadTextureMaterial(string path, UITexture target)
    {
        target.material = LoadAsset<Material>(path, false);
    }

    /// <summary>After preloading: assets that nothing holds any more are freed; the cached ones stay.</summary>
    public void ClearABs()
    {
        Resources.UnloadUnusedAssets();
    }
}
