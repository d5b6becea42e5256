// Stand-in for Unity's rendering assets and components (Renderer, MeshRenderer, SkinnedMeshRenderer,
// SpriteRenderer, Material, Texture, Texture2D, RenderTexture, Sprite, Mesh, GUIStyle, ParticleSystem,
// EllipsoidParticleEmitter, UnityEngine.Rendering enums): they keep the values the game sets and
// reads; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1
    }

    public enum ReflectionProbeUsage
    {
        BlendProbes = 1
    }
}

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture : Object
    {
        protected int m_Width;
        protected int m_Height;

        protected Texture() {}

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
    }

    public class Texture2D : Texture
    {
        byte[] m_Data;

        /// <summary>
        /// The format and mipmap arguments are ignored and no pixel storage is made, unlike Unity,
        /// which allocates a texture of that format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = width;
            m_Height = height;
        }

        // Keeps the bytes and takes the size from the PNG IHDR or the JPEG start-of-frame header;
        // false (size unchanged) when neither is found.
        public bool LoadImage(byte[] data)
        {
            m_Data = data;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return true;
            }
            if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length && data[i] == 0xFF)
                {
                    int marker = data[i + 1];
                    int length = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        m_Height = (data[i + 5] << 8) | data[i + 6];
                        m_Width = (data[i + 7] << 8) | data[i + 8];
                        return true;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.rect = rect;
            // The pivot is kept as given; Unity takes Sprite.Create's pivot relative to the rect
            // (0 to 1) and reports Sprite.pivot in pixels, so a 0.5, 0.5 pivot on a 64-pixel
            // square reads back as 32, 32 there but 0.5, 0.5 here.
            sprite.pivot = pivot;
            return sprite;
        }
    }

    public class Mesh : Object
    {
    }

    public class GUIStyle
    {
    }

    public class Material : Object
    {
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        // The renderer that made this copy through Renderer.material(s).
        internal Renderer m_Owner;

        // Host API: a material with no properties set (no shaders here).
        public Material() {}

        public Material(Material source)
        {
            name = source.name;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetColor(string name, Color value) { m_Colors[name] = value; }
        public Color GetColor(string name) { Color c; m_Colors.TryGetValue(name, out c); return c; }
        public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
        public Texture GetTexture(string name) { Texture t; m_Textures.TryGetValue(name, out t); return t; }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];

        public bool enabled = true;
        public bool receiveShadows = true;
        public UnityEngine.Rendering.ShadowCastingMode shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        public bool useLightProbes = true;
        public UnityEngine.Rendering.ReflectionProbeUsage reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.BlendProbes;

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])value.Clone(); }
        }

        // The first get gives this renderer its own copy of the shared material.
        public Material material
        {
            get { return m_Materials.Length > 0 ? OwnMaterial(0) : null; }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++)
                {
                    OwnMaterial(i);
                }
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; }
        }

        Material OwnMaterial(int index)
        {
            Material m = m_Materials[index];
            if (m != null && !ReferenceEquals(m.m_Owner, this))
            {
                m = new Material(m);
                m.name = m_Materials[index].name + " (Instance)";
                m.m_Owner = this;
                m_Materials[index] = m;
            }
            return m;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// isPlaying changes only through Play and Stop here; in Unity it also turns false once a
        /// system that does not loop has finished.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class EllipsoidParticleEmitter : Component
    {
        public bool emit = true;
    }
}
