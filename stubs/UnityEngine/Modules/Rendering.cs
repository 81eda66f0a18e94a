// Stand-in for Unity's renderers, materials and meshes: plain data; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        // Unset colours read white, as a new material's main colour does.
        public Color color
        {
            get { Color value; return colors.TryGetValue("_Color", out value) ? value : Color.white; }
            set { SetColor("_Color", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { Vector2 value; return offsets.TryGetValue("_MainTex", out value) ? value : Vector2.zero; }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get { Vector2 value; return scales.TryGetValue("_MainTex", out value) ? value : Vector2.one; }
            set { scales["_MainTex"] = value; }
        }

        public void SetColor(string propertyName, Color value)
        {
            colors[propertyName] = value;
        }

        public void SetTexture(string propertyName, Texture value)
        {
            textures[propertyName] = value;
        }

        public Texture GetTexture(string propertyName)
        {
            Texture value;
            return textures.TryGetValue(propertyName, out value) ? value : null;
        }

        public void SetTextureOffset(string propertyName, Vector2 value)
        {
            offsets[propertyName] = value;
        }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        Material instance;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set
            {
                if (shared.Length == 0)
                    shared = new Material[1];
                shared[0] = value;
            }
        }

        // A copy of the array, as in Unity: edits reach the renderer only when assigned back.
        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = (Material[])value.Clone(); }
        }

        // The first read gives this renderer its own copy of its material (a new one if it has none).
        public Material material
        {
            get
            {
                Material current = sharedMaterial;
                if (current == null || !ReferenceEquals(current, instance))
                {
                    instance = current == null ? new Material() : new Material(current) { name = current.name + " (Instance)" };
                    sharedMaterial = instance;
                }
                return instance;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
        /// <summary>
        /// Unity's getter gives a new copy on each read, so changing its elements does nothing
        /// until the array is assigned back; here the stored array itself is returned, so such
        /// edits reach the mesh at once.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }
}
