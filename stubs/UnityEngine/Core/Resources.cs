// Stand-in for the Unity engine: Resources.Load of the game's text assets (src/Resources), of the
// prefabs and other assets the host registers, and of blank placeholder art.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] artTypes = { "Sprite", "Texture", "Texture2D", "AudioClip", "Material", "Font" };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            Object asset;
            if (Host.assets.TryGetValue(path, out asset))
                return type.IsInstanceOfType(asset) ? asset : null;
            GameObject prefab;
            if (Host.prefabs.TryGetValue(path, out prefab) && !prefab.destroyed)
            {
                if (type.IsInstanceOfType(prefab))
                    return prefab;
                if (typeof(Component).IsAssignableFrom(type))
                    return prefab.GetComponent(type);
                return null;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string dir = Path.GetDirectoryName(Path.Combine(Host.resourcesPath, path));
                if (Directory.Exists(dir))
                    foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                        return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            // Any path asked for as one of these art types gives a new blank asset here, while
            // Unity gives null when no asset exists at that path.
            if (Array.IndexOf(artTypes, type.Name) >= 0)
            {
                Object art = (Object)Activator.CreateInstance(type, true);
                art.name = Path.GetFileName(path);
                return art;
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly string content;

        public TextAsset(string text)
        {
            content = text;
        }

        public string text
        {
            get { return content; }
        }
    }
}
