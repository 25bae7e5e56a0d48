// Stand-in for the Unity engine's rendering types (UnityEngine.Renderer, SpriteRenderer, LineRenderer,
// MeshRenderer, Material, Texture, Texture2D, Sprite, Camera): only what src/ calls. Nothing
// is drawn; the state the scripts set and read is kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material shared;
        [NonSerialized] private Material instance;

        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";

        public Material sharedMaterial
        {
            get { return shared; }
            set
            {
                shared = value;
                instance = null;
            }
        }

        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (shared != null && !ReferenceEquals(shared, instance))
                {
                    instance = new Material(shared) { name = shared.name + " (Instance)" };
                    shared = instance;
                }
                return shared;
            }
            set { sharedMaterial = value; }
        }

        /// <summary>World-space box around what it draws.</summary>
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;

        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                {
                    return base.bounds;
                }
                Bounds local = sprite.bounds;
                Vector3 min = local.min, max = local.max;
                var b = new Bounds(transform.TransformPoint(min), Vector3.zero);
                b.Encapsulate(transform.TransformPoint(new Vector3(max.x, min.y, 0f)));
                b.Encapsulate(transform.TransformPoint(new Vector3(min.x, max.y, 0f)));
                b.Encapsulate(transform.TransformPoint(max));
                return b;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = { Vector3.zero, Vector3.forward };

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class Material : Object
    {
        // Replaced, never changed in place, so a shallow copy (Instantiate) keeps its own.
        private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Color color = Color.white;
        public Vector2 mainTextureOffset;

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
            textures = source.textures;
        }

        internal Material(string name)
        {
            this.name = name;
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetTexture(string name, Texture value)
        {
            textures = new Dictionary<string, Texture>(textures) { [name] = value };
        }

        public Texture GetTexture(string name)
        {
            Texture value;
            return textures.TryGetValue(name, out value) ? value : null;
        }
    }

    public class Texture : Object
    {
        private int w;
        private int h;

        internal Texture(int width, int height)
        {
            w = width;
            h = height;
        }

        public int width
        {
            get { return w; }
        }

        public int height
        {
            get { return h; }
        }
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        RGBA32 = 4
    }

    /// <summary>Pixels kept as colours; coordinates outside wrap around (repeat), as in the engine.</summary>
    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : base(width, height)
        {
            pixels = new Color[width * height];
        }

        /// <summary>A texture of the PNG's size (read from its IHDR header), all pixels opaque white.</summary>
        internal static Texture2D FromPng(byte[] data)
        {
            int width = BigEndian(data, 16), height = BigEndian(data, 20);
            var texture = new Texture2D(width, height, TextureFormat.RGBA32, false);
            for (int i = 0; i < texture.pixels.Length; i++)
            {
                texture.pixels[i] = Color.white;
            }
            return texture;
        }

        private static int BigEndian(byte[] data, int at)
        {
            return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
        }

        private int Index(int x, int y)
        {
            x = ((x % width) + width) % width;
            y = ((y % height) + height) % height;
            return y * width + x;
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[Index(x, y)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[Index(x, y)] = color;
        }

        /// <summary>Row by row from the bottom left; the array must hold width*height colours.</summary>
        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, pixels, pixels.Length);
        }

        /// <summary>Uploads the pixels to the graphics card: nothing to do here.</summary>
        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        private Sprite()
        {
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>In pixels from the rect's bottom left.</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        /// <summary>Local-space box, in world units, around the pivot.</summary>
        public Bounds bounds
        {
            get
            {
                Vector2 size = rect.size / pixelsPerUnit;
                Vector2 center = (rect.size / 2f - pivot) / pixelsPerUnit;
                return new Bounds(center, size);
            }
        }

        /// <summary>The whole texture, pivot at its centre, 100 pixels a unit.</summary>
        internal static Sprite FromTexture(Texture2D tex, string name)
        {
            return new Sprite
            {
                name = name,
                texture = tex,
                rect = new Rect(0f, 0f, tex.width, tex.height),
                pivot = new Vector2(tex.width / 2f, tex.height / 2f),
                pixelsPerUnit = 100f
            };
        }
    }

    /// <summary>Orthographic, looking along its forward; the view fills the screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main
        {
            get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        /// <summary>The enabled cameras on active objects.</summary>
        public static Camera[] allCameras
        {
            get { return Object.FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray(); }
        }

        /// <summary>Screen pixels (from the bottom left) to world; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            float x = (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
            float y = (position.y / Screen.height * 2f - 1f) * orthographicSize;
            return transform.position + transform.right * x + transform.up * y + transform.forward * position.z;
        }
    }
}
