/// <summary>
/// The loader for the asset-bundle mode without dependencies. No asset bundles are built for this
/// project, so it reads the same assets from Resources as ResourceAssetLoader does.
/// </summary>
public class AssetbundleWithoutDependencyLoader : ResourceAssetLoader
{
}
