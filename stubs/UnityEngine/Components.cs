// Stand-in for the Unity engine: camera, renderers, meshes, animation, particles, audio, GUI and the Android
// bridge. Nothing is drawn or heard; they keep the state the game sets and reads back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's camera, rendering, animation, particle, audio, GUI, device and Android
    /// types by keeping what the game sets. Timed answers are worked out from Time.time. Animation
    /// and Animator queue themselves through Animator.Schedule, and SendFinished later sends
    /// OnFinish and any ClipEvent methods to each queued object that is still active and enabled.
    /// </summary>
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    /// <summary>An orthographic camera over the screen: screen pixels map to world units through its size.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// With no camera tagged MainCamera, this stub falls back to any camera; Unity returns null
        /// in that case.
        /// </summary>
        public static Camera main
        {
            get
            {
                var cams = allCameras;
                return cams.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
            }
        }
        /// <summary>
        /// Unity gives the camera that is rendering at that moment, and null outside rendering;
        /// this stub always gives main.
        /// </summary>
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>(); } }
        public float orthographicSize { get; set; } = 6.4f;
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
        public float pixelWidth { get { return pixelRect.width; } }
        public float pixelHeight { get { return pixelRect.height; } }
        /// <summary>
        /// The setter ignores its value, so aspect always follows pixelRect; in Unity, setting
        /// aspect overrides it.
        /// </summary>
        public float aspect { get { return pixelWidth / pixelHeight; } set { } }
        public RenderTexture targetTexture { get; set; }
        float UnitsPerPixel { get { return orthographicSize * 2f / pixelHeight; } }
        /// <summary>
        /// Always maps orthographically and ignores rotation, fieldOfView and the orthographic
        /// flag, unlike Unity. For example, with size 6.4 and a screen 640 pixels high, one pixel
        /// is 0.02 units, so the centre pixel maps to the camera's x and y.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Rect r = pixelRect; Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - r.x - r.width / 2f) * UnitsPerPixel, c.y + (p.y - r.y - r.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Rect r = pixelRect; Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + r.x + r.width / 2f, (w.y - c.y) / UnitsPerPixel + r.y + r.height / 2f, w.z - c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * pixelWidth + pixelRect.x, v.y * pixelHeight + pixelRect.y, v.z)); }
        public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3((s.x - pixelRect.x) / pixelWidth, (s.y - pixelRect.y) / pixelHeight, s.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3((p.x - pixelRect.x) / pixelWidth, (p.y - pixelRect.y) / pixelHeight, p.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * pixelWidth + pixelRect.x, v.y * pixelHeight + pixelRect.y, v.z); }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), transform.forward); }
        public void Render() { }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// Decodes nothing and leaves width and height as they were; Unity decodes the image and
        /// resizes the texture.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
        public void Apply() { }
        public void SetPixel(int x, int y, Color c) { }
        /// <summary>
        /// Always gives Color.clear, and SetPixel stores nothing; in Unity, pixels read back what
        /// was set.
        /// </summary>
        public Color GetPixel(int x, int y) { return Color.clear; }
        public byte[] EncodeToPNG() { return new byte[0]; }
    }
    public class RenderTexture : Texture { }
    public class Sprite : Object
    {
        public Rect rect { get; set; }
        public Texture2D texture { get; set; }
        public Bounds bounds { get; set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }
    public class Shader : Object
    {
        /// <summary>
        /// Never gives null; Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// Copies only the shader and the colour; Unity's copy constructor copies every property.
        /// </summary>
        public Material(Material source) { shader = source?.shader; color = source != null ? source.color : Color.white; }
        public Material() { }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public int renderQueue { get; set; }
        public void SetColor(string name, Color c) { properties[name] = c; }
        public Color GetColor(string name) { return properties.TryGetValue(name, out object v) ? (Color)v : Color.white; }
        public void SetFloat(string name, float f) { properties[name] = f; }
        public float GetFloat(string name) { return properties.TryGetValue(name, out object v) ? (float)v : 0f; }
        public void SetTexture(string name, Texture t) { properties[name] = t; }
        public Texture GetTexture(string name) { return properties.TryGetValue(name, out object v) ? (Texture)v : null; }
        public void SetVector(string name, Vector4 v) { properties[name] = v; }
        /// <summary>
        /// Always true; in Unity the answer depends on the shader.
        /// </summary>
        public bool HasProperty(string name) { return true; }
    }
    public class Font : Object
    {
        public Material material { get; set; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }
        public int vertexCount { get { return vertices.Length; } }
        public int subMeshCount { get; set; } = 1;
        /// <summary>
        /// Leaves normals, uv2, tangents and colors32 as they were; Unity's Clear empties all
        /// vertex data.
        /// </summary>
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            Vector3 min = vertices[0], max = vertices[0];
            foreach (Vector3 v in vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            bounds = new Bounds((min + max) / 2f, max - min);
        }
        public void RecalculateNormals() { }
        public void MarkDynamic() { }
        public void SetTriangles(int[] t, int submesh) { triangles = t; }
        public int[] GetTriangles(int submesh) { return triangles; }
        public void Optimize() { }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Gives the shared material itself, so a change reaches every user of it; Unity's getter
        /// makes a per-renderer copy. materials works the same way.
        /// </summary>
        public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material()); } set { sharedMaterial = value; } }
        public Material sharedMaterial { get; set; }
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
        public Material[] sharedMaterials { get; set; } = new Material[0];
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        /// <summary>
        /// Checks only enabled and active; in Unity, isVisible means that some camera sees the
        /// renderer.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// A zero-size box at the position, not the extent of any geometry as in Unity.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public bool castShadows { get; set; }
        public bool receiveShadows { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class MeshFilter : Component
    {
        /// <summary>
        /// Gives sharedMesh itself; Unity duplicates the shared mesh the first time mesh is read.
        /// </summary>
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
        public Mesh sharedMesh { get; set; }
    }

    // ---- animation ----
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend, Additive }
    public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public AnimationCurve() : this(new Keyframe[0]) { }
        public int length { get { return keys.Length; } }
        public Keyframe this[int index] { get { return keys[index]; } }
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }
        /// <summary>
        /// Ignores preWrapMode and postWrapMode and always clamps outside the keys; Unity loops or
        /// ping-pongs when those modes are set.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    float dt = b.time - a.time, t = dt > 0f ? (time - a.time) / dt : 1f;
                    float t2 = t * t, t3 = t2 * t;
                    return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
                }
            return keys[keys.Length - 1].value;
        }
        /// <summary>
        /// A key at a time that already has one is added as a duplicate; Unity adds nothing and
        /// returns -1.
        /// </summary>
        public int AddKey(float time, float value) { var l = keys.ToList(); l.Add(new Keyframe(time, value)); keys = l.OrderBy(k => k.time).ToArray(); return Array.FindIndex(keys, k => k.time == time); }
        public static AnimationCurve Linear(float ts, float vs, float te, float ve) { float s = (ve - vs) / (te - ts); return new AnimationCurve(new Keyframe(ts, vs, 0, s), new Keyframe(te, ve, s, 0)); }
        public static AnimationCurve EaseInOut(float ts, float vs, float te, float ve) { return new AnimationCurve(new Keyframe(ts, vs), new Keyframe(te, ve)); }
    }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public int intParameter { get; set; }
        public string stringParameter { get; set; }
        public float floatParameter { get; set; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
        public void AddEvent(AnimationEvent e) { }
    }

    /// <summary>A clip's state: its time runs on while it plays, and it stops at its length unless it loops.</summary>
    public class AnimationState
    {
        internal Animation owner;
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime { get { return length > 0f ? time / length : 1f; } set { time = value * length; } }
        public float normalizedSpeed { get { return length > 0f ? speed / length : speed; } set { speed = value * length; } }
    }

    /// <summary>Legacy animation: its clips come from the prefab (not here), so each plays for its length, zero by default,
    /// and ends, on the next frame, with the finish event the game's clips send (as Animator's).</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public AnimationState this[string name] { get { return State(name); } }
        AnimationState State(string name)
        {
            AnimationState s = states.FirstOrDefault(x => x.name == name);
            if (s == null) { s = new AnimationState { owner = this, name = name, clip = new AnimationClip { name = name } }; states.Add(s); }
            return s;
        }
        public bool isPlaying { get { Advance(); return states.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { Advance(); return states.Any(s => s.name == name && s.enabled); }
        public bool Play() { return Play(clip != null ? clip.name : states.Select(s => s.name).FirstOrDefault() ?? string.Empty); }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
        public bool Play(PlayMode mode) { return Play(); }
        /// <summary>
        /// Stops every state whatever the mode or layer, and creates a state for an unknown name
        /// instead of returning false as Unity does.
        /// </summary>
        public bool Play(string name, PlayMode mode)
        {
            foreach (AnimationState other in states) other.enabled = false;
            AnimationState s = State(name);
            s.enabled = true; s.time = s.speed < 0f ? s.length : 0f; started = Time.time; played = name;
            Animator.Schedule(this);
            return true;
        }
        float started;
        internal string played;
        /// <summary>
        /// CrossFade, PlayQueued and Blend all start the clip at once, with no fading or queuing.
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void CrossFade(string name, float fadeLength) { Play(name); }
        public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name); }
        public AnimationState PlayQueued(string name) { Play(name); return State(name); }
        public AnimationState PlayQueued(string name, QueueMode queue) { Play(name); return State(name); }
        public void Blend(string name) { Play(name); }
        public void Stop() { foreach (AnimationState s in states) s.enabled = false; }
        public void Stop(string name) { State(name).enabled = false; }
        public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
        public void Rewind(string name) { State(name).time = 0f; }
        public void Sample() { }
        public void AddClip(AnimationClip c, string newName) { State(newName).clip = c; }
        public void RemoveClip(string name) { states.RemoveAll(s => s.name == name); }
        public int GetClipCount() { return states.Count; }
        public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
        void Advance()
        {
            float now = Time.time;
            foreach (AnimationState s in states.Where(x => x.enabled))
            {
                // Every enabled state measures its time from the one shared start of the last
                // Play.
                s.time = (now - started) * s.speed;
                WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                if (w != WrapMode.Loop && w != WrapMode.PingPong && w != WrapMode.ClampForever && (s.time >= s.length || s.time < 0f)) s.enabled = false;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal int hash;
        internal float time, duration;
        public int nameHash { get { return hash; } }
        public int shortNameHash { get { return hash; } }
        public int fullPathHash { get { return hash; } }
        public float normalizedTime { get { return duration > 0f ? time / duration : 1f; } }
        public float length { get { return duration; } }
        public bool loop { get { return false; } }
        public int tagHash { get { return 0; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == hash; }
        public bool IsTag(string tag) { return false; }
    }
    public struct AnimatorClipInfo { public AnimationClip clip; public float weight; }
    public class RuntimeAnimatorController : Object { }
    public enum AnimatorCullingMode { AlwaysAnimate, BasedOnRenderers, CullCompletely }

    /// <summary>The state machine lives in the controller asset (not here): Play and triggers set the state, which
    /// counts as finished at once (normalizedTime 1); parameters keep what the game sets. Its clips are blank
    /// placeholders of no length that end at the animators' update (after the frame's coroutines and starts; the
    /// next frame's, for one played later) with the finish event the game's clips send (the message OnFinish to the
    /// animated object), unless the object is hidden by then.</summary>
    public class Animator : Behaviour
    {
        static readonly List<Behaviour> finishing = new List<Behaviour>();
        /// <summary>The method a clip of the game's prefab data calls at its end, which the start gives: for an
        /// animator (or a legacy animation) and the trigger that started the clip ("" for the default state played when it is enabled;
        /// a legacy animation's clip name, "" for its default), the method's name (names, space-separated, called in turn), or null.</summary>
        public static Func<Behaviour, string, string> ClipEvent;
        string started;
        internal void Schedule(string trigger = null) { started = trigger; Schedule(this); }
        internal static void Schedule(Behaviour b) { if (!finishing.Contains(b)) finishing.Add(b); }
        internal static void SendFinished()
        {
            var due = finishing.ToList();
            finishing.Clear();
            foreach (Behaviour b in due)
            {
                if (!b || !b.isActiveAndEnabled) continue;
                b.gameObject.SendMessage("OnFinish", SendMessageOptions.DontRequireReceiver);
                // A legacy animation's clip ends likewise, with the events of the clip played (its name).
                string trigger = b is Animator a ? a.started : b is Animation clips ? clips.played ?? "" : null;
                string clipEvent = trigger != null && ClipEvent != null ? ClipEvent(b, trigger) : null;
                if (clipEvent != null) foreach (string method in clipEvent.Split(' ')) b.gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver);
            }
        }
        internal static void Clear() { finishing.Clear(); }
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        readonly HashSet<int> triggers = new HashSet<int>();
        int state;
        float stateStart;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public int layerCount { get { return 1; } }
        public bool isInitialized { get { return true; } }
        public static int StringToHash(string name)
        {
            unchecked { int h = 23; foreach (char c in name ?? string.Empty) h = h * 31 + c; return h; }
        }
        public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }
        public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, 0f); }
        /// <summary>
        /// Ignores layer and normalizedTime; Unity starts the state at the given normalized time.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime) { state = stateNameHash; stateStart = Time.time; Schedule(); }
        public void CrossFade(string stateName, float duration) { Play(stateName); }
        public void CrossFade(int stateNameHash, float duration) { Play(stateNameHash); }
        /// <summary>
        /// The trigger stays set until ResetTrigger or Rebind; in Unity a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(StringToHash(name)); Schedule(name); }
        public void SetTrigger(int id) { triggers.Add(id); Schedule(); }
        public void ResetTrigger(string name) { triggers.Remove(StringToHash(name)); }
        public void ResetTrigger(int id) { triggers.Remove(id); }
        public void SetBool(string name, bool v) { parameters[StringToHash(name)] = v; }
        public void SetBool(int id, bool v) { parameters[id] = v; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return parameters.TryGetValue(id, out object v) && (bool)v; }
        public void SetInteger(string name, int v) { parameters[StringToHash(name)] = v; }
        public void SetInteger(int id, int v) { parameters[id] = v; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { return parameters.TryGetValue(id, out object v) ? (int)v : 0; }
        public void SetFloat(string name, float v) { parameters[StringToHash(name)] = v; }
        public void SetFloat(int id, float v) { parameters[id] = v; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { return parameters.TryGetValue(id, out object v) ? (float)v : 0f; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { hash = state, time = Time.time - stateStart, duration = 0f }; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) { return new AnimatorClipInfo[0]; }
        public bool IsInTransition(int layer) { return false; }
        public void Rebind() { state = 0; parameters.Clear(); triggers.Clear(); }
        public void Update(float deltaTime) { }
    }

    // ---- particles ----
    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying { get { return playing; } }
        public bool isStopped { get { return !playing; } }
        public bool isPaused { get; private set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float duration { get; set; } = 5f;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public float startRotation { get; set; }
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public float time { get; set; }
        /// <summary>
        /// Always 0, and Emit, Simulate and Clear do nothing.
        /// </summary>
        public int particleCount { get { return 0; } }
        public int maxParticles { get; set; } = 1000;
        public float gravityModifier { get; set; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { playing = true; isPaused = false; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { playing = false; }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { isPaused = true; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Emit(int count) { }
        /// <summary>
        /// Follows only Play and Stop; in Unity, IsAlive stays true while particles remain after
        /// stopping.
        /// </summary>
        public bool IsAlive() { return playing; }
        public bool IsAlive(bool withChildren) { return playing; }
    }
    public struct Particle
    {
        public Vector3 position { get; set; }
        public Vector3 velocity { get; set; }
        public float energy { get; set; }
        public float startEnergy { get; set; }
        public float size { get; set; }
        public float rotation { get; set; }
        public Color color { get; set; }
    }
    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
        public bool enabled { get; set; } = true;
        public float minSize { get; set; }
        public float maxSize { get; set; }
        public float minEnergy { get; set; }
        public float maxEnergy { get; set; }
        public float minEmission { get; set; }
        public float maxEmission { get; set; }
        public Particle[] particles { get; set; } = new Particle[0];
        public int particleCount { get { return particles.Length; } }
        public void Emit() { }
        public void Emit(int count) { }
        public void ClearParticles() { particles = new Particle[0]; }
    }

    // ---- audio ----
    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
        public bool isReadyToPlay { get { return true; } }
    }
    /// <summary>Plays nothing: a clip counts as playing for its length of game time.</summary>
    public class AudioSource : Behaviour
    {
        float startedAt = -1f;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float time { get { return startedAt < 0f ? 0f : Time.time - startedAt; } set { startedAt = Time.time - value; } }
        /// <summary>
        /// Pitch is ignored and Pause does nothing, so a clip counts as playing for exactly its
        /// length of game time.
        /// </summary>
        public bool isPlaying { get { return startedAt >= 0f && (loop || clip != null && time < clip.length); } }
        public void Play() { startedAt = Time.time; }
        /// <summary>
        /// The delay is ignored; Unity waits that many samples before playing.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { startedAt = Time.time + delay; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { startedAt = -1f; }
        public void Pause() { }
        public void UnPause() { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
    }
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    // ---- immediate-mode GUI (debug screens): nothing is drawn, no button is ever pressed ----
    public class GUIStyle
    {
        public static GUIStyle none { get { return new GUIStyle(); } }
        public int fontSize { get; set; }
    }
    public class GUISkin : ScriptableObject
    {
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle label { get; set; } = new GUIStyle();
    }
    public static class GUI
    {
        public static GUISkin skin { get; set; }
        public static Color color { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
        public static void Box(Rect position, string text) { }
    }
    public class GUILayoutOption { }
    public static class GUILayout
    {
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static Vector2 BeginScrollView(Vector2 position, GUIStyle style) { return position; }
        public static Vector2 BeginScrollView(Vector2 position, params GUILayoutOption[] options) { return position; }
        public static void EndScrollView() { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed values; Unity reports the real device.
        /// </summary>
        public static string deviceUniqueIdentifier { get; set; } = "standin-device";
        public static string deviceModel { get { return "StandIn"; } }
        public static string deviceName { get { return "StandIn"; } }
        public static string operatingSystem { get { return "Android OS 4.4"; } }
        public static int systemMemorySize { get { return 2048; } }
        public static int graphicsMemorySize { get { return 512; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
        public static void PlayFullScreenMovie(string path) { }
    }

    // ---- the Android bridge: there is no Java here, so calls do nothing and answer defaults ----
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return Default<T>(); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return Default<T>(); }
        public T Get<T>(string fieldName) { return Default<T>(); }
        public T GetStatic<T>(string fieldName) { return Default<T>(); }
        public void Set<T>(string fieldName, T value) { }
        public void SetStatic<T>(string fieldName, T value) { }
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public void Dispose() { }
        /// <summary>
        /// Object results come back as a new object and strings as empty rather than null, so
        /// chained calls go on working.
        /// </summary>
        static T Default<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
            if (typeof(T) == typeof(string)) return (T)(object)string.Empty;
            return default(T);
        }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
