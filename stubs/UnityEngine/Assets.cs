// Stand-in for the Unity engine: assets and services. Resources reads text assets from
// Alnotro/Resources; a prefab that is not written comes back as a blank placeholder
// GameObject named after the asset, textures, sprites, materials and clips as blank objects.
// WWW reads plain paths and file:// URLs from disk and http:// URLs over the network, in the
// background. PlayerPrefs persist in a file in persistentDataPath. Renderer, Camera, Animator
// and audio are plain stand-ins: nothing is drawn or played, so a screen capture (ReadPixels,
// then EncodeToPNG) is a blank PNG of the screen's size. AndroidJavaClass/Object stand in
// for the device, a phone with WeChat installed: they log each call (a byte array as its count)
// and return defaults, except that isExistWX answers true and TakePhoto saves a 1x1 PNG of its
// own as Image_headPortrait.png in persistentDataPath and, in the next frame, sends messgae with
// that name to the Android_IOS_Interface object.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        byte[] data;
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>Keeps the encoded bytes; nothing is decoded, since nothing is drawn.</summary>
        public bool LoadImage(byte[] bytes) { data = bytes; return bytes != null && bytes.Length > 0; }
        /// <summary>
        /// Copies nothing, unlike Unity, which reads screen pixels into the texture here;
        /// EncodeToPNG later gives blank pixels.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        /// <summary>The bytes LoadImage kept; else a PNG of this size with blank pixels, since nothing is drawn.</summary>
        public byte[] EncodeToPNG()
        {
            // Hands back the bytes LoadImage kept as they are, JPEG included, unlike Unity, which
            // encodes the decoded pixels as a new PNG.
            if (data != null) return data;
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            var ihdr = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(ihdr, width);
            BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), height);
            ihdr[8] = 8; ihdr[9] = 2;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", idat.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void Chunk(Stream png, string type, byte[] body)
        {
            var b = new byte[12 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(b, body.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
            body.CopyTo(b, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + body.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            BinaryPrimitives.WriteUInt32BigEndian(b.AsSpan(8 + body.Length), ~crc);
            png.Write(b, 0, b.Length);
        }
        /// <summary>
        /// Packs nothing and leaves this texture as it is, unlike Unity, which builds an atlas
        /// here; every rect covers the whole texture, so all textures get the same UVs.
        /// </summary>
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maxSize = 2048)
        {
            var r = new Rect[textures.Length];
            for (int i = 0; i < r.Length; i++) r[i] = new Rect(0, 0, 1, 1);
            return r;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Gives a new shader for any name, unlike Unity, which gives null for a shader it cannot
        /// find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
        public Material(Material source) { CopyPropertiesFromMaterial(source); name = source.name; }
        public void CopyPropertiesFromMaterial(Material source) { shader = source.shader; mainTexture = source.mainTexture; }
        internal override Object CloneAsset() { return new Material(this); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing is played, so isPlaying stays true until Stop, unlike Unity, where it turns
        /// false when a clip that does not loop ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public float fieldOfView = 60f;
        /// <summary>
        /// Any camera found, with no check for the MainCamera tag that Unity makes.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; name = ""; }
    }

    public class Renderer : Component
    {
        Material m_material;
        Material[] m_materials = new Material[0];
        public bool enabled = true;
        public Material sharedMaterial { get { return m_material; } set { m_material = value; } }
        public Material[] sharedMaterials { get { return m_materials; } set { m_materials = value; } }
        // As in Unity, material and materials hand out this renderer's own copies.
        public Material material
        {
            get { if (m_material != null && !owned) { m_material = new Material(m_material); owned = true; } return m_material; }
            set { m_material = value; owned = false; }
        }
        bool owned;
        public Material[] materials
        {
            get
            {
                // Copies every material again on each read, unlike Unity, which makes the
                // renderer's copies once and then hands those same copies back.
                for (int i = 0; i < m_materials.Length; i++) if (m_materials[i] != null) m_materials[i] = new Material(m_materials[i]);
                return m_materials;
            }
            set { m_materials = value; }
        }
    }

    public class Mesh : Object
    {
        public Vector2[] uv = new Vector2[0];
        public int subMeshCount = 1;
        /// <summary>
        /// Leaves the mesh as it was, unlike Unity, which fills it from the combined meshes.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) { }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
    }

    public class Animator : Behaviour
    {
        public string lastTrigger;
        public void SetTrigger(string name) { lastTrigger = name; }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    public class AssetBundle : Object
    {
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            // Ignores the bytes and gives a finished, empty bundle at once, unlike Unity, which
            // reads the bundle from them.
            return new AssetBundleCreateRequest { assetBundle = new AssetBundle { name = "bundle" }, isDone = true, progress = 1f };
        }
        // A bundle from the resource server (WWW.assetBundle): a blank one, named after its file.
        // A data bundle's file is its text, handed back as the TextAsset; an atlas bundle's file
        // lists its sprites, one name a line, each a blank sprite.
        internal byte[] data;
        Object m_mainAsset;
        public Object mainAsset { get { return m_mainAsset ?? (m_mainAsset = Resources.Placeholder(name)); } }
        /// <summary>
        /// A placeholder for any name, unlike Unity, which gives null for a name not in the bundle.
        /// </summary>
        public Object LoadAsset(string name) { return Resources.Placeholder(name); }
        public Object[] LoadAllAssets(Type type)
        {
            if (data == null || type != typeof(Sprite)) return new Object[0];
            var sprites = new List<Object>();
            foreach (string line in Encoding.UTF8.GetString(data).Split('\n'))
                if (line.Trim().Length > 0) sprites.Add(Resources.Load<Sprite>(line.Trim()));
            return sprites.ToArray();
        }
        public T LoadAsset<T>(string name) where T : Object
        {
            if (data != null && typeof(T) == typeof(TextAsset)) return (T)(Object)new TextAsset { name = name, bytes = data };
            return (T)Resources.LoadAs(name, typeof(T));
        }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return LoadAs(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return LoadAs(path, typeof(T)) as T; }
        public static Object Load(string path, Type type) { return LoadAs(path, type); }

        internal static Object LoadAs(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object o) && o != null) return o;
            o = Find(path, type);
            if (o != null) cache[key] = o;
            return o;
        }

        static Object Find(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
                if (Directory.Exists(dir))
                    foreach (string f in Directory.GetFiles(dir, name + ".*"))
                        if (Path.GetFileNameWithoutExtension(f) == name)
                            return new TextAsset { name = name, bytes = File.ReadAllBytes(f) };
                if (type == typeof(TextAsset)) return null;
            }
            // An asset that is not on disk gives a blank object here, unlike Unity, which gives
            // null for a missing path.
            if (type == typeof(Object) || type == typeof(GameObject)) return Placeholder(name);
            if (type == typeof(Sprite)) return new Sprite { name = name, texture = new Texture2D(1, 1) { name = name } };
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1) { name = name };
            if (type == typeof(Material)) return new Material((Shader)null) { name = name };
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            return null;
        }

        /// <summary>A blank prefab asset named after the asset; its children appear as they are asked for.</summary>
        internal static GameObject Placeholder(string name)
        {
            var go = new GameObject(name, true, false);
            go.placeholder = true;
            go.isAsset = true;
            Engine.PlaceholderParts?.Invoke(go);
            return go;
        }


        public static void UnloadUnusedAssets() { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(FilePath))
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int i = line.IndexOf('\t');
                    if (i > 0) values[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                }
            return values;
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

        /// <summary>
        /// Writes the file on every change, unlike Unity, which keeps changes in memory until Save
        /// or quit.
        /// </summary>
        public static void SetString(string key, string value) { Values()[key] = value ?? ""; Save(); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values().TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static int GetInt(string key, int defaultValue = 0) { return int.TryParse(GetString(key, null), out int v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static void DeleteKey(string key) { Values().Remove(key); Save(); }
        /// <summary>Forgets what was read, so a new data folder is read afresh (host use).</summary>
        public static void Reload() { values = null; }
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var p in Values()) sb.Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString());
        }
    }

    /// <summary>A download that finishes in the background; yield it, or poll isDone.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly Task task;
        byte[] m_bytes;
        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Jumps from 0 to 1 when done, with none of the fractions between that Unity reports.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }

        public WWW(string url)
        {
            this.url = url;
            System.Threading.Interlocked.Increment(ref pending);
            task = Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("http://") || url.StartsWith("https://"))
                    {
                        HttpResponseMessage r = await http.GetAsync(url);
                        if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                        else m_bytes = await r.Content.ReadAsByteArrayAsync();
                    }
                    else
                    {
                        string path = url.StartsWith("file://") ? url.Substring(7) : url;
                        m_bytes = File.ReadAllBytes(path);
                    }
                }
                catch (Exception e) { error = e.Message; }
            });
            // Pending until the task is complete, so the waiting code sees it done in the next frame.
            task.ContinueWith(t => System.Threading.Interlocked.Decrement(ref pending), TaskContinuationOptions.ExecuteSynchronously);
        }

        static int pending;
        /// <summary>Downloads still running (the host lets them finish before a frame, as real time would).</summary>
        public static int Pending { get { return pending; } }

        void Wait() { if (!task.IsCompleted) task.Wait(); }
        public byte[] bytes { get { Wait(); return m_bytes ?? new byte[0]; } }
        public string text { get { Wait(); return m_bytes == null ? "" : Encoding.UTF8.GetString(m_bytes); } }
        public Texture2D texture
        {
            get { var t = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(url) }; t.LoadImage(bytes); return t; }
        }
        public AssetBundle assetBundle { get { return new AssetBundle { name = Path.GetFileNameWithoutExtension(url), data = bytes }; } }
        /// <summary>
        /// Ignores the downloaded bytes and threeD, so the clip is blank, unlike Unity, which
        /// builds it from the data.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD) { return new AudioClip { name = Path.GetFileNameWithoutExtension(url) }; }
        public void Dispose() { }
    }

    public delegate void AndroidJavaRunnable();

    /// <summary>Device stand-in: logs each call and returns defaults; the album/camera and WeChat answer as a phone's.</summary>
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; Debug.Log("AndroidJava new " + className); }
        public void Call(string method, params object[] args) { Log("Call", method, args); if (method == "TakePhoto") TakePhoto(); }
        public T Call<T>(string method, params object[] args) { Log("Call", method, args); return method == "isExistWX" ? (T)(object)true : Default<T>(); }
        public T CallStatic<T>(string method, params object[] args) { Log("CallStatic", method, args); return Default<T>(); }
        public void CallStatic(string method, params object[] args) { Log("CallStatic", method, args); }
        public T GetStatic<T>(string field) { Log("GetStatic", field, new object[0]); return Default<T>(); }
        public T Get<T>(string field) { Log("Get", field, new object[0]); return Default<T>(); }
        public void Set<T>(string field, T value) { Log("Set", field, new object[] { value }); }
        public void Dispose() { }

        void Log(string kind, string member, object[] args)
        {
            var parts = new List<string>();
            foreach (object a in args) parts.Add(a is AndroidJavaRunnable ? "runnable" : a is byte[] b ? b.Length + " bytes" : Convert.ToString(a));
            Debug.Log("AndroidJava " + className + "." + kind + " " + member + "(" + string.Join(", ", parts) + ")");
        }
        // The picked picture is saved where the game reads it, then the phone names it to the game.
        static void TakePhoto()
        {
            const string name = "Image_headPortrait.png";
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, name), Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR42mM40WMDAAOwAZGVtu26AAAAAElFTkSuQmCC"));
            Engine.Post(() => GameObject.Find("Android_IOS_Interface").SendMessage("messgae", name));
        }
        static T Default<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
    }
}

namespace UnityEngine.Networking
{
    // Only named by a using line (GameFunc); no member of it is called. This keeps the namespace.
    static class NamespaceMarker { }
}
