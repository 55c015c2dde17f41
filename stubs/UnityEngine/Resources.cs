// Stand-in for the Unity engine (UnityEngine.Resources): loads from the Resources/ folder at the
// repository root, or from the folder that Root names.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Load(path) gives: a TextAsset from Root/path(.bytes|.json|.txt); a GameObject (or a component
    /// on its root) from the prefab layout Root/path.prefab.txt (see PrefabLayout); for any other
    /// asset type (textures, materials, fonts, audio, atlases...) a blank placeholder of that type.
    /// Loaded assets are kept: the same path gives the same object.
    /// </summary>
    public static class Resources
    {
        /// <summary>The Resources folder; found by walking up from the working and program folders.</summary>
        public static string Root = FindRoot();

        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        private static string FindRoot()
        {
            string env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
            if (!string.IsNullOrEmpty(env))
                return env;
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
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
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            string key = type.FullName + "|" + path;
            Object asset;
            if (loaded.TryGetValue(key, out asset) && asset != null)
                return asset;
            asset = LoadNew(path, type);
            if (asset != null)
                loaded[key] = asset;
            return asset;
        }

        private static Object LoadNew(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in new[] { ".bytes", ".json", ".txt", "" })
                    if (File.Exists(file + ext))
                        return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file + ext) };
            }
            bool wantsObject = type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type);
            if (wantsObject && File.Exists(file + PrefabLayout.Extension))
            {
                if (!typeof(Component).IsAssignableFrom(type))
                    return PrefabLayout.Load(file + PrefabLayout.Extension);
                return ((GameObject)Load(path, typeof(GameObject))).GetComponent(type);
            }
            if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                GameObject placeholder = new GameObject(Path.GetFileName(path), true);
                return placeholder.AddComponentRaw(type);
            }
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Object) && type != typeof(GameObject) && type != typeof(TextAsset)
                && type.GetConstructor(Type.EmptyTypes) != null)
            {
                Object art = (Object)Activator.CreateInstance(type);
                art.name = Path.GetFileName(path);
                return art;
            }
            return null;
        }

        /// <summary>Forgets the loaded assets that have been destroyed; the others stay cached.</summary>
        public static void UnloadUnusedAssets()
        {
            foreach (string key in new List<string>(loaded.Keys))
                if (loaded[key] == null)
                    loaded.Remove(key);
        }

        internal static void UnloadAll()
        {
            loaded.Clear();
        }
    }
}
