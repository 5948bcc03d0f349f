// Stand-in for the Unity engine: WWW and WWWForm over HttpClient (finishing in real time), asset bundles,
// Resources (text assets read from src/Resources, every other asset a blank placeholder) and Caching.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<(string name, byte[] data, string fileName, string mime)> fields = new List<(string, byte[], string, string)>();
        /// <summary>
        /// The content type is always urlencoded here, where Unity's form switches to
        /// multipart/form-data once binary data is added.
        /// </summary>
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
        public void AddField(string fieldName, string value) { fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? string.Empty), null, null)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) { fields.Add((fieldName, contents, fileName, mimeType)); }
        public byte[] data
        {
            get
            {
                // Binary fields go out as UTF-8 text in the urlencoded body, and their file name
                // and MIME type are dropped.
                return Encoding.ASCII.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.data)))));
            }
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        readonly Task<HttpResponseMessage> request;
        byte[] body;
        string failure;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        AssetBundle bundle;

        public string url { get; private set; }
        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form?.data, form?.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            // A local file (the streaming assets shipped with the app, not here) answers its bytes, or none: a blank bundle.
            if (!url.StartsWith("http"))
            {
                string file = url.StartsWith("file://") ? url.Substring(7) : url;
                body = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
                request = Task.FromResult<HttpResponseMessage>(null);
                return;
            }
            var message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                message.Content = new ByteArrayContent(postData);
                message.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
                foreach (var h in headers)
                    if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && message.Content != null)
                    { message.Content.Headers.Remove(h.Key); message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
            // The app's own files (streaming assets) are not here: such a URL finishes at once, blank.
            if (url.StartsWith("http", StringComparison.Ordinal)) request = Send(message);
            else { body = new byte[0]; request = Task.FromResult<HttpResponseMessage>(null); }
            Track(this);
        }

        async Task<HttpResponseMessage> Send(HttpRequestMessage message)
        {
            try
            {
                HttpResponseMessage response = await client.SendAsync(message).ConfigureAwait(false);
                body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                var h = new Dictionary<string, string>();
                foreach (var pair in response.Headers.Concat(response.Content.Headers)) h[pair.Key.ToUpperInvariant()] = string.Join(",", pair.Value);
                h["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                headers = h;
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                return response;
            }
            catch (Exception e)
            {
                failure = e.InnerException?.Message ?? e.Message;
                body = new byte[0];
                return null;
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        /// <summary>Blocks until the answer is in (the start uses it to wait on open requests).</summary>
        public void Wait() { try { request.Wait(); } catch (AggregateException) { } }
        /// <summary>
        /// Progress reads 0.5 until the request is done, where Unity reports how much has actually
        /// been sent or received.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.5f; } }
        public float uploadProgress { get { return isDone ? 1f : 0.5f; } }
        public int bytesDownloaded { get { return isDone ? body.Length : 0; } }
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone ? body : new byte[0]; } }
        public string text { get { return isDone ? Encoding.UTF8.GetString(body) : string.Empty; } }
        public Dictionary<string, string> responseHeaders { get { return isDone ? headers : new Dictionary<string, string>(); } }
        /// <summary>
        /// The bundle is a blank one named by the URL, whatever the body holds, where Unity builds
        /// it from the downloaded data.
        /// </summary>
        public AssetBundle assetBundle { get { if (bundle == null && isDone && failure == null) bundle = new AssetBundle(url); return bundle; } }
        /// <summary>
        /// This is always a blank 2×2 texture, where Unity decodes the image from the body.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(2, 2); } }
        public AudioClip audioClip { get { return new AudioClip { name = url }; } }
        public ThreadPriority threadPriority { get; set; }
        public void Dispose() { }

        /// <summary>
        /// The version and checksum are ignored and nothing is cached, so each call makes a fresh
        /// request.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }
        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        /// <summary>
        /// The encoding argument is ignored here.
        /// </summary>
        public static string EscapeURL(string s, Encoding e) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
        public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace("+", " ")); }
        public static string UnEscapeURL(string s, Encoding e) { return UnEscapeURL(s); }

        /// <summary>Waits for every request still open (the start's `wait`).</summary>
        public static void WaitAll() { foreach (WWW w in open.ToList()) { w.Wait(); open.Remove(w); } }
        static readonly List<WWW> open = new List<WWW>();
        internal static void Track(WWW w) { open.RemoveAll(x => x.isDone); open.Add(w); }
    }

    /// <summary>A downloaded bundle: its assets (the main one a prefab) are blank placeholders, except text assets of its own bytes.</summary>
    public class AssetBundle : Object
    {
        /// <summary>An asset the start gives for a bundle's asset name and type (prefab data not here), or null for a blank one.</summary>
        public static Func<string, Type, Object> Given;
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        internal AssetBundle(string name) { this.name = name; }
        public Object mainAsset { get { return Load(name); } }
        /// <summary>
        /// Every name is reported as present here, where Unity checks the bundle's contents.
        /// </summary>
        public bool Contains(string name) { return true; }
        public Object Load(string name) { return Load(name, typeof(GameObject)); }
        public Object Load(string name, Type type)
        {
            if (!loaded.TryGetValue(name + "|" + type.FullName, out Object asset))
                loaded[name + "|" + type.FullName] = asset = Given?.Invoke(name, type) ?? Resources.Placeholder(name, type);
            return asset;
        }
        public T Load<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }
        public Object LoadAsset(string name) { return Load(name); }
        public Object LoadAsset(string name, Type type) { return Load(name, type); }
        public T LoadAsset<T>(string name) where T : Object { return Load<T>(name); }
        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest(Load(name, type)); }
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return LoadAsync(name, type); }
        public Object[] LoadAll() { return loaded.Values.ToArray(); }
        public Object[] LoadAll(Type type) { return loaded.Values.Where(type.IsInstanceOfType).ToArray(); }
        public void Unload(bool unloadAllLoadedObjects) { loaded.Clear(); }
        /// <summary>
        /// The bytes are ignored here, and the bundle is a blank one named "memory".
        /// </summary>
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return new AssetBundleCreateRequest(new AssetBundle("memory")); }
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle("memory"); }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public AssetBundleRequest(Object asset) { this.asset = asset; }
        public Object asset { get; private set; }
    }
    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; }
        public AssetBundle assetBundle { get; private set; }
    }
    public class ResourceRequest : AsyncOperation
    {
        public ResourceRequest(Object asset) { this.asset = asset; }
        public Object asset { get; private set; }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] data) { this.data = data; }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public static class Resources
    {
        /// <summary>The folder of the game's resources (src/Resources); the start sets it.</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly string[] textExtensions = { ".txt", ".json", ".csv", ".bytes", ".xml", ".html", ".htm", ".yaml" };
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        static string TextFile(string path)
        {
            foreach (string ext in textExtensions)
            {
                string file = Path.Combine(root, path + ext);
                if (File.Exists(file)) return file;
            }
            return null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string file = TextFile(path);
            if (file != null && (type == typeof(Object) || type == typeof(TextAsset))) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            if (type == typeof(TextAsset)) return null;
            string key = path + "|" + type.FullName;
            // A missing asset of any type other than TextAsset gives a cached placeholder here,
            // where Unity's Resources.Load gives null.
            if (!assets.TryGetValue(key, out Object asset) || asset == null) assets[key] = asset = Placeholder(Path.GetFileName(path), type);
            return asset;
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest(Load(path)); }
        public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest(Load(path, type)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest(Load(path, typeof(T))); }
        /// <summary>
        /// These always return empty here, where Unity loads every asset under the path.
        /// </summary>
        public static Object[] LoadAll(string path) { return new Object[0]; }
        public static Object[] LoadAll(string path, Type type) { return (Object[])Array.CreateInstance(type, 0); }
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        /// <summary>A blank asset of the type asked for: a prefab's placeholder object, or an empty clip, texture, material...</summary>
        internal static Object Placeholder(string name, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject)) return Placeholders.CreateAsset(name);
            if (typeof(Component).IsAssignableFrom(type)) return Placeholders.CreateAsset(name).GetComponent(type);
            if (type.IsAbstract) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
        public static bool enabled { get; set; } = true;
        public static long maximumAvailableDiskSpace { get; set; }
        public static int expirationDelay { get; set; }
        public static long spaceOccupied { get { return 0; } }
        public static long spaceFree { get { return maximumAvailableDiskSpace; } }
        public static bool CleanCache() { return true; }
        /// <summary>
        /// No version is ever reported as cached here, whatever has been downloaded.
        /// </summary>
        public static bool IsVersionCached(string url, int version) { return false; }
    }
}
