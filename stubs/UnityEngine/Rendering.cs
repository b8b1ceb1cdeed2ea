// Stand-in for UnityEngine's rendering types (Renderer, SpriteRenderer, LineRenderer, Material, Sprite,
// Texture2D, Camera, ParticleSystem, Light ...): they keep what the scripts set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source) { if (source != null) { foreach (var p in source.props) props[p.Key] = p.Value; name = source.name; shader = source.shader; } }
        public Material(Shader shader) { this.shader = shader; }
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public void SetFloat(string name, float value) => props[name] = value;
        public float GetFloat(string name) => props.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetInt(string name, int value) => props[name] = value;
        public int GetInt(string name) => props.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => props.TryGetValue(name, out object v) && v is Color c ? c : Color.white;
        public void SetVector(string name, Vector4 value) => props[name] = value;
        public void SetTexture(string name, Texture value) => props[name] = value;
        public Texture GetTexture(string name) => props.TryGetValue(name, out object v) ? v as Texture : null;
        public void SetTextureOffset(string name, Vector2 value) => props[name + "_ST"] = value;
        public Vector2 GetTextureOffset(string name) => props.TryGetValue(name + "_ST", out object v) && v is Vector2 o ? o : Vector2.zero;
        public bool HasProperty(string name) => props.ContainsKey(name);
        public void EnableKeyword(string keyword) => props["kw:" + keyword] = true;
        public void DisableKeyword(string keyword) => props.Remove("kw:" + keyword);
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public class Texture : Object { public virtual int width { get; set; } = 1; public virtual int height { get; set; } = 1; public FilterMode filterMode { get; set; } }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureFormat { RGBA32, ARGB32, RGB24 }
    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D() : this(1, 1) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        public void Apply() { }
    }
    public class RenderTexture : Texture { public void Release() { } }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; } = new Texture2D();
        public Rect rect => new Rect(0, 0, texture.width, texture.height);
        public float pixelsPerUnit { get; set; } = 100f;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(texture.width / pixelsPerUnit, texture.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture, pixelsPerUnit = pixelsPerUnit };
    }

    public class Renderer : Component
    {
        Material[] mats = { new Material() };
        public bool enabled { get; set; } = true;
        public Material material { get => mats[0]; set => mats[0] = value; }
        public Material sharedMaterial { get => mats[0]; set => mats[0] = value; }
        public Material[] materials { get => mats; set => mats = value; }
        public Material[] sharedMaterials { get => mats; set => mats = value; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public bool emitting { get; set; } = true; public float time { get; set; } = 5f; public void Clear() { } }
    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get => points.Length; set => System.Array.Resize(ref points, value); }
        public void SetPosition(int index, Vector3 p) => points[index] = p;
        public Vector3 GetPosition(int index) => points[index];
        public void SetPositions(Vector3[] ps) { points = (Vector3[])ps.Clone(); }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public bool useWorldSpace { get; set; } = true;
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float aspect { get; set; } = 16f / 9f;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public RenderTexture targetTexture { get; set; }
        public int cullingMask { get; set; } = -1;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        // A plain orthographic mapping: the screen's centre is the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 d = p - transform.position;
            return new Vector3(d.x / unit + Screen.width / 2f, d.y / unit + Screen.height / 2f, d.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Vector3 WorldToViewportPoint(Vector3 p) => ScreenToViewportPoint(WorldToScreenPoint(p));
        public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
    }

    public static class RenderSettings { public static Material skybox { get; set; } }

    public enum LightType { Spot, Directional, Point }
    public class Light : Behaviour { public float intensity { get; set; } = 1f; public Color color { get; set; } = Color.white; public float range { get; set; } = 10f; }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public bool isEmitting => playing;
        public int particleCount => playing ? 1 : 0;
        public void Play() => playing = true;
        public void Play(bool withChildren) => playing = true;
        public void Stop() => playing = false;
        public void Stop(bool withChildren) => playing = false;
        public void Pause() => playing = false;
        public void Clear() { }
        public void Emit(int count) { }
        public Color startColor { get => startColorValue; set => startColorValue = value; }
        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        internal Color startColorValue = Color.white;
        internal float rate = 10f, simulationSpeed = 1f, startLifetime = 5f, startSpeed = 5f, startSize = 1f;
        internal bool loop = true, emissionEnabled = true;

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float v) => new MinMaxCurve(v);
        }
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient startColor { get => ps.startColorValue; set => ps.startColorValue = value.color; }
            public MinMaxCurve startLifetime { get => ps.startLifetime; set => ps.startLifetime = value.constant; }
            public MinMaxCurve startSpeed { get => ps.startSpeed; set => ps.startSpeed = value.constant; }
            public MinMaxCurve startSize { get => ps.startSize; set => ps.startSize = value.constant; }
            public float simulationSpeed { get => ps.simulationSpeed; set => ps.simulationSpeed = value; }
            public bool loop { get => ps.loop; set => ps.loop = value; }
        }
        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.emissionEnabled; set => ps.emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => ps.rate; set => ps.rate = value.constant; }
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tilemap : Behaviour { public Color color { get; set; } = Color.white; }
}
