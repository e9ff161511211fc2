// Stand-in of the Unity engine's assets and renderers (Sprite, Texture, Material, Mesh, Renderer,
// Canvas, CanvasGroup): they keep the state they are given and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        /// <summary>
        /// Unlike Unity, which stores the pivot, this stub ignores the pivot argument.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// This stub always returns a new shader with the given name; Unity returns null when no
        /// shader of that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        /// <summary>
        /// Unity gives each distinct name its own ID, but string hash codes can collide, so two
        /// names may share an ID here.
        /// </summary>
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly HashSet<string> keywords = new HashSet<string>();
        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        public int renderQueue;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name; mainTexture = source.mainTexture;
            foreach (var v in source.values) values[v.Key] = v.Value;
            keywords.UnionWith(source.keywords);
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        T Get<T>(string key, T fallback) { return values.TryGetValue(key, out var v) && v is T t ? t : fallback; }
        /// <summary>
        /// This stub is true only for keys already set on this material; Unity checks the shader's
        /// declared properties.
        /// </summary>
        public bool HasProperty(string key) { return values.ContainsKey(key); }
        public Color GetColor(string key) { return Get(key, Color.white); }
        public void SetColor(string key, Color value) { values[key] = value; }
        public float GetFloat(string key) { return Get(key, 0f); }
        public void SetFloat(string key, float value) { values[key] = value; }
        public int GetInt(string key) { return Get(key, 0); }
        public void SetInt(string key, int value) { values[key] = value; }
        public Texture GetTexture(string key) { return Get<Texture>(key, null); }
        public void SetTexture(string key, Texture value) { values[key] = value; }
        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
        /// <summary>
        /// Unity interpolates all colour and float properties, but this stub blends only the main
        /// colour.
        /// </summary>
        public void Lerp(Material a, Material b, float t) { color = Color.Lerp(a.color, b.color, t); }
        public void CopyPropertiesFromMaterial(Material m) { foreach (var v in m.values) values[v.Key] = v.Value; }
    }

    public class Mesh : Object { public Bounds bounds; }

    public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        public bool enabled = true;
        /// <summary>
        /// Unity gives the world-space box of what is drawn; this stub centres a box of the
        /// transform's lossy scale on its position.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public int sortingOrder;
        public string sortingLayerName;
        /// <summary>
        /// Unity means seen by some camera; this stub checks only enabled and active in the
        /// hierarchy.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        /// <summary>The renderer's own copy of its material, made on first use as the engine does.</summary>
        public Material material
        {
            get { if (mats.Length == 0) mats = new[] { new Material((Shader)null) }; return mats[0]; }
            set { if (mats.Length == 0) mats = new[] { value }; else mats[0] = value; }
        }
        /// <summary>
        /// Here the shared material is the same object as material, unlike Unity, where material is
        /// a per-renderer copy of the shared one.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get { return mats; } set { mats = value ?? new Material[0]; } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; public bool flipX, flipY; }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
        public float scaleFactor = 1f;
        public bool overrideSorting;
        /// <summary>Lays out every canvas now; the stand-in's layout (preferredHeight) is always current.</summary>
        public static void ForceUpdateCanvases() { }
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }
}

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>
        /// Out-of-range coordinates are always clamped here; Unity clamps or repeats them according
        /// to wrapMode.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        /// <summary>
        /// Unity copies pixels from the active render target; this stub leaves the texture
        /// unchanged.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        public Color32[] GetPixels32() { return System.Array.ConvertAll(pixels, c => (Color32)c); }
        /// <summary>The colour at normalised coordinates, blended from the four nearest pixels (clamped at the edges).</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
            float tx = x - x0, ty = y - y0;
            var bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
            var top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
            return Color.Lerp(bottom, top, ty);
        }
    }
}
