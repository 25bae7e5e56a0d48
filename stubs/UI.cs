// Stand-in for the Unity engine's UI (UnityEngine.UI: Graphic, Image, Text, the mesh effects,
// Button, Toggle, ToggleGroup, CanvasScaler, GridLayoutGroup; and from UnityEngine: Canvas,
// CanvasGroup, RectOffset, RectTransformUtility): only what src/ calls. Nothing is drawn; a Text
// still builds its mesh (one quad per character) so the mesh effects get to change it.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Base of what the UI draws: a colour and a material.</summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private static Material defaultMaterial;
        private static Texture2D white;

        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Material m_Material;
        [SerializeField] private bool m_RaycastTarget = true;

        public Color color
        {
            get { return m_Color; }
            set
            {
                if (m_Color == value)
                {
                    return;
                }
                m_Color = value;
                SetVerticesDirty();
            }
        }

        /// <summary>The material set on it, or else the one default UI material all graphics share.</summary>
        public virtual Material material
        {
            get
            {
                if (m_Material != null)
                {
                    return m_Material;
                }
                return defaultMaterial ?? (defaultMaterial = new Material("Default UI Material"));
            }
            set { m_Material = value; }
        }

        /// <summary>Whether the graphic catches pointer events (nothing casts rays here).</summary>
        public bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>The engine's 4x4 white texture, drawn when a graphic has no texture of its own.</summary>
        internal static Texture2D WhiteTexture
        {
            get
            {
                if (white == null)
                {
                    white = new Texture2D(4, 4, TextureFormat.RGBA32, false) { name = "UnityWhite" };
                    for (int x = 0; x < 4; x++)
                    {
                        for (int y = 0; y < 4; y++)
                        {
                            white.SetPixel(x, y, Color.white);
                        }
                    }
                }
                return white;
            }
        }

        /// <summary>Asks for the mesh to be built again before it is next used.</summary>
        public virtual void SetVerticesDirty()
        {
        }
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>The sprite's texture; with no sprite, the material's texture or else white.</summary>
        public Texture mainTexture
        {
            get
            {
                if (m_Sprite != null)
                {
                    return m_Sprite.texture;
                }
                Material m = material;
                if (m != null && m.mainTexture != null)
                {
                    return m.mainTexture;
                }
                return WhiteTexture;
            }
        }

        /// <summary>Sizes the rect to the sprite's size in pixels; nothing without a sprite.</summary>
        public void SetNativeSize()
        {
            if (m_Sprite != null)
            {
                rectTransform.sizeDelta = m_Sprite.rect.size;
            }
        }
    }

    /// <summary>
    /// A label. Its mesh is one quad per character, the line breaks included (a zero-width quad),
    /// laid out in cells fontSize/2 wide and fontSize high from the rect's local origin down; its
    /// mesh effects then change it. The mesh is built again when it is read after a change.
    /// </summary>
    public class Text : Graphic
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private int m_FontSize = 14;
        [NonSerialized] private bool dirty = true;
        [NonSerialized] private List<UIVertex> built;

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (m_Text == value)
                {
                    return;
                }
                m_Text = value;
                SetVerticesDirty();
            }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set
            {
                if (m_FontSize == value)
                {
                    return;
                }
                m_FontSize = value;
                SetVerticesDirty();
            }
        }

        public override void SetVerticesDirty()
        {
            dirty = true;
        }

        /// <summary>The mesh's vertices after the mesh effects, built again first if something changed.</summary>
        internal List<UIVertex> vertices
        {
            get
            {
                if (dirty || built == null)
                {
                    Rebuild();
                }
                return built;
            }
        }

        private void Rebuild()
        {
            dirty = false;
            var vh = new VertexHelper();
            float advance = m_FontSize * 0.5f;
            float lineHeight = m_FontSize;
            int line = 0, column = 0;
            foreach (char c in m_Text)
            {
                float left = column * advance;
                float right = c == '\n' ? left : left + advance;
                float top = -line * lineHeight;
                float bottom = top - lineHeight;
                int first = vh.currentVertCount;
                vh.AddVert(Vertex(left, top, 0f, 1f));
                vh.AddVert(Vertex(right, top, 1f, 1f));
                vh.AddVert(Vertex(right, bottom, 1f, 0f));
                vh.AddVert(Vertex(left, bottom, 0f, 0f));
                vh.AddTriangle(first, first + 1, first + 2);
                vh.AddTriangle(first + 2, first + 3, first);
                if (c == '\n')
                {
                    line++;
                    column = 0;
                }
                else
                {
                    column++;
                }
            }
            foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>())
            {
                effect.ModifyMesh(vh);
            }
            built = new List<UIVertex>(vh.verts);
        }

        private UIVertex Vertex(float x, float y, float u, float v)
        {
            return new UIVertex { position = new Vector3(x, y, 0f), color = color, uv0 = new Vector2(u, v) };
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
        public Vector2 uv0;
    }

    /// <summary>A mesh being built: vertices and the triangles that index them.</summary>
    public class VertexHelper
    {
        internal readonly List<UIVertex> verts = new List<UIVertex>();
        private readonly List<int> indices = new List<int>();

        public int currentVertCount
        {
            get { return verts.Count; }
        }

        public void AddVert(UIVertex v)
        {
            verts.Add(v);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            indices.Add(idx0);
            indices.Add(idx1);
            indices.Add(idx2);
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            verts[i] = vertex;
        }

        /// <summary>Fills the list with each triangle's three vertices in turn (six for a quad).</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int index in indices)
            {
                stream.Add(verts[index]);
            }
        }

        /// <summary>Adds the vertices, each three of them a triangle.</summary>
        public void AddUIVertexTriangleStream(List<UIVertex> stream)
        {
            int first = verts.Count;
            verts.AddRange(stream);
            for (int i = 0; i < stream.Count; i++)
            {
                indices.Add(first + i);
            }
        }

        public void Clear()
        {
            verts.Clear();
            indices.Clear();
        }
    }

    /// <summary>Base of the components that change the mesh of the graphic on their object.</summary>
    public abstract class BaseMeshEffect : UIBehaviour
    {
        protected Graphic graphic
        {
            get { return GetComponent<Graphic>(); }
        }

        private void OnEnable()
        {
            graphic?.SetVerticesDirty();
        }

        private void OnDisable()
        {
            graphic?.SetVerticesDirty();
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }

    /// <summary>
    /// Draws four copies of the mesh behind it, offset by the distance each way, in the outline colour.
    /// </summary>
    public class Outline : BaseMeshEffect
    {
        [SerializeField] private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] private Vector2 m_EffectDistance = new Vector2(1f, -1f);

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
            {
                return;
            }
            var stream = new List<UIVertex>();
            vh.GetUIVertexStream(stream);
            var result = new List<UIVertex>(stream.Count * 5);
            float dx = m_EffectDistance.x, dy = m_EffectDistance.y;
            foreach (Vector2 offset in new[] { new Vector2(dx, dy), new Vector2(dx, -dy), new Vector2(-dx, dy), new Vector2(-dx, -dy) })
            {
                foreach (UIVertex v in stream)
                {
                    UIVertex copy = v;
                    copy.position = v.position + new Vector3(offset.x, offset.y, 0f);
                    copy.color = new Color(m_EffectColor.r, m_EffectColor.g, m_EffectColor.b, m_EffectColor.a * v.color.a);
                    result.Add(copy);
                }
            }
            result.AddRange(stream);
            vh.Clear();
            vh.AddUIVertexTriangleStream(result);
        }
    }

    /// <summary>Base of Button and Toggle: the graphic that shows its state.</summary>
    public class Selectable : UIBehaviour
    {
        [SerializeField] private Graphic m_TargetGraphic;

        public Image image
        {
            get { return m_TargetGraphic as Image; }
            set { m_TargetGraphic = value; }
        }
    }

    /// <summary>A click is onClick.Invoke(), the call the event system makes.</summary>
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;
        [SerializeField] private ToggleGroup m_Group;

        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>
        /// Setting a new value raises onValueChanged; turned on, it turns the others in its group off first.
        /// The group's only toggle on cannot be turned off (a group does not allow switching off).
        /// </summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                if (m_Group != null && IsActive() && (m_IsOn || !m_Group.AnyTogglesOn()))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        /// <summary>An enabled toggle belongs to its group; if it is on, the group's others go off.</summary>
        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                {
                    m_Group.Unregister(this);
                }
                m_Group = value;
                JoinGroup();
            }
        }

        private void JoinGroup()
        {
            if (m_Group != null && IsActive())
            {
                m_Group.Register(this);
                if (m_IsOn)
                {
                    m_Group.NotifyToggleOn(this);
                }
            }
        }

        private void OnEnable()
        {
            JoinGroup();
        }

        private void OnDisable()
        {
            if (m_Group != null)
            {
                m_Group.Unregister(this);
            }
        }
    }

    /// <summary>Keeps at most one of its enabled toggles on.</summary>
    public class ToggleGroup : UIBehaviour
    {
        [NonSerialized] private List<Toggle> toggles = new List<Toggle>();

        internal void Register(Toggle toggle)
        {
            if (!toggles.Contains(toggle))
            {
                toggles.Add(toggle);
            }
        }

        internal void Unregister(Toggle toggle)
        {
            toggles.Remove(toggle);
        }

        internal bool AnyTogglesOn()
        {
            return toggles.Exists(t => t != null && t.isOn);
        }

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in toggles.ToArray())
            {
                if (other != toggle && other != null && other.isOn)
                {
                    other.isOn = false;
                }
            }
        }
    }

    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        [SerializeField] private float m_MatchWidthOrHeight;

        /// <summary>0 scales the canvas by the screen's width, 1 by its height.</summary>
        public float matchWidthOrHeight
        {
            get { return m_MatchWidthOrHeight; }
            set { m_MatchWidthOrHeight = value; }
        }
    }

    /// <summary>Holds the grid's padding and spacing, which the scripts read to size their content.</summary>
    public class GridLayoutGroup : UIBehaviour
    {
        [SerializeField] private RectOffset m_Padding = new RectOffset();
        [SerializeField] private Vector2 m_Spacing = Vector2.zero;

        public RectOffset padding
        {
            get { return m_Padding; }
            set { m_Padding = value; }
        }

        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }
    }
}

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        /// <summary>The camera a screen-space camera canvas renders through.</summary>
        public Camera worldCamera { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        public int sortingOrder { get; set; }
    }

    /// <summary>An alpha that applies to the whole UI tree below it.</summary>
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    [Serializable]
    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The screen point on the rect's plane, in the rect's local space. Without a camera the
        /// screen pixels are world units (an overlay canvas); with one, the point is carried from
        /// the camera's plane along its forward (orthographic) onto the rect's plane. False when
        /// that plane is edge-on to the camera.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam,
            out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world;
            if (cam == null)
            {
                world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            }
            else
            {
                Vector3 onCamera = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
                Vector3 direction = cam.transform.forward;
                Vector3 normal = rect.forward;
                float along = Dot(direction, normal);
                if (Mathf.Abs(along) < 1e-6f)
                {
                    return false;
                }
                world = onCamera + direction * (Dot(rect.position - onCamera, normal) / along);
            }
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        private static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }
    }
}
