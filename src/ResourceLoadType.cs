/// <summary>
/// Where GameManager loads assets from; chosen in its inspector.
/// </summary>
public enum ResourceLoadType
{
    ResourceLoad,
    AssetbundleLoadWithoutDependency,
    AssetbundleWithDependency,
}
