// Stand-in for 2D Toolkit (tk2d): sprites, sliced sprites, text meshes, sprite collections, fonts, the camera and
// the old tk2dButton. Nothing is drawn: they keep the state the game sets (text, sprite, colour, size) and read back.
using System.Collections.Generic;
using UnityEngine;

/// <summary>One sprite of a collection: its name and size.</summary>
public class tk2dSpriteDefinition
{
    public string name;
    public Vector3[] positions = new Vector3[0];
    public Vector2[] uvs = new Vector2[0];
    public Material material;
    public Vector3 boundsData0, boundsData1;
    public bool Valid { get { return !string.IsNullOrEmpty(name); } }
    public Bounds GetBounds() { return new Bounds(boundsData0, boundsData1); }
    /// <summary>
    /// This gives the trimmed bounds again, whereas tk2d keeps separate untrimmed bounds for a
    /// trimmed sprite.
    /// </summary>
    public Bounds GetUntrimmedBounds() { return GetBounds(); }
}

/// <summary>A sprite collection. Its art is not here, so it is blank: each sprite name asked for gets the next id.</summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
    public string spriteCollectionName;
    public List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition>();
    public Material[] materials = new Material[0];
    public tk2dSpriteCollectionData inst { get { return this; } }
    public int Count { get { return spriteDefinitions.Count; } }
    public bool IsValidSpriteId(int id) { return id >= 0 && id < spriteDefinitions.Count; }
    public int GetSpriteIdByName(string name) { return GetSpriteIdByName(name, 0); }
    /// <summary>
    /// A name not yet in the collection is added and given a new id here, whereas tk2d returns
    /// defaultValue for a name it does not have.
    /// </summary>
    public int GetSpriteIdByName(string name, int defaultValue)
    {
        if (string.IsNullOrEmpty(name)) return defaultValue;
        int id = spriteDefinitions.FindIndex(d => d.name == name);
        if (id >= 0) return id;
        spriteDefinitions.Add(new tk2dSpriteDefinition { name = name });
        return spriteDefinitions.Count - 1;
    }
    public tk2dSpriteDefinition GetSpriteDefinition(string name) { return spriteDefinitions[GetSpriteIdByName(name)]; }
    /// <summary>A collection made at run time from a texture: one sprite per region (pixels), anchored at its anchor (pixels from the region's lower left).</summary>
    public static tk2dSpriteCollectionData CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, string[] names, Rect[] regions, Vector2[] anchors)
    {
        var data = new GameObject("SpriteCollection").AddComponent<tk2dSpriteCollectionData>();
        var material = new Material { mainTexture = texture };
        data.materials = new[] { material };
        for (int i = 0; i < names.Length; i++)
        {
            Rect r = regions[i];
            Vector3 min = new Vector3(-anchors[i].x, -anchors[i].y, 0f) / size.pixelsPerMeter, max = min + new Vector3(r.width, r.height, 0f) / size.pixelsPerMeter;
            data.spriteDefinitions.Add(new tk2dSpriteDefinition { name = names[i], material = material, positions = new[] { min, new Vector3(max.x, min.y, 0f), new Vector3(min.x, max.y, 0f), max }, boundsData0 = (min + max) / 2f, boundsData1 = max - min });
        }
        return data;
    }
    internal tk2dSpriteDefinition Definition(int id)
    {
        while (spriteDefinitions.Count <= id) spriteDefinitions.Add(new tk2dSpriteDefinition { name = "sprite" + spriteDefinitions.Count });
        return spriteDefinitions[id < 0 ? 0 : id];
    }
}

/// <summary>How a sprite collection made at run time maps pixels to units.</summary>
public class tk2dSpriteCollectionSize
{
    public float pixelsPerMeter = 100f;
    public static tk2dSpriteCollectionSize PixelsPerMeter(float pixelsPerMeter) { return new tk2dSpriteCollectionSize { pixelsPerMeter = pixelsPerMeter }; }
}

public class tk2dFontChar { public float advance; public Vector3 p0, p1; }

public class tk2dFontData : MonoBehaviour
{
    public float lineHeight = 1f;
    public tk2dFontChar[] chars = new tk2dFontChar[0];
    public Material material;
    public tk2dFontData inst { get { return this; } }
}

public class tk2dBaseSprite : MonoBehaviour
{
    public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

    [SerializeField] tk2dSpriteCollectionData collection;
    [SerializeField] protected int _spriteId;
    [SerializeField] Color _color = Color.white;
    [SerializeField] Vector3 _scale = Vector3.one;
    public BoxCollider2D boxCollider2D;

    public tk2dSpriteCollectionData Collection
    {
        // A sprite with no collection is given a new empty one here, so this never returns null,
        // whereas tk2d hands back the unset collection.
        get { if (collection == null) collection = new GameObject("collection").AddComponent<tk2dSpriteCollectionData>(); return collection; }
        set { collection = value; }
    }
    public int spriteId { get { return _spriteId; } set { _spriteId = value; Collection.Definition(value); Build(); } }
    public Color color { get { return _color; } set { _color = value; } }
    public Vector3 scale { get { return _scale; } set { _scale = value; Build(); } }
    public bool FlipX { get { return _scale.x < 0f; } set { _scale.x = (value ? -1f : 1f) * Mathf.Abs(_scale.x); } }
    public bool FlipY { get { return _scale.y < 0f; } set { _scale.y = (value ? -1f : 1f) * Mathf.Abs(_scale.y); } }
    public int SortingOrder { get; set; }
    public tk2dSpriteDefinition CurrentSprite { get { return Collection.Definition(_spriteId); } }

    public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }
    public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
    public bool SetSprite(string spriteName) { spriteId = GetSpriteIdByName(spriteName); return true; }
    public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId) { collection = newCollection; spriteId = newSpriteId; }
    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName) { collection = newCollection; return SetSprite(spriteName); }
    public void SwitchCollectionAndSprite(tk2dSpriteCollectionData newCollection, int newSpriteId) { SetSprite(newCollection, newSpriteId); }
    public Bounds GetBounds() { return new Bounds(Vector3.zero, Vector3.Scale(Size, _scale)); }
    public Bounds GetUntrimmedBounds() { return GetBounds(); }
    /// <summary>
    /// A plain sprite counts as a one-unit square here, so its bounds are just its scale, not the
    /// size of its sprite as in tk2d.
    /// </summary>
    protected virtual Vector3 Size { get { return Vector3.one; } }
    public virtual void Build() { }
    public void ForceBuild() { Build(); }
}

public class tk2dSprite : tk2dBaseSprite
{
    public static tk2dSprite AddComponent(GameObject go, tk2dSpriteCollectionData collection, int spriteId)
    {
        tk2dSprite s = go.AddComponent<tk2dSprite>();
        s.SetSprite(collection, spriteId);
        return s;
    }
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    [SerializeField] Vector2 _dimensions = new Vector2(50f, 50f);
    [SerializeField] Anchor _anchor = Anchor.LowerLeft;
    public float borderLeft, borderRight, borderTop, borderBottom;
    public bool BorderOnly { get; set; }
    public bool CreateBoxCollider { get; set; }
    readonly Mesh mesh = new Mesh();

    public Vector2 dimensions { get { return _dimensions; } set { _dimensions = value; Build(); } }
    public Anchor anchor { get { return _anchor; } set { _anchor = value; Build(); } }
    public void SetBorder(float left, float bottom, float right, float top) { borderLeft = left; borderBottom = bottom; borderRight = right; borderTop = top; Build(); }
    /// <summary>The quad the sprite would draw, in local units (pixels times the scale), anchored.</summary>
    public Mesh MainMesh { get { Build(); return mesh; } }
    protected override Vector3 Size { get { return new Vector3(_dimensions.x, _dimensions.y, 0f); } }
    public override void Build()
    {
        Vector3 size = Vector3.Scale(Size, scale);
        int a = (int)_anchor;
        Vector3 min = new Vector3(-size.x * (a % 3) / 2f, -size.y * (a / 3) / 2f, 0f);
        // Only one quad of four corners is made; the borders are stored but do not cut it into the
        // nine slices that tk2d's sliced sprite draws.
        mesh.vertices = new[] { min, min + new Vector3(size.x, 0, 0), min + new Vector3(0, size.y, 0), min + size };
        mesh.RecalculateBounds();
    }
}


public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string _text = string.Empty;
    [SerializeField] Color _color = Color.white;
    [SerializeField] Color _color2 = Color.white;
    [SerializeField] Vector3 _scale = Vector3.one;
    [SerializeField] int _maxChars = 16;
    public tk2dFontData font;
    public bool inlineStyling { get; set; }
    public bool formatting { get; set; }
    public bool useGradient { get; set; }
    public int textureGradient { get; set; }
    public float wordWrapWidth { get; set; }
    public float lineSpacing { get; set; }
    public float spacing { get; set; }
    public bool kerning { get; set; }
    public TextAnchor anchor { get; set; } = TextAnchor.LowerLeft;

    public string text { get { return _text; } set { _text = value ?? string.Empty; } }
    public Color color { get { return _color; } set { _color = value; } }
    public Color color2 { get { return _color2; } set { _color2 = value; } }
    public Vector3 scale { get { return _scale; } set { _scale = value; } }
    public int maxChars { get { return _maxChars; } set { _maxChars = value; } }
    /// <summary>What is drawn: the text cut to maxChars, with inline colour codes (^cRRGGBBAA) left out when styled.</summary>
    public string FormattedText
    {
        get
        {
            string t = _text.Length > _maxChars ? _text.Substring(0, _maxChars) : _text;
            if (!inlineStyling) return t;
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < t.Length; i++)
            {
                if (t[i] == '^' && i + 1 < t.Length)
                {
                    char c = t[i + 1];
                    if (c == '^') { sb.Append('^'); i++; continue; }
                    int skip = c == 'c' || c == 'C' ? 9 : c == 'g' || c == 'G' ? 17 : 0;
                    if (skip > 0) { i += skip; continue; }
                }
                sb.Append(t[i]);
            }
            return sb.ToString();
        }
    }
    public int NumDrawnCharacters() { return FormattedText.Length; }
    public int NumTotalCharacters() { return _text.Length; }
    /// <summary>
    /// This builds nothing here, whereas in tk2d Commit rebuilds the mesh with the changes made to
    /// the text.
    /// </summary>
    public void Commit() { }
    public void ForceBuild() { }
    /// <summary>
    /// Each character counts as scale.x wide and the string as one line scale.y high, instead of
    /// using the font's glyph sizes as tk2d does.
    /// </summary>
    public Bounds GetMeshDimensionsForString(string str) { return new Bounds(Vector3.zero, new Vector3(str.Length * _scale.x, _scale.y, 0f)); }
    public Bounds GetEstimatedMeshBoundsForString(string str) { return GetMeshDimensionsForString(str); }
}

/// <summary>The camera of the tk2d screens: a Unity camera with a viewport region for clipping.</summary>
[RequireComponent(typeof(Camera))]
public class tk2dCamera : MonoBehaviour
{
    public Vector4 viewportRegion = new Vector4(0, 0, 100, 100);
    public bool viewportClippingEnabled;
    public int nativeResolutionWidth = 720;
    public int nativeResolutionHeight = 1280;
    public Camera ScreenCamera { get { return GetComponent<Camera>(); } }
    public static tk2dCamera Instance { get { return Object.FindObjectOfType<tk2dCamera>(); } }
    public Vector2 TargetResolution { get { return new Vector2(Screen.width, Screen.height); } }
    public Rect ScreenExtents { get { return new Rect(0, 0, Screen.width, Screen.height); } }
    public Rect NativeScreenExtents { get { return new Rect(0, 0, nativeResolutionWidth, nativeResolutionHeight); } }
    /// <summary>
    /// The layer is ignored, and any tk2dCamera found in the scene is returned, whereas tk2d picks
    /// the camera that renders that layer.
    /// </summary>
    public static tk2dCamera CameraForLayer(int layer) { return Instance; }
    public void UpdateCameraMatrix() { }
}

/// <summary>The old tk2d button: raises its events when pressed, as the start's taps do.</summary>
public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);
    public event ButtonHandlerDelegate ButtonPressedEvent;
    public event ButtonHandlerDelegate ButtonAutoFireEvent;
    public event ButtonHandlerDelegate ButtonDownEvent;
    public event ButtonHandlerDelegate ButtonUpEvent;
    public Camera viewCamera;
    public string buttonDownSprite = "button_down";
    public string buttonUpSprite = "button_up";
    public string buttonPressedSprite = "button_up";
    public GameObject targetObject;
    public string messageName = string.Empty;

    /// <summary>A press and release on the button.</summary>
    public void Press()
    {
        ButtonDownEvent?.Invoke(this);
        ButtonUpEvent?.Invoke(this);
        ButtonPressedEvent?.Invoke(this);
        if (targetObject != null && messageName.Length > 0) targetObject.SendMessage(messageName);
    }
}
