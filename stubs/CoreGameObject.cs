// Stand-in for the Unity engine's GameObject, Transform and RectTransform: names, tags, layers,
// components, activation with Awake/OnEnable/OnDisable, transforms composed through the parents.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool keepOnLoad;
        [NonSerialized] internal bool isTemplate;
        [NonSerialized] internal bool activating;
        internal bool selfActive = true;

        /// <summary>
        /// Any string is kept and compared here, while Unity reports an error when a tag missing
        /// from its tag list is set, compared or searched for.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is kept here, while Unity's layer setter only accepts 0 to 31.
        /// </summary>
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, bool register, bool rect = false)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.owner = this;
            this.components.Add(transform);
            if (register)
            {
                Engine.Objects.Add(this);
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    GameObject go = t.gameObject;
                    if (!go.selfActive || go.destroyed || go.isTemplate)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value)
            {
                return;
            }
            selfActive = value;
            UpdateActivation();
        }

        /// <summary>Sends Awake, OnEnable and OnDisable down the tree as its activity changed.</summary>
        internal void UpdateActivation()
        {
            bool outer = activating;
            activating = true;
            foreach (Component c in components.ToList())
            {
                (c as MonoBehaviour)?.SyncState();
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.UpdateActivation();
            }
            activating = outer;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        private IEnumerable<Component> Live
        {
            get { return components.Where(c => !c.destroyed); }
        }

        public T GetComponent<T>()
        {
            return Live.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return Live.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return Live.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(Live.OfType<T>());
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null && t.gameObject.activeInHierarchy)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only m_Type0 and m_Type1 are read here, while Unity's RequireComponent can also
                // name a third type, which Unity adds too.
                foreach (Type needed in new[] { require.m_Type0, require.m_Type1 })
                {
                    if (needed != null && GetComponent(needed) == null)
                    {
                        AddComponent(needed);
                    }
                }
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!(transform is RectTransform) && type == typeof(RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                }
                return transform;
            }
            if (type.IsAbstract)
            {
                Debug.LogError("Cannot add component of type '" + type.Name + "' because it is abstract.");
                return null;
            }
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            (component as MonoBehaviour)?.SyncState();
            return component;
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            component.OnAdded();
        }

        internal void ReplaceTransform(Transform replacement)
        {
            Transform old = transform;
            replacement.owner = this;
            replacement.CopyFrom(old);
            components[components.IndexOf(old)] = replacement;
            transform = replacement;
            if (old.parent != null)
            {
                old.parent.children[old.parent.children.IndexOf(old)] = replacement;
            }
            foreach (Transform child in replacement.children)
            {
                child.parentTransform = replacement;
            }
        }

        /// <summary>Calls a message (a physics or mouse event) on every script of this object.</summary>
        internal void SendEngineMessage(string message, object arg = null)
        {
            foreach (MonoBehaviour mono in Live.OfType<MonoBehaviour>().ToList())
            {
                if (!mono.IsDestroyed)
                {
                    mono.Send(message, arg);
                }
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Objects.ToList())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (name.Contains("/"))
                {
                    string path = name.TrimStart('/');
                    if (go.transform.parent == null && path.StartsWith(go.name + "/"))
                    {
                        Transform found = go.transform.Find(path.Substring(go.name.Length + 1));
                        if (found != null && found.gameObject.activeInHierarchy)
                        {
                            return found.gameObject;
                        }
                    }
                }
                else if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }

    public partial class MonoBehaviour
    {
        /// <summary>Brings Awake/OnEnable/OnDisable in line with the object's activity and enabled.</summary>
        internal void SyncState()
        {
            if (IsDestroyed)
            {
                return;
            }
            bool active = owner.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Send("Awake");
                if (IsDestroyed)
                {
                    return;
                }
                active = owner.activeInHierarchy;
            }
            bool shouldRun = active && enabled;
            if (shouldRun != enableSent)
            {
                enableSent = shouldRun;
                if (!active)
                {
                    StopAllCoroutines();
                }
                Send(shouldRun ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
            parentTransform = other.parentTransform;
            children.AddRange(other.children);
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 parentScale = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, parentScale.x), Div(scale.y, parentScale.y), Div(scale.z, parentScale.z));
            }
            gameObject.UpdateActivation();
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            // Scales multiply axis by axis and rotation is ignored, here and in SetParent's scale
            // division, so under a rotated parent with uneven scale the values differ from Unity,
            // whose lossyScale accounts for the rotation.
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(Div(local.x, scale.x), Div(local.y, scale.y), Div(local.z, scale.z));
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
            {
                localRotation = localRotation * turn;
            }
            else
            {
                rotation = turn * rotation;
            }
        }
    }

    /// <summary>
    /// Plain layout: anchors and pivot at the centre, so anchoredPosition is the
    /// local position and rect is centred on it.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
        }
    }
}
