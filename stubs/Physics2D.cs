// Stand-in for the Unity engine's 2D physics (UnityEngine.Physics2D, Rigidbody2D, colliders, joints,
// effectors): only what src/ calls. Plain physics: bodies move by their velocity, overlapping collider
// bounds raise the trigger and collision messages; there is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public enum RigidbodyInterpolation2D
    {
        None = 0,
        Interpolate = 1,
        Extrapolate = 2
    }

    public sealed class Rigidbody2D : Component
    {
        private RigidbodyType2D type = RigidbodyType2D.Dynamic;
        private float bodyMass = 1f;
        [NonSerialized] private Vector2 linearVelocity;
        [NonSerialized] private float spin;
        [NonSerialized] private Vector2 pendingForce;
        [NonSerialized] private float pendingTorque;
        [NonSerialized] private Vector2? moveTarget;
        [NonSerialized] private bool sleeping;

        public float gravityScale = 1f;
        public bool useAutoMass;
        /// <summary>
        /// Kept but never read. The transform moves only inside Step, whereas Unity smooths the
        /// drawn position between physics steps when interpolation is set.
        /// </summary>
        public RigidbodyInterpolation2D interpolation;

        public RigidbodyType2D bodyType
        {
            get { return type; }
            set
            {
                type = value;
                sleeping = false;
                if (value == RigidbodyType2D.Static)
                {
                    linearVelocity = Vector2.zero;
                    spin = 0f;
                }
            }
        }

        public bool isKinematic
        {
            get { return type == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        /// <summary>Linear velocity in units per second; a non-zero value wakes the body.</summary>
        public Vector2 velocity
        {
            get { return linearVelocity; }
            set
            {
                linearVelocity = value;
                if (value.sqrMagnitude > 0f)
                {
                    sleeping = false;
                }
            }
        }

        /// <summary>Degrees per second, counter-clockwise; a non-zero value wakes the body.</summary>
        public float angularVelocity
        {
            get { return spin; }
            set
            {
                spin = value;
                if (value != 0f)
                {
                    sleeping = false;
                }
            }
        }

        /// <summary>With useAutoMass: the area of the attached colliders (density 1).</summary>
        public float mass
        {
            get { return useAutoMass ? AttachedColliders().Sum(c => c.Area) : bodyMass; }
            set { bodyMass = value; }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (type != RigidbodyType2D.Dynamic)
            {
                return;
            }
            sleeping = false;
            if (mode == ForceMode2D.Impulse)
            {
                linearVelocity += force / mass;
            }
            else
            {
                pendingForce += force;
            }
        }

        /// <summary>Also turns the body about its position by the force's moment.</summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            if (type != RigidbodyType2D.Dynamic)
            {
                return;
            }
            AddForce(force, mode);
            Vector2 arm = position - (Vector2)transform.position;
            float torque = arm.x * force.y - arm.y * force.x;
            if (mode == ForceMode2D.Impulse)
            {
                float inertia = Inertia();
                if (inertia > 0f)
                {
                    spin += torque / inertia * Mathf.Rad2Deg;
                }
            }
            else
            {
                pendingTorque += torque;
            }
        }

        /// <summary>The body goes there in the next physics step.</summary>
        public void MovePosition(Vector2 position)
        {
            moveTarget = position;
            sleeping = false;
        }

        /// <summary>Stops the body until something moves it again.</summary>
        public void Sleep()
        {
            sleeping = true;
            linearVelocity = Vector2.zero;
            spin = 0f;
            pendingForce = Vector2.zero;
            pendingTorque = 0f;
        }

        internal IEnumerable<Collider2D> AttachedColliders()
        {
            return GetComponentsInChildren<Collider2D>().Where(c => c.enabled && c.attachedRigidbody == this);
        }

        /// <summary>About the body's position, from the box around its colliders.</summary>
        private float Inertia()
        {
            Collider2D[] colliders = AttachedColliders().ToArray();
            if (colliders.Length == 0)
            {
                return 0f;
            }
            Bounds all = colliders[0].bounds;
            foreach (Collider2D c in colliders.Skip(1))
            {
                Bounds b = c.bounds;
                all.Encapsulate(b.min);
                all.Encapsulate(b.max);
            }
            Vector2 size = all.size;
            Vector2 offset = all.center - transform.position;
            // The inertia is taken from the box around the colliders, as for a solid rectangle
            // (m(w² + h²) / 12) moved out by its offset, while Unity uses each collider's true
            // shape. For a circle of radius 0.5 and mass 1 this gives (1 + 1) / 12 = 1/6, where
            // Unity's disk gives m r² / 2 = 1/8.
            return mass * ((size.x * size.x + size.y * size.y) / 12f + offset.sqrMagnitude);
        }

        internal void Integrate(float dt)
        {
            Vector2 force = pendingForce;
            float torque = pendingTorque;
            pendingForce = Vector2.zero;
            pendingTorque = 0f;
            if (type == RigidbodyType2D.Static || sleeping)
            {
                moveTarget = null;
                return;
            }
            // No linear or angular drag is applied, and a body never falls asleep by itself. Unity
            // slows bodies by their drag (angular drag is 0.05 by default) and puts them to sleep
            // once they are at rest. Here a spin that is set once keeps going, and only Sleep
            // stops a body.
            if (type == RigidbodyType2D.Dynamic)
            {
                // The engine keeps a mass of at least 0.0001 (an auto mass with no collider yet).
                linearVelocity += (Physics2D.gravity * gravityScale + force / Mathf.Max(mass, 0.0001f)) * dt;
                float inertia = torque != 0f ? Inertia() : 0f;
                if (inertia > 0f)
                {
                    spin += torque / inertia * Mathf.Rad2Deg * dt;
                }
            }
            Vector3 pos = transform.position;
            if (moveTarget.HasValue)
            {
                pos = new Vector3(moveTarget.Value.x, moveTarget.Value.y, pos.z);
                moveTarget = null;
            }
            else
            {
                pos += (Vector3)(linearVelocity * dt);
            }
            transform.position = pos;
            if (spin != 0f)
            {
                transform.rotation = Quaternion.Euler(0f, 0f, spin * dt) * transform.rotation;
            }
        }
    }

    /// <summary>The base of the colliders: abstract, as in the engine, so it cannot be added itself.</summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>The body on this object or the nearest parent.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        /// <summary>World-space box around the shape.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3[] corners = WorldPoints();
                var b = new Bounds(corners[0], Vector3.zero);
                foreach (Vector3 p in corners.Skip(1))
                {
                    b.Encapsulate(p);
                }
                return b;
            }
        }

        internal virtual Vector3[] WorldPoints()
        {
            return new[] { ToWorld(Vector2.zero) };
        }

        /// <summary>World-space area, for auto mass.</summary>
        internal virtual float Area
        {
            get { return 0f; }
        }

        internal float ScaleArea
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return Mathf.Abs(s.x * s.y);
            }
        }

        /// <summary>A point of the shape (before offset) in world space.</summary>
        internal Vector3 ToWorld(Vector2 p)
        {
            return transform.TransformPoint(p + offset);
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector3[] WorldPoints()
        {
            float x = size.x / 2f, y = size.y / 2f;
            return new[] { ToWorld(new Vector2(-x, -y)), ToWorld(new Vector2(x, -y)), ToWorld(new Vector2(x, y)), ToWorld(new Vector2(-x, y)) };
        }

        internal override float Area
        {
            get { return Mathf.Abs(size.x * size.y) * ScaleArea; }
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        private float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }

        internal override Vector3[] WorldPoints()
        {
            Vector3 c = ToWorld(Vector2.zero);
            float r = WorldRadius;
            return new[] { c + new Vector3(-r, -r, 0f), c + new Vector3(r, r, 0f) };
        }

        internal override float Area
        {
            get { return Mathf.PI * WorldRadius * WorldRadius; }
        }
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        private Vector2[] path = new Vector2[0];

        /// <summary>Local outline; reading or writing copies the array.</summary>
        public Vector2[] points
        {
            get { return (Vector2[])path.Clone(); }
            set { path = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        internal override Vector3[] WorldPoints()
        {
            return path.Length == 0 ? base.WorldPoints() : path.Select(p => ToWorld(p)).ToArray();
        }

        /// <summary>Shoelace area of the outline, scaled.</summary>
        internal override float Area
        {
            get
            {
                float twice = 0f;
                for (int i = 0; i < path.Length; i++)
                {
                    Vector2 a = path[i], b = path[(i + 1) % path.Length];
                    twice += a.x * b.y - b.x * a.y;
                }
                return Mathf.Abs(twice) / 2f * ScaleArea;
            }
        }
    }

    /// <summary>What a collision message tells each side about the other.</summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public Rigidbody2D otherRigidbody { get; internal set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    /// <summary>Kept as data only: the stand-in does not solve joints.</summary>
    public sealed class HingeJoint2D : Joint2D
    {
        public Vector2 connectedAnchor;
    }

    public class Effector2D : Behaviour
    {
    }

    /// <summary>Kept as data only: the stand-in applies no buoyancy.</summary>
    public sealed class BuoyancyEffector2D : Effector2D
    {
    }

    public static class Physics2D
    {
        private static readonly Vector2 defaultGravity = new Vector2(0f, -9.81f);
        private static Dictionary<(int, int), Contact> contacts = new Dictionary<(int, int), Contact>();

        public static Vector2 gravity { get; set; } = defaultGravity;

        private sealed class Contact
        {
            public Collider2D a;
            public Collider2D b;
            public Rigidbody2D bodyA;
            public Rigidbody2D bodyB;
            public bool trigger;
        }

        /// <summary>One fixed step: move the bodies, then send the overlap messages.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.Integrate(dt);
            }
            var current = new Dictionary<(int, int), Contact>();
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
            Bounds[] bounds = colliders.Select(c => c.bounds).ToArray();
            Rigidbody2D[] bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!Interacts(bodies[i], bodies[j], trigger) || !Overlap(bounds[i], bounds[j]))
                    {
                        continue;
                    }
                    current[Key(a, b)] = new Contact { a = a, b = b, bodyA = bodies[i], bodyB = bodies[j], trigger = trigger };
                }
            }
            Dictionary<(int, int), Contact> previous = contacts;
            contacts = current;
            foreach (KeyValuePair<(int, int), Contact> old in previous)
            {
                if (!current.ContainsKey(old.Key) && Live(old.Value.a) && Live(old.Value.b))
                {
                    Send(old.Value, old.Value.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
                }
            }
            foreach (KeyValuePair<(int, int), Contact> pair in current)
            {
                string phase = previous.ContainsKey(pair.Key) ? "Stay2D" : "Enter2D";
                Send(pair.Value, (pair.Value.trigger ? "OnTrigger" : "OnCollision") + phase);
            }
        }

        internal static void Reset()
        {
            contacts.Clear();
            gravity = defaultGravity;
        }

        /// <summary>
        /// As in the engine: two colliders of one body never meet; a trigger needs a moving
        /// (dynamic or kinematic) body on one side, a collision a dynamic one.
        /// </summary>
        private static bool Interacts(Rigidbody2D a, Rigidbody2D b, bool trigger)
        {
            if (ReferenceEquals(a, b))
            {
                return false;
            }
            RigidbodyType2D ta = a == null ? RigidbodyType2D.Static : a.bodyType;
            RigidbodyType2D tb = b == null ? RigidbodyType2D.Static : b.bodyType;
            if (trigger)
            {
                return ta != RigidbodyType2D.Static || tb != RigidbodyType2D.Static;
            }
            return ta == RigidbodyType2D.Dynamic || tb == RigidbodyType2D.Dynamic;
        }

        private static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            // Only the axis-aligned boxes around the colliders are compared, while Unity tests the
            // shapes themselves. Two circles whose boxes overlap only at the corners, or a rotated
            // box whose box reaches another collider, report a contact here where Unity reports
            // none.
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y;
        }

        private static (int, int) Key(Collider2D a, Collider2D b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x, y) : (y, x);
        }

        private static bool Live(Collider2D c)
        {
            return c && c.isActiveAndEnabled;
        }

        private static void Send(Contact c, string message)
        {
            if (c.trigger)
            {
                SendTo(c.a, c.bodyA, message, c.b);
                SendTo(c.b, c.bodyB, message, c.a);
            }
            else
            {
                SendTo(c.a, c.bodyA, message, new Collision2D { collider = c.b, otherCollider = c.a, rigidbody = c.bodyB, otherRigidbody = c.bodyA });
                SendTo(c.b, c.bodyB, message, new Collision2D { collider = c.a, otherCollider = c.b, rigidbody = c.bodyA, otherRigidbody = c.bodyB });
            }
        }

        /// <summary>To the collider's object, and to its body's object when that is a parent.</summary>
        private static void SendTo(Collider2D self, Rigidbody2D body, string message, object arg)
        {
            if (!self)
            {
                return;
            }
            self.gameObject.SendEngineMessage(message, arg);
            if (body && body.gameObject != self.gameObject)
            {
                body.gameObject.SendEngineMessage(message, arg);
            }
        }
    }
}
