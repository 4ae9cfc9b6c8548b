// Stand-in for the Unity engine: plain physics. Velocities integrate in fixed steps, forces change velocity;
// no gravity, no collision response. Overlaps that begin send OnTriggerEnter / OnCollisionEnter once per contact.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic, useGravity = true, detectCollisions = true, freezeRotation;
        public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
        public RigidbodyConstraints constraints;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            float step = Time.fixedDeltaTime;
            // The velocity changes here at once, while Unity stores the force and applies it in
            // the next physics step; Force mode still divides by mass and scales by
            // fixedDeltaTime, so a force of 10 on mass 2 adds 0.1 per call.
            velocity += mode == ForceMode.Force ? force * (step / mass) : mode == ForceMode.Acceleration ? force * step : mode == ForceMode.Impulse ? force / mass : force;
        }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
        public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeTorque(new Vector3(x, y, z), mode); }
        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic) return;
            // Acceleration mode falls into the last branch and adds the torque unscaled, and the
            // other modes divide by mass; Unity scales Acceleration by the step and uses the
            // inertia tensor rather than mass.
            angularVelocity += mode == ForceMode.Force ? torque * (Time.fixedDeltaTime / mass) : mode == ForceMode.Impulse ? torque / mass : torque;
        }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.rotation * torque, mode); }
        /// <summary>
        /// Sets the transform at once, whereas Unity moves the body to the new position during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void Sleep() { velocity = angularVelocity = Vector3.zero; }

        internal void Integrate(float step)
        {
            // No gravity is ever applied here, even when useGravity is true, unlike Unity.
            if (isKinematic) return;
            var v = velocity;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            if (drag > 0) velocity *= Mathf.Clamp01(1 - drag * step);
            transform.position += v * step;
            var w = angularVelocity;
            if ((constraints & RigidbodyConstraints.FreezeRotation) == 0 && !freezeRotation && w != Vector3.zero)
                transform.rotation = Quaternion.Euler(w * (step * Mathf.Rad2Deg)) * transform.rotation;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f, mass = 1f;
        public bool isKinematic;
        public void AddForce(Vector2 force) { if (!isKinematic) velocity += force * (Time.fixedDeltaTime / mass); }
        /// <summary>
        /// Uses the x and y of Physics.gravity, while Unity's 2D bodies fall by Physics2D.gravity.
        /// </summary>
        internal void Integrate(float step) { if (!isKinematic) { velocity += (Vector2)Physics.gravity * (gravityScale * step); transform.position += (Vector3)(velocity * step); } }
    }

    public class Collider : Component
    {
        internal bool enabledFlag = true;
        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, size = LocalSize;
                // The box comes from position and lossy scale only, so rotation is ignored, and
                // spheres and capsules are treated as boxes; Unity's bounds enclose the rotated
                // shape.
                return new Bounds(transform.TransformPoint(LocalCenter), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)));
            }
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }
    public class SphereCollider : Collider
    {
        public Vector3 center; public float radius = 0.5f;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return Vector3.one * (radius * 2); } }
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center; public float radius = 0.5f, height = 2f; public int direction = 1;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize
        {
            get { float d = radius * 2, h = Math.Max(height, d); return new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d); }
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Intersects(Bounds b)
        {
            return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        }
        public bool Contains(Vector3 p) { return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z; }
    }

    public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }
    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    /// <summary>
    /// Joints and Cloth only hold values; Step reads none of them, whereas Unity's joints constrain
    /// the bodies.
    /// </summary>
    public class Joint : Component { public Rigidbody connectedBody; public float breakTorque = float.PositiveInfinity; }
    public struct SoftJointLimit { public float limit, bounciness, contactDistance; }
    public class CharacterJoint : Joint { public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit, swing2Limit; }
    public class FixedJoint : Joint { }
    public class Cloth : Component { }

    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        public static void SetName(int layer, string name) { names[layer] = name; }
        public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly bool[,] ignoredLayers = new bool[32, 32]; // the project's layer collision matrix
        internal static void Reset() { contacts = new HashSet<(Collider, Collider)>(); Array.Clear(ignoredLayers); }

        static IEnumerable<Collider> Live(IEnumerable<GameObject> objects)
        {
            return objects.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabledFlag && !c.destroyed);
        }
        internal static void Step(float step, List<GameObject> active)
        {
            foreach (var rb in active.SelectMany(g => g.components.OfType<Rigidbody>()).ToArray()) if (!rb.destroyed) rb.Integrate(step);
            foreach (var rb in active.SelectMany(g => g.components.OfType<Rigidbody2D>()).ToArray()) if (!rb.destroyed) rb.Integrate(step);
            var all = Live(active).Select(c => (c, c.attachedRigidbody, c.bounds)).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            foreach (var a in all)
            {
                if (a.Item2 == null) continue;
                foreach (var b in all)
                {
                    if (a.c == b.c || (b.Item2 != null && b.Item2 == a.Item2) || (b.Item2 != null && b.c.GetInstanceID() < a.c.GetInstanceID())) continue;
                    if (ignoredLayers[a.c.gameObject.layer, b.c.gameObject.layer]) continue;
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    var key = a.c.GetInstanceID() < b.c.GetInstanceID() ? (a.c, b.c) : (b.c, a.c);
                    now.Add(key);
                    if (!contacts.Contains(key)) entered.Add(key);
                }
            }
            contacts = now;
            foreach (var (a, b) in entered)
            {
                if (a.destroyed || b.destroyed || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                if (a.isTrigger || b.isTrigger) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
                else
                {
                    Vector3 rel = (a.attachedRigidbody?.velocity ?? Vector3.zero) - (b.attachedRigidbody?.velocity ?? Vector3.zero);
                    Send(a, "OnCollisionEnter", Hit(b, a, rel));
                    Send(b, "OnCollisionEnter", Hit(a, b, rel));
                }
            }
        }
        static Collision Hit(Collider other, Collider self, Vector3 rel)
        {
            // The single contact point is the other collider's bounds centre, not a point on the
            // touching surfaces as in Unity.
            return new Collision { collider = other, relativeVelocity = rel, contacts = new[] { new ContactPoint { point = other.bounds.center, normal = (self.bounds.center - other.bounds.center).normalized, thisCollider = self, otherCollider = other } } };
        }
        static void Send(Collider target, string message, object arg)
        {
            var go = target.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            var rb = target.attachedRigidbody;
            if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, -1); }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            // The sphere is tested as a cube of side 2r, so colliders near its corners are
            // returned, which Unity's true sphere test would leave out.
            var sphere = new Bounds(position, Vector3.one * (radius * 2));
            return Live(Engine.SceneObjects().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)).Where(c => c.bounds.Intersects(sphere)).ToArray();
        }
        public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { ignoredLayers[a, b] = ignoredLayers[b, a] = ignore; }
    }
}
