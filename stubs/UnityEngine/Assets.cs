// Part of the plain engine stand-in (not Unity): blank assets, Resources, AssetBundle, WWW, and the built-in components kept as state.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public int width, height;
        public FilterMode filterMode;
        internal Texture() { }
    }

    public class Texture2D : Texture
    {
        Color[] pixels = new Color[0];

        internal Texture2D() { }

        /// <summary>
        /// textureFormat and mipChain are ignored here, unlike Unity: pixels are held as full Color
        /// values and there are no mip levels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// Nothing is drawn here, so there is nothing to read: the pixels stay as they are.
        public void ReadPixels(Rect source, int destX, int destY) { }
        /// <summary>
        /// Empty, unlike Unity, which uploads the pixels to the GPU; SetPixel already writes into
        /// the array that GetPixel and EncodeToPNG read.
        /// </summary>
        public void Apply() { }

        public Color GetPixel(int x, int y)
        {
            // Outside the texture this stub gives transparent black, while Unity clamps or repeats
            // the coordinates by the wrap mode.
            return x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : new Color(0, 0, 0, 0);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }
    }

    public sealed class RenderTexture : Texture
    {
        public static RenderTexture active;

        /// <summary>
        /// depth is ignored and no pixels are stored, unlike Unity.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class ImageConversion
    {
        /// A real PNG (RGBA, rows from the top) of the texture's pixels.
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
                for (int y = tex.height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < tex.width; x++)
                    {
                        Color32 c = tex.GetPixel(x, y);
                        z.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
                    }
                }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new List<byte>();
            header.AddRange(BigEndian(tex.width));
            header.AddRange(BigEndian(tex.height));
            header.AddRange(new byte[] { 8, 6, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// There is no JPEG encoder in the stand-in: the bytes are the PNG of the same pixels.
        public static byte[] EncodeToJPG(this Texture2D tex) { return EncodeToPNG(tex); }

        static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian(data.Length), 0, 4);
            s.Write(body, 0, body.Length);
            s.Write(BigEndian((int)~crc), 0, 4);
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        internal Sprite() { }

        /// <summary>
        /// pivot is ignored in this stub, while Unity keeps it on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
        }
    }

    public sealed class AudioClip : Object
    {
        /// Blank clips last 0 s.
        public float length;
        internal AudioClip() { }
    }

    public sealed class Shader : Object
    {
        internal Shader() { }
        /// <summary>
        /// Never null here: any name gives a new shader, while Unity returns null for a shader it
        /// can't find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Shader shader;

        internal Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

        public void SetTexture(string name, Texture value) { textures[name] = value; }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public int[] triangles;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        internal TextAsset() { }
        public override string ToString() { return text; }
    }

    /// What Resources gives: blank prefabs and placeholders named after the path (one per path and type),
    /// and TextAssets read from a Resources folder beside StreamingAssets; nothing for a null path.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// An untyped load is taken as a prefab.
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance == typeof(Texture) ? typeof(Texture2D) : systemTypeInstance;
            string key = type.FullName + ":" + path;
            Object asset;
            if (cache.TryGetValue(key, out asset)) return asset;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            // Unity returns null for a path with no asset; here only a TextAsset with no file
            // gives null, and every other type gets a blank one.
            if (type == typeof(GameObject))
            {
                var prefab = new GameObject(name, true);
                cache[key] = prefab;
                if (EngineHost.PrefabMade != null) EngineHost.PrefabMade(path, prefab);
                return prefab;
            }
            if (type == typeof(TextAsset))
            {
                string dir = Path.Combine(Path.GetDirectoryName(Application.streamingAssetsPath), "Resources", Path.GetDirectoryName(path));
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
                if (file == null) return null;
                asset = new TextAsset { text = File.ReadAllText(file) };
            }
            else asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            asset.isAsset = true;
            cache[key] = asset;
            return asset;
        }

        /// A sheet's sprites: a placeholder for each name the host gives for the path.
        public static Object[] LoadAll(string path)
        {
            IEnumerable<string> names = EngineHost.SheetSprites == null ? null : EngineHost.SheetSprites(path);
            return names == null ? new Object[0] : names.Select(n => (Object)Load<Sprite>(path + "/" + n)).ToArray();
        }

        /// <summary>
        /// Only what Resources has made is returned, not the scene objects and other assets Unity
        /// includes.
        /// </summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object { return cache.Values.OfType<T>().ToArray(); }

        /// <summary>
        /// Frees nothing and is done at once, unlike Unity.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
    }

    /// No bundles are built here: like Resources, every bundle path opens a blank bundle whose assets are blank ones.
    public sealed class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path)
        {
            return new AssetBundle { name = Path.GetFileName(path) };
        }

        public T LoadAsset<T>(string name) where T : Object { return Resources.Load<T>(this.name + "/" + name); }

        /// An asset of unknown type is a text one when its file is shipped (Resources/<bundle>/<asset>, as the typed loads).
        public Object LoadAsset(string name) { return Resources.Load<TextAsset>(this.name + "/" + Path.GetFileNameWithoutExtension(name)); }

        /// <summary>
        /// Empty: what was loaded through the bundle stays in the Resources cache, while Unity
        /// unloads the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    /// file:// URLs and plain paths are read at once from disk; http(s) ones on a worker thread.
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        volatile bool done;
        string m_Error;
        byte[] m_Bytes;

        public WWW(string url)
        {
            if (url.StartsWith("http://") || url.StartsWith("https://")) { Task.Run(() => Fetch(url)); return; }
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            try { m_Bytes = File.ReadAllBytes(path); }
            catch (Exception) { m_Error = "Couldn't open file " + path; }
            done = true;
        }

        async Task Fetch(string url)
        {
            try
            {
                HttpResponseMessage reply = await client.GetAsync(url);
                m_Bytes = await reply.Content.ReadAsByteArrayAsync();
                if (!reply.IsSuccessStatusCode) m_Error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
            catch (Exception e) { m_Error = e.Message; }
            done = true;
        }

        public bool isDone { get { return done; } }
        public string error { get { return done ? m_Error : null; } }
        public byte[] bytes { get { return done && m_Bytes != null ? m_Bytes : new byte[0]; } }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public override bool keepWaiting { get { return !done; } }
        public void Dispose() { }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, mute, playOnAwake = true;
        float offset;
        double startedAt;
        bool playing, paused;

        /// Play position in seconds: it runs with Time.time while playing.
        public float time
        {
            get
            {
                float t = playing && !paused ? offset + (float)(EngineHost.time - startedAt) : offset;
                return loop && clip != null && clip.length > 0 ? t % clip.length : t;
            }
            set { offset = value; startedAt = EngineHost.time; }
        }

        /// Playing until stopped or paused, or (not looping) until the clip's length has passed.
        public bool isPlaying { get { return playing && !paused && clip != null && (loop || time < clip.length); } }

        public void Play() { playing = true; paused = false; startedAt = EngineHost.time; }
        public void Stop() { playing = false; paused = false; offset = 0; }
        public void Pause() { if (paused) return; offset = time; paused = true; }
        public void UnPause() { if (!paused) return; paused = false; startedAt = EngineHost.time; }
    }

    public sealed class AudioListener : Behaviour { }

    public sealed class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing, unlike Unity, which switches the animator to that state.
        /// </summary>
        public void Play(int stateNameHash) { }
    }

    public sealed class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public int cullingMask = -1;
        public float depth;

        /// The first camera tagged MainCamera; one is made when there is none.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (Component c in go.components)
                            if (c is Camera cam && cam.enabled) return cam;
                var made = new GameObject("Main Camera") { tag = "MainCamera" };
                return made.AddComponent<Camera>();
            }
        }

        public void Render() { }
        /// <summary>
        /// Gives the position back unchanged, while Unity projects it through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public void SetPositions(Vector3[] positions) { this.positions = (Vector3[])positions.Clone(); }
    }

    public static class Graphics
    {
        /// <summary>
        /// Draws nothing, unlike Unity.
        /// </summary>
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
    }
}
