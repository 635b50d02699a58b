// Unity engine stand-in: assets and components that draw or animate. Art is a blank placeholder.
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// Copies no pixels, unlike Unity, which reads from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        /// <summary>A blank image: the PNG signature only.</summary>
        public byte[] EncodeToPNG() { return new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }; }
    }
    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; bytes = Encoding.UTF8.GetBytes(text); }
        public string text { get; set; }
        public byte[] bytes { get; set; }
    }
    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class AssetBundle : Object
    {
        /// <summary>The bundle's main asset: a blank object of the bundle's name.</summary>
        public Object mainAsset { get; set; }
        /// <summary>
        /// The name is ignored: every lookup gives mainAsset, where Unity returns the named asset
        /// or null.
        /// </summary>
        public Object Load(string name) { return mainAsset; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }
    public class Animator : Behaviour
    {
        public string playing;
        public float speed { get; set; } = 1f;
        public void Play(string stateName) { playing = stateName; }
        public void Play(string stateName, int layer) { playing = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { playing = stateName; }
        public void SetTrigger(string name) { playing = name; }
        public void SetBool(string name, bool value) { }
        public void SetInteger(string name, int value) { }
    }
    public class Camera : Behaviour
    {
        public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>() ?? FindObjectOfType<Camera>(); } }
        public float orthographicSize { get; set; } = 1f;
        /// <summary>
        /// Both conversions return the point unchanged, while Unity's apply the camera's
        /// projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
    }
    public class Collider : Component { public bool enabled { get; set; } = true; }
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; }
        public Vector3 center { get; set; }
    }
}
