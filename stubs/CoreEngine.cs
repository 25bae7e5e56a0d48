// Stand-in for the Unity engine's player loop: the host's one entry, Engine.RunFrames, runs frames
// of a fixed 1/60 s (Start, FixedUpdate and physics, mouse messages, Update, Invoke and coroutines,
// tweens, LateUpdate, OnGUI, end-of-frame destroys), and copies objects for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame advances time by exactly this, whatever real time passes, while Unity's frame
        /// time follows the real frame rate.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> Invokes = new List<PendingInvoke>();
        private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        private static float fixedTimeLeft;

        internal class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        /// <summary>Runs that many frames, with the input set before the call.</summary>
        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        /// <summary>Destroys every object, kept or not, and sets time, input, tweens and the other stand-ins back.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects.Where(o => o.transform.parent == null).ToList())
            {
                DestroyNow(go);
            }
            Objects.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            destroys.Clear();
            fixedTimeLeft = 0f;
            Time.Reset();
            Screen.SetResolution(1080, 1920, false);
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.DeleteAll();
            SceneManagement.SceneManager.Reset();
            DG.Tweening.DOTween.Reset();
            Physics2D.Reset();
            Purchasing.UnityPurchasing.Reset();
            Ads.RewardedVideo.Reset();
        }

        /// <summary>True while a frame runs: a scene load asked for then waits for the frame's end.</summary>
        internal static bool InFrame { get; private set; }

        private static void RunFrame()
        {
            InFrame = true;
            Time.Advance(FrameTime);
            SendStart();
            fixedTimeLeft += Time.deltaTime;
            while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                SendToAll("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            SendMouseDown();
            SendStart();
            SendToAll("Update");
            RunInvokes();
            RunCoroutines();
            DG.Tweening.DOTween.Step(Time.deltaTime);
            SendToAll("LateUpdate");
            // OnGUI runs once per frame here, while Unity calls it at least twice per frame, for
            // its layout and repaint events, and again for input events.
            SendToAll("OnGUI");
            RunDestroys();
            InFrame = false;
            SceneManagement.SceneManager.LoadPending();
            Input.EndFrame();
        }

        private static IEnumerable<MonoBehaviour> RunningScripts()
        {
            foreach (GameObject go in Objects.ToList())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (MonoBehaviour mono in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!mono.IsDestroyed && mono.enableSent)
                    {
                        yield return mono;
                    }
                }
            }
        }

        private static void SendStart()
        {
            foreach (MonoBehaviour mono in RunningScripts().Where(m => !m.started).ToList())
            {
                if (!mono.started && mono.enableSent && !mono.IsDestroyed)
                {
                    mono.started = true;
                    mono.Send("Start");
                }
            }
        }

        private static void SendToAll(string message)
        {
            foreach (MonoBehaviour mono in RunningScripts().ToList())
            {
                if (mono.started && mono.enableSent && !mono.IsDestroyed && mono.HasMessage(message))
                {
                    mono.Send(message);
                }
            }
        }

        /// <summary>OnMouseDown goes to the objects whose colliders lie under the pointer.</summary>
        private static void SendMouseDown()
        {
            Camera camera = Camera.main;
            if (!Input.GetMouseButtonDown(0) || camera == null)
            {
                return;
            }
            Vector3 point = camera.ScreenToWorldPoint(Input.mousePosition);
            // Every enabled collider whose bounds box holds the point gets OnMouseDown,
            // overlapping ones included, and the test uses the axis-aligned box, not the shape;
            // Unity raycasts instead and sends it only to the first hit.
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
            {
                Bounds bounds = collider.bounds;
                if (collider.enabled && bounds.Contains(new Vector3(point.x, point.y, bounds.center.z)))
                {
                    collider.gameObject.SendEngineMessage("OnMouseDown");
                }
            }
        }

        private static void RunInvokes()
        {
            foreach (PendingInvoke due in Invokes.Where(i => i.at <= Time.time + 1e-5f).OrderBy(i => i.at).ToList())
            {
                Invokes.Remove(due);
                if (!due.owner.IsDestroyed)
                {
                    due.owner.Send(due.method);
                }
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine coroutine in Coroutines.ToList())
            {
                if (coroutine.done || coroutine.owner.IsDestroyed || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    Coroutines.Remove(coroutine);
                }
                else if (coroutine.startFrame != Time.frameCount && !coroutine.Step())
                {
                    Coroutines.Remove(coroutine);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, at));
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> due in destroys.Where(d => d.Value <= Time.time + 1e-5f).ToList())
            {
                destroys.Remove(due);
                if (due.Key)
                {
                    DestroyNow(due.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                SendDestroyMessages(go);
                go.transform.parent?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour mono)
                {
                    SendDestroyMessages(mono);
                }
                component.destroyed = true;
                component.owner.components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void SendDestroyMessages(GameObject go)
        {
            foreach (MonoBehaviour mono in go.components.OfType<MonoBehaviour>().ToList())
            {
                SendDestroyMessages(mono);
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                SendDestroyMessages(child.gameObject);
            }
        }

        private static void SendDestroyMessages(MonoBehaviour mono)
        {
            if (mono.enableSent)
            {
                mono.enableSent = false;
                mono.Send("OnDisable");
            }
            if (mono.awoken)
            {
                mono.awoken = false;
                mono.Send("OnDestroy");
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
            {
                MarkDestroyed(child.gameObject);
            }
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            go.destroyed = true;
            Objects.Remove(go);
        }

        /// <summary>
        /// Instantiate: a GameObject or component copies its whole tree, references inside the tree
        /// pointing at the copies; any other object is copied alone.
        /// </summary>
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(source, map);
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                c.OnAdded();
            }
            root.name = source.name + "(Clone)";
            if (parent != null)
            {
                root.transform.SetParent(parent, worldPositionStays);
            }
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            root.UpdateActivation();
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, true, source.transform is RectTransform);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.selfActive = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                component.owner = copy;
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = CopyTree(child.gameObject, map).transform;
                childCopy.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        /// <summary>
        /// Copies what the engine serializes: every field of its own components, the public and
        /// [SerializeField] fields of scripts; never [NonSerialized] or readonly ones.
        /// </summary>
        private static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsNotSerialized || field.IsInitOnly)
                    {
                        continue;
                    }
                    // Any [Serializable] class passes here, so a public Dictionary field or a
                    // nested array or list is copied into the clone; Unity does not serialize
                    // those, so its clone keeps what the constructor gave that field.
                    if (!engineType && !((field.IsPublic || field.IsDefined(typeof(SerializeField), true)) && IsSerializable(field.FieldType)))
                    {
                        continue;
                    }
                    field.SetValue(target, CopyValue(field.GetValue(source), map));
                }
            }
        }

        private static bool IsSerializable(Type type)
        {
            if (type.IsArray)
            {
                return IsSerializable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(type.GetGenericArguments()[0]);
            }
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || (type.IsClass && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type));
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            // A null reference stays null, even in a serialized field of a custom [Serializable]
            // class, which Unity's serializer fills with a new instance instead.
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate)
            {
                return value;
            }
            object mapped;
            if (value is Object)
            {
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (value is IDictionary dictionary)
            {
                var copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry entry in dictionary)
                {
                    copy[entry.Key] = CopyValue(entry.Value, map);
                }
                return copy;
            }
            if (value.GetType().IsSerializable)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
                ConstructorInfo ctor = value.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor != null)
                {
                    copy = ctor.Invoke(null);
                }
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
