// Stand-in for Unity's physics (Rigidbody, Collider, Collision, Physics.OverlapSphere, ForceMode, RigidbodyConstraints): no simulation; bodies hold their values, the engine's OnCollision*/OnTrigger* callbacks are called by a test or a run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = FreezePositionX | FreezePositionY | FreezePositionZ,
        FreezeRotation = FreezeRotationX | FreezeRotationY | FreezeRotationZ
    }

    /// <summary>A body that holds its values. Forces go to the physics solver, which is not here: they change nothing, and the body only wakes up.</summary>
    public class Rigidbody : Component
    {
        [SerializeField] float m_Mass = 1f;
        [SerializeField] bool m_IsKinematic;
        [SerializeField] RigidbodyConstraints m_Constraints;
        Vector3 m_Velocity;
        bool m_Sleeping;

        public Vector3 velocity { get => m_Velocity; set { m_Velocity = value; m_Sleeping = false; } }
        public float mass { get => m_Mass; set => m_Mass = value; }
        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
        public RigidbodyConstraints constraints { get => m_Constraints; set => m_Constraints = value; }

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode) => WakeUp();
        public void AddTorque(Vector3 torque) => WakeUp();
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode) => WakeUp();

        public void Sleep() { m_Sleeping = true; m_Velocity = Vector3.zero; }
        public void WakeUp() => m_Sleeping = false;
        public bool IsSleeping() => m_Sleeping;
    }

    /// <summary>A collider: its shape is the unit box of its transform (the default box collider), placed and scaled as the transform is.</summary>
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        /// <summary>The point of the collider's box nearest to the given point.</summary>
        internal Vector3 ClosestPoint(Vector3 point)
        {
            var local = transform.InverseTransformPoint(point);
            var clamped = new Vector3(Mathf.Clamp(local.x, -0.5f, 0.5f), Mathf.Clamp(local.y, -0.5f, 0.5f), Mathf.Clamp(local.z, -0.5f, 0.5f));
            return transform.TransformPoint(clamped);
        }
    }

    /// <summary>What OnCollisionEnter/Stay/Exit receive, made by the caller as the engine would: the other collider and the relative speed. Its object is the other collider's body, as in Unity (the collider's own object when it has none).</summary>
    public class Collision
    {
        readonly Rigidbody m_Body;

        public Collision(Collider collider, Vector3 relativeVelocity)
        {
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
            m_Body = collider == null ? null : collider.GetComponentInParent<Rigidbody>();
        }
        public Collider collider { get; }
        public Vector3 relativeVelocity { get; }
        public Transform transform => m_Body != null ? m_Body.transform : collider?.transform;
        public GameObject gameObject => m_Body != null ? m_Body.gameObject : collider?.gameObject;
    }

    public static class Physics
    {
        /// <summary>The enabled colliders on active objects whose box touches the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var hits = new List<Collider>();
            foreach (var go in GameObject.AllInScenes())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.GetComponents<Collider>())
                    if (c.enabled && (c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius) hits.Add(c);
            }
            return hits.ToArray();
        }
    }
}
