// Stand-in for the Unity engine (UnityEngine): assets and Resources. A TextAsset is read from
// Resources/<path>.xml or .txt beside the program; every other asset is a blank placeholder named
// after the last part of its path, and a prefab is a template GameObject outside the scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public class Texture : Object
    {
        public int width = 32;
        public int height = 32;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
            {
                for (int column = 0; column < blockWidth; column++)
                {
                    int px = x + column, py = y + row;
                    if (px < width && py < height) { block[row * blockWidth + column] = pixels[py * width + px]; }
                }
            }
            return block;
        }

        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }

        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D(32, 32);

        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(texture.width / 100f, texture.height / 100f, 0)); } }

        public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }

        public Rect textureRect { get { return rect; } }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds; a placeholder clip lasts one second.</summary>
        public float length = 1f;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class ResourceRequest
    {
        public Object asset;
    }

    public static class Resources
    {
        /// <summary>
        /// The engine knows an asset's type from its file. For the untyped loads the stand-in takes it
        /// from the folder or name: sounds, these textures, and prefabs otherwise.
        /// </summary>
        static readonly string[] texturePaths = { "battleship/cursor/", "_SciFi_GUISkin_/", "black_bg", "empty_black_bg", "EarthBG",
            "powerArmors/", "UI/RoomSchedule", "UI/SectorMap/", "fighters/Mounts/" };
        static readonly Dictionary<(string, Type), object> loaded = new Dictionary<(string, Type), object>();

        internal static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            Type type = ReadText(path) != null ? typeof(TextAsset)
                : path.StartsWith("Sound/") ? typeof(AudioClip)
                : texturePaths.Any(path.StartsWith) ? typeof(Texture2D)
                : typeof(GameObject);
            return Load(path, type);
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (loaded.TryGetValue((path, systemTypeInstance), out object asset)) { return (Object)asset; }
            Object created;
            if (systemTypeInstance == typeof(TextAsset))
            {
                string text = ReadText(path);
                created = text == null ? null : new TextAsset { name = LastPart(path), text = text };
            }
            else
            {
                created = systemTypeInstance == typeof(GameObject) ? Prefab(path) : Placeholder(systemTypeInstance, LastPart(path));
            }
            loaded[(path, systemTypeInstance)] = created;
            return created;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (loaded.TryGetValue((path, typeof(T[])), out object assets)) { return (T[])assets; }
            var sheet = new T[PlayerLoop.InspectorArrayLength];
            for (int i = 0; i < sheet.Length; i++) { sheet[i] = (T)Placeholder(typeof(T), LastPart(path) + "_" + i); }
            loaded[(path, typeof(T[]))] = sheet;
            return sheet;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest { asset = Load(path, typeof(T)) };
        }

        /// <summary>
        /// A prefab is asset data: the scripts and components each one holds come from
        /// Resources/prefabs.txt ("path|type,type", game types by full name, "type off" for one that
        /// starts disabled, and "|name" where the asset's name differs from its path's, which the
        /// engine's loading ignores the case of), and so do its sprite ("sprite|path|sprite path")
        /// and its children ("child|path|name|type,type|x,y", then "|inactive" for a child that
        /// starts hidden).
        /// </summary>
        static GameObject Prefab(string path)
        {
            var prefab = new GameObject(LastPart(path), true);
            prefabs = prefabs ?? ReadTable("prefabs.txt");
            foreach (string[] parts in prefabs)
            {
                if (parts[0] == path)
                {
                    if (parts.Length > 2) { prefab.name = parts[2]; }
                    AddComponents(prefab, parts[1]);
                }
                else if (parts[0] == "sprite" && parts[1] == path) { prefab.GetComponent<SpriteRenderer>().sprite = Load<Sprite>(parts[2]); }
                else if (parts[0] == "child" && parts[1] == path)
                {
                    GameObject child = prefab.transform.Find(parts[2]).gameObject;
                    AddComponents(child, parts[3]);
                    float[] at = parts[4].Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                    child.transform.localPosition = new Vector3(at[0], at[1], 0);
                    child.SetActive(parts.Length < 6 || parts[5] != "inactive");
                }
            }
            return prefab;
        }

        static void AddComponents(GameObject o, string types)
        {
            foreach (string[] words in types.Split(',').Where(t => t != "").Select(t => t.Trim().Split(' ')))
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(words[0]) ?? a.GetType("UnityEngine." + words[0]))
                    .First(t => t != null);
                Component c = o.AddComponent(type);
                if (words.Length > 1 && words[1] == "off") { ((Behaviour)c).enabled = false; }
            }
        }

        static List<string[]> prefabs;

        static List<string[]> ReadTable(string file)
        {
            string table = Path.Combine(root, file);
            return !File.Exists(table) ? new List<string[]>()
                : File.ReadAllLines(table).Where(l => l.Contains('|') && !l.StartsWith("#")).Select(l => l.Split('|')).ToList();
        }

        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(Texture)) { type = typeof(Texture2D); }
            Object asset = type == typeof(Texture2D) ? new Texture2D(32, 32) : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            if (asset is Sprite sprite) { sprite.texture.name = name; }
            if (asset is Material material) { material.mainTexture = new Texture2D(32, 32) { name = name }; }
            return asset;
        }

        static string ReadText(string path)
        {
            foreach (string extension in new[] { ".xml", ".txt" })
            {
                string file = Path.Combine(root, path + extension);
                if (File.Exists(file)) { return File.ReadAllText(file); }
            }
            return null;
        }

        static string LastPart(string path) { return path.Substring(path.LastIndexOf('/') + 1); }
    }
}
