// Stand-in for Unity's renderers (and TextMesh): components that keep their materials, sorting and flags as set. As in
// Unity, `material(s)` gives the renderer its own copies of the shared materials the first time it is read.
// Unity draws them; nothing is drawn here.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] Material[] mats = new Material[0];
        bool ownCopies;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        /// <summary>Where it is: the stand-in has no meshes, so its bounds are its position.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { mats = new[] { value }; ownCopies = false; } }
        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value ?? new Material[0]; ownCopies = false; } }
        public Material material { get { var m = materials; return m.Length > 0 ? m[0] : null; } set { mats = new[] { value }; ownCopies = true; } }
        public Material[] materials
        {
            get
            {
                if (!ownCopies) mats = Array.ConvertAll(mats, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
                ownCopies = true;
                return (Material[])mats.Clone();
            }
            set { mats = value ?? new Material[0]; ownCopies = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    /// <summary>Text drawn as a mesh: it keeps its text.</summary>
    public sealed class TextMesh : Component
    {
        public string text { get; set; }
    }

    /// <summary>The renderer of Unity's old particle system.</summary>
    public class ParticleRenderer : Renderer { }

    public enum ParticleSystemRenderMode { Billboard, Mesh }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode { get; set; }
        public Mesh mesh { get; set; }
    }
}
