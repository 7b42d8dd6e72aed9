// Stand-in for the Unity engine (headless): renderers, materials, textures, lights, text and the other
// visual components and assets. Nothing is drawn; they hold the values the scripts give them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material current;

        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; } = true;

        // This renderer's own copy of its material (made at the first read, as Unity does), so that a
        // change reaches this renderer only; a plain material if none was given.
        public Material material
        {
            get
            {
                if (current is null || current.m_Owner != this)
                {
                    current = current is null ? new Material((Shader)null) : current.Copy();
                    current.m_Owner = this;
                }
                return current;
            }
            set { current = value; }
        }

        public Material sharedMaterial
        {
            get { return current; }
            set { current = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    // Draws nothing, so its points, widths and colours are not kept.
    public class LineRenderer : Renderer
    {
        public bool useWorldSpace { get; set; } = true;

        public void SetVertexCount(int count) { }
        public void SetPosition(int index, Vector3 position) { }
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        internal Shader() { }

        public static Shader Find(string name)
        {
            Shader shader;
            if (!shaders.TryGetValue(name, out shader))
                shaders[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        // Without a shader, the default one ("Diffuse").
        public Material(Shader shader)
        {
            this.shader = shader ?? Shader.Find("Diffuse");
            color = Color.white;
        }

        internal Renderer m_Owner;

        internal Material Copy()
        {
            Material copy = new Material(shader) { name = name, mainTexture = mainTexture };
            foreach (KeyValuePair<string, Color> c in colors) copy.colors[c.Key] = c.Value;
            return copy;
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

        public Color GetColor(string propertyName)
        {
            Color value;
            return colors.TryGetValue(propertyName, out value) ? value : new Color(0f, 0f, 0f, 0f);
        }
    }

    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];

        internal MeshFilter m_Owner;

        // Copies, as in Unity: a change counts once it is assigned back.
        public Vector3[] vertices
        {
            get { return (Vector3[])points.Clone(); }
            set { points = (Vector3[])value.Clone(); }
        }
    }

    public class MeshFilter : Component
    {
        Mesh current;

        // This filter's own copy of its mesh (made at the first read), so that a change does not
        // reach the shared mesh of a prefab; an empty mesh if none was given.
        public Mesh mesh
        {
            get
            {
                if (current is null || current.m_Owner != this)
                {
                    current = current is null ? new Mesh() : new Mesh { name = current.name, vertices = current.vertices };
                    current.m_Owner = this;
                }
                return current;
            }
            set { current = value; }
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Flare : Object { }

    public class Light : Behaviour
    {
        public Flare flare { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset { get; set; }
    }

    // Legacy particles.
    public class ParticleEmitter : Component
    {
        public float minEnergy { get; set; } = 3f;
        public float maxEnergy { get; set; } = 3f;
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }
    }

    public class TerrainData : Object { }
}
