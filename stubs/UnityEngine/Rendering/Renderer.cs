// Stand-in for Unity's Renderer, MeshRenderer and SpriteRenderer (UnityEngine): plain, holding their materials, colour and bounds.
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        private bool _instanced;

        public bool enabled { get; set; } = true;

        /// <summary>The mesh's box in local space (a unit cube unless set).</summary>
        public Bounds localBounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);

        /// <summary>The world-space box around localBounds.</summary>
        public Bounds bounds
        {
            get
            {
                // The box is built from localBounds, which stays a unit cube unless it is set;
                // Unity takes the box from the mesh or sprite being drawn.
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 c = localBounds.center, e = localBounds.extents;
                var b = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    b.Encapsulate(m.MultiplyPoint3x4(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                }
                return b;
            }
        }

        public Material sharedMaterial
        {
            get { return _materials.Length == 0 ? null : _materials[0]; }
            set { _materials = new[] { value }; _instanced = false; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = (Material[])value.Clone(); _instanced = false; }
        }

        /// <summary>The renderer's own copies of its materials, made on first use, as in Unity.</summary>
        public Material material
        {
            get { return materials.FirstOrDefault(); }
            set { sharedMaterial = value; _instanced = true; }
        }

        public Material[] materials
        {
            get
            {
                if (!_instanced)
                {
                    _materials = _materials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
                    _instanced = true;
                }
                return (Material[])_materials.Clone();
            }
            set { _materials = (Material[])value.Clone(); _instanced = true; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }
}
