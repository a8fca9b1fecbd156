// Stand-in for Unity's renderers and materials: Renderer, MeshRenderer, SpriteRenderer, Material (hold what is set, draw nothing).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        internal Renderer owner; // the renderer whose own instance this is

        internal Material() { }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetColor(string name, Color value) { colors[name] = value; }

        public Color GetColor(string name)
        {
            Color c;
            return colors.TryGetValue(name, out c) ? c : Color.white;
        }

        public void SetTexture(string name, Texture value) { textures[name] = value; }

        public Texture GetTexture(string name)
        {
            Texture t;
            return textures.TryGetValue(name, out t) ? t : null;
        }

        /// <summary>
        /// Always returns true and sets up nothing here; Unity's SetPass activates the pass for GL
        /// drawing and returns false when the pass should not be rendered.
        /// </summary>
        public bool SetPass(int pass) { return true; }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        // As Unity's .material/.materials: the renderer's own copies, made on first access.
        public Material material
        {
            get { return m_Materials.Length > 0 ? Own(0) : null; }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++) Own(i);
                return (Material[])m_Materials.Clone();
            }
        }

        Material Own(int i)
        {
            Material m = m_Materials[i];
            if (m != null && m.owner != this)
            {
                m = new Material(m) { owner = this };
                m.name = m_Materials[i].name + " (Instance)";
                m_Materials[i] = m;
            }
            return m;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }
}
