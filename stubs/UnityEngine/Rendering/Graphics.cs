// Stand-in for UnityEngine.Graphics, GL, Material, Shader, Light, RenderSettings, QualitySettings and SystemInfo
// (Unity engine): values are kept; nothing is drawn. Blit copies pixels when the source holds some.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LightShadows { None, Hard, Soft }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { Blit(source, dest, null, -1); }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { Blit(source, dest, mat, -1); }
        /// <summary>
        /// The material and pass are ignored, so the result is a plain nearest-neighbour scaled
        /// copy, whereas Unity draws the source through the material's shader; a source without
        /// pixels leaves dest untouched.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
        {
            if (source != null && source.pixels != null && dest != null && dest.width > 0 && dest.height > 0)
                dest.CopyScaledFrom(source);
        }
    }

    public static class GL
    {
        public const int LINES = 1;
        public const int QUADS = 7;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex3(float x, float y, float z) { }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        public bool isSupported { get { return true; } }

        /// <summary>
        /// Every name gives a shader, created once and then reused from the cache, whereas Unity
        /// returns null when no shader of that name exists.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();

        public Shader shader { get; set; }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        T Get<T>(string name)
        {
            object v;
            return props.TryGetValue(name, out v) && v is T ? (T)v : default(T);
        }

        public void SetFloat(string name, float value) { props[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetInt(string name, int value) { props[name] = (float)value; }
        public void SetColor(string name, Color value) { props[name] = value; }
        public void SetVector(string name, Vector4 value) { props[name] = value; }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public void SetMatrix(string name, Matrix4x4 value) { props[name] = value; }
        public bool SetPass(int pass) { return true; }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public LightShadows shadows { get; set; }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Material skybox { get; set; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get { return true; } }
        public static int graphicsShaderLevel { get { return 50; } }
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
    }
}
