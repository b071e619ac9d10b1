// Stand-in for Unity's Resources: <Engine.ResourcesRoot>/<path>.txt is a TextAsset; other paths are the prefabs the host registered with Engine.RegisterPrefab.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, TextAsset> s_texts = new Dictionary<string, TextAsset>();

        internal static void ClearCache() { s_texts.Clear(); }

        static TextAsset Text(string path)
        {
            if (s_texts.TryGetValue(path, out TextAsset asset)) return asset;
            // Only .txt files are found here, while Unity also loads .bytes, .json, .csv and other
            // text files as TextAsset.
            string file = Path.Combine(Engine.ResourcesRoot, path + ".txt");
            if (!File.Exists(file)) return null;
            asset = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            s_texts[path] = asset;
            return asset;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found = systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) ? Text(path) : null;
            if (found == null) found = Engine.Prefab(path);
            if (found == null || systemTypeInstance.IsInstanceOfType(found)) return found;
            return found is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance) ? go.GetComponent(systemTypeInstance) : null;
        }

        // Registered prefabs in the folder and its sub-folders, and text files for TextAsset.
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string folder = path.TrimEnd('/');
            List<string> paths = new List<string>();
            foreach (string p in Engine.PrefabPaths())
                if (folder.Length == 0 || p.StartsWith(folder + "/", StringComparison.Ordinal)) paths.Add(p);
            string dir = Path.Combine(Engine.ResourcesRoot, folder);
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, "*.txt", SearchOption.AllDirectories))
                    paths.Add(Path.GetRelativePath(Engine.ResourcesRoot, f).Replace('\\', '/').Replace(".txt", ""));
            paths.Sort(StringComparer.Ordinal);
            List<Object> result = new List<Object>();
            foreach (string p in paths)
            {
                Object o = Load(p, systemTypeInstance);
                if (o != null && !result.Contains(o)) result.Add(o);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Finishes at once and frees nothing; Unity's version runs over later frames and unloads
        /// unreferenced assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }

        // Every object of the type, prefabs and inactive ones included.
        public static Object[] FindObjectsOfTypeAll(Type type) { return new List<Object>(Engine.FindAll(type, true)).ToArray(); }
    }
}
