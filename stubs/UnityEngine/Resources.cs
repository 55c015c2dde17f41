using System.IO;

// Stand-in for the Unity engine (UnityEngine.Resources): loads from the Resources/ folder at the
// repository root, or from the folder that Root names.
namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The Resources folder; found by walking up from the working and program folders.</summary>
        public static string Root = FindRoot();

        private static string FindRoot()
        {
            string env = System.Environment.GetEnvironmentVariable("GAME_RESOURCES");
            if (!string.IsNullOrEmpty(env))
                return env;
            foreach (string start in new[] { Directory.GetCurrentDirectory(), System.AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
                        return Path.Combine(dir.FullName, "Resources");
                }
            }
            return "Resources";
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                foreach (string ext in new[] { ".bytes", ".json", ".txt", "" })
                {
                    string file = Path.Combine(Root, path + ext);
                    if (File.Exists(file))
                        return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) } as T;
                }
            }
            return null;
        }
    }
}
