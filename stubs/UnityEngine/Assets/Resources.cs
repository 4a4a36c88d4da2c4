// Stand-in for UnityEngine's Resources: loads from the resources folder (the GAME_RESOURCES setting,
// default <app folder>/Resources) path.json as a TextAsset, else path.prefab as a GameObject template
// (see PrefabReader; not in the scene), else path.clip as a silent AudioClip; else null. Loaded assets
// are cached per path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        internal static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("GAME_RESOURCES");
                return string.IsNullOrEmpty(folder) ? Path.Combine(AppContext.BaseDirectory, "Resources") : folder;
            }
        }

        public static Object Load(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            Object cached;
            if (s_cache.TryGetValue(path, out cached))
            {
                return cached;
            }
            string basePath = Path.Combine(Folder, path.Replace('/', Path.DirectorySeparatorChar));
            Object asset = null;
            if (File.Exists(basePath + ".json"))
            {
                asset = new TextAsset(File.ReadAllText(basePath + ".json")) { name = Path.GetFileName(path) };
            }
            else if (File.Exists(basePath + ".prefab"))
            {
                asset = PrefabReader.Read(basePath + ".prefab", path);
            }
            else if (File.Exists(basePath + ".clip"))
            {
                asset = AudioClip.Placeholder(Path.GetFileName(path));
            }
            if (asset != null)
            {
                s_cache[path] = asset;
            }
            return asset;
        }

        // For a component type, the component of that type on the loaded template's root.
        public static T Load<T>(string path) where T : Object
        {
            Object asset = Load(path);
            if (asset is T typed)
            {
                return typed;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)))
            {
                return (T)(object)go.GetComponent(typeof(T));
            }
            return null;
        }
    }
}
