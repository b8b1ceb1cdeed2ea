// Stand-in for UnityEngine's rendering types (Renderer, SpriteRenderer, LineRenderer, Material, Sprite,
// Texture2D, Camera, ParticleSystem ...): they keep what the scripts set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public void SetTextureOffset(string name, Vector2 value) => props[name + "_ST"] = value;
        public Vector2 GetTextureOffset(string name) => props.TryGetValue(name + "_ST", out object v) && v is Vector2 o ? o : Vector2.zero;
    }

    public class Texture : Object { public virtual int width { get; set; } = 1; public virtual int height { get; set; } = 1; }
    public class Texture2D : Texture
    {
        public Texture2D() : this(1, 1) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        Material[] mats = { new Material() };
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Returns the renderer's own material itself; Unity's getter first swaps in a copy of the
        /// shared material for this renderer.
        /// </summary>
        public Material material { get => mats[0]; set => mats[0] = value; }
        /// <summary>
        /// Hands out the live array, so setting an element changes the renderer; Unity returns a
        /// copy that must be assigned back.
        /// </summary>
        public Material[] materials { get => mats; set => mats = value; }
        public int sortingOrder { get; set; }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get => points.Length; set => System.Array.Resize(ref points, value); }
        public void SetPosition(int index, Vector3 p) => points[index] = p;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public RenderTexture targetTexture { get; set; }
        // A plain orthographic mapping: the screen's centre is the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
        }
    }

    public static class RenderSettings { public static Material skybox { get; set; } }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        public Color startColor { get => startColorValue; set => startColorValue = value; }
        internal Color startColorValue = Color.white;
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tilemap : Behaviour { public Color color { get; set; } = Color.white; }
}
