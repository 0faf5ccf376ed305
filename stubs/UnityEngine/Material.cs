// Stand-in for Unity's materials and shaders: a Material keeps its shader and the values set on it (by
// property id; every shader of the stand-in has every property), Shader.Find answers one shader per name.
// Unity compiles and draws them; nothing is drawn here.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        // Copied on write, so that a copy made by Instantiate keeps its own values.
        Dictionary<int, object> values = new Dictionary<int, object>();

        Material() { } // for the blank material that Resources.Load answers
        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            values = source.values;
            name = source.name;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get { return Get("_Color", Color.white); } set { Set(Shader.PropertyToID("_Color"), value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public bool HasProperty(int nameID) { return true; }
        public void SetFloat(int nameID, float value) { Set(nameID, value); }
        public void SetVector(int nameID, Vector4 value) { Set(nameID, value); }
        public void SetTexture(string name, Texture value) { Set(Shader.PropertyToID(name), value); }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }

        T Get<T>(string name, T fallback)
        {
            object v;
            return values.TryGetValue(Shader.PropertyToID(name), out v) && v is T ? (T)v : fallback;
        }
        void Set(int nameID, object value) { values = new Dictionary<int, object>(values) { [nameID] = value }; }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            Shader s;
            if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { name = name };
            return s;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!ids.TryGetValue(name, out id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public sealed class ShaderVariantCollection : Object { }
}
