using UnityEngine;

public static class PathUtil
{
    /// <summary>The folder of the named resources under the streaming assets.</summary>
    public static string GetStreamResPath(string folder)
    {
        return System.IO.Path.Combine(Application.streamingAssetsPath, folder);
    }
}
