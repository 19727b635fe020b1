// Stand-in for UnityEngine.Resources: assets read from the Resources folder beside the program (text files as TextAsset, images as Sprite); FindObjectsOfTypeAll lists the scene's objects, inactive ones too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path, Type systemTypeInstance)
        {
            string directory = Path.GetDirectoryName(Path.Combine(Folder, path));
            if (!Directory.Exists(directory))
                return null;
            string file = Directory.GetFiles(directory, Path.GetFileName(path) + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault(f => Fits(f, systemTypeInstance));
            return file == null ? null : Read(file);
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string directory = Path.Combine(Folder, path);
            if (!Directory.Exists(directory))
                return new T[0];
            return Directory.GetFiles(directory).OrderBy(f => f, StringComparer.Ordinal).Where(f => Fits(f, typeof(T))).Select(f => (T)Read(f)).ToArray();
        }

        /// <summary>
        /// Only the scene's objects are searched here; Unity also returns loaded assets and
        /// prefabs.
        /// </summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Object.Among<T>(EngineLoop.AllObjects().ToList());
        }

        internal static void Clear()
        {
            loaded.Clear();
        }

        /// <summary>
        /// Only Sprite (from .png) and TextAsset (from other files) are ever found here, so other
        /// types give null, unlike Unity.
        /// </summary>
        private static bool Fits(string file, Type type)
        {
            bool image = Path.GetExtension(file) == ".png";
            return type == typeof(Sprite) ? image : type == typeof(TextAsset) && !image;
        }

        private static Object Read(string file)
        {
            if (!loaded.TryGetValue(file, out var asset))
            {
                asset = Path.GetExtension(file) == ".png" ? new Sprite() : new TextAsset(File.ReadAllText(file));
                asset.name = Path.GetFileNameWithoutExtension(file);
                loaded[file] = asset;
            }
            return asset;
        }
    }
}
