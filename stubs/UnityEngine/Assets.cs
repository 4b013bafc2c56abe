// Stands in for the Unity engine: Resources, AssetBundle and the asset types. The art is not here, so every asset that
// is loaded comes back as a blank placeholder of the asked type, named after the last part of its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(GameObject));

        public static Object Load(string path, Type systemTypeInstance) => Placeholder("Resources/" + path, path, systemTypeInstance);

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        // A sliced texture: the texture first, then one sprite for each part EngineHost.DefineAsset names.
        public static Object[] LoadAll(string path)
        {
            List<Object> all = new List<Object> { Load(path, typeof(Texture2D)) };
            foreach (string part in EngineHost.AssetParts(path)) all.Add(Placeholder("Resources/" + path + "#" + part, part, typeof(Sprite)));
            return all.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        // The same blank asset each time for one key (the engine keeps a loaded asset).
        internal static Object Placeholder(string key, string path, Type type)
        {
            if (type == null || type == typeof(Object)) type = typeof(GameObject);
            key += "|" + type.FullName;
            if (cache.TryGetValue(key, out Object found) && found) return found;
            return cache[key] = MakePlaceholder(path, type);
        }

        static Object MakePlaceholder(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name, null) { placeholder = true, assetPath = path };
                foreach (string child in EngineHost.Children(path)) go.transform.Find(child);
                return type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
            }
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            if (asset is Sprite sprite) sprite.texture = new Texture2D { name = name };
            if (asset is RuntimeAnimatorController rac) rac.MakeClips(path);
            if (asset is TextAsset text) text.bytes = EngineHost.AssetBytes(name);
            return asset;
        }
    }

    public class AssetBundle : Object
    {
        readonly string bundlePath;

        AssetBundle(string path)
        {
            bundlePath = path;
            name = Path.GetFileNameWithoutExtension(path);
        }

        // The bundle's contents cannot be read without the engine: a bundle, found or not, is blank.
        public static AssetBundle LoadFromFile(string path) => new AssetBundle(path);

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) => new AssetBundleCreateRequest { assetBundle = IsBundle(binary) ? new AssetBundle("memory") : null };

        // Bytes with a bundle's header, or none (missing art); other bytes (a scrambled bundle) make no bundle, as in the engine.
        internal static bool IsBundle(byte[] b)
        {
            string header = b == null ? "" : System.Text.Encoding.ASCII.GetString(b, 0, Math.Min(8, b.Length));
            return header.Length == 0 || header.StartsWith("UnityFS") || header.StartsWith("UnityWeb");
        }

        internal static AssetBundle FromUrl(string url) => new AssetBundle(url);

        public Object LoadAsset(string name) => LoadAsset(name, EngineHost.AssetType(name) ?? (name == "AssetBundleManifest" ? typeof(AssetBundleManifest) : typeof(GameObject)));

        public Object LoadAsset(string name, Type type) => Resources.Placeholder("Bundle/" + bundlePath + "/" + name, name, type);

        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));

        // A blank bundle holds a blank prefab named after the bundle (the game names a panel's prefab after its bundle)
        // and one for each part EngineHost.DefineAsset names for the bundle's name (of the type DefineType gives it).
        public Object[] LoadAllAssets() => new[] { name }.Concat(EngineHost.AssetParts(name)).Select(n => LoadAsset(n)).ToArray();

        // Assets of another type than a prefab: one for each part EngineHost.DefineAsset names for the bundle's name.
        public T[] LoadAllAssets<T>() where T : Object => typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object)
            ? LoadAllAssets().OfType<T>().ToArray() : EngineHost.AssetParts(name).Select(n => LoadAsset<T>(n)).ToArray();

        public AssetBundleRequest LoadAllAssetsAsync() => new AssetBundleRequest { allAssets = LoadAllAssets() };

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object[] allAssets { get; internal set; }
    }

    public class AssetBundleManifest : Object
    {
        public string[] GetAllDependencies(string assetBundleName) => new string[0];
    }

    public enum FilterMode { Point, Bilinear }

    public class Texture : Object
    {
        public int width { get; internal set; } = 2;

        public int height { get; internal set; } = 2;

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture { }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture != null ? texture.name : "" };
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Shader shader { get; set; } = new Shader { name = "Standard" };

        public Color color
        {
            get { return colors.TryGetValue("_Color", out Color c) ? c : Color.white; }
            set { colors["_Color"] = value; }
        }

        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;

        public void SetTexture(string name, Texture value) => textures[name] = value;

        public void SetColor(string name, Color value) => colors[name] = value;

        internal override Object CopyAsset()
        {
            Material copy = new Material { shader = shader };
            foreach (KeyValuePair<string, Texture> t in textures) copy.textures[t.Key] = t.Value;
            foreach (KeyValuePair<string, Color> c in colors) copy.colors[c.Key] = c.Value;
            return copy;
        }
    }

    public class Font : Object
    {
        public Material material { get; set; } = new Material();
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; } = new byte[0];

        public string text => System.Text.Encoding.UTF8.GetString(bytes);
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
    }

    public class AnimationEvent
    {
        public float time { get; set; }

        public string functionName { get; set; }
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> list = new List<AnimationEvent>();

        public float length { get; internal set; } = 1f;

        public AnimationEvent[] events => list.ToArray();

        public void AddEvent(AnimationEvent evt) => list.Add(evt);
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; private set; } = new AnimationClip[0];

        // The clips of a missing controller are the parts EngineHost.DefineAsset names for its model.
        internal void MakeClips(string path) => animationClips = EngineHost.AssetParts(path).Select(n => new AnimationClip { name = n }).ToArray();
    }
}
