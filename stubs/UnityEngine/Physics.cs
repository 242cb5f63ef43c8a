// Stand-in for the Unity engine: colliders as axis-aligned boxes, rigidbodies, physics queries and
// the navigation agent. No gravity and no collision response.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal virtual Vector3 half => Vector3.zero;
        internal Vector3 min => transform.position - half;
        internal Vector3 max => transform.position + half;

        internal bool Overlaps(Vector3 lo, Vector3 hi) =>
            min.x < hi.x && lo.x < max.x && min.y < hi.y && lo.y < max.y && min.z < hi.z && lo.z < max.z;

        // Slab test: the distance along the ray to where it enters the box.
        internal bool Hit(Ray r, out float near)
        {
            near = 0;
            float far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float o = r.origin[i], d = r.direction[i];
                if (MathF.Abs(d) < 1e-6f)
                {
                    if (o < min[i] || o > max[i]) return false;
                    continue;
                }
                float a = (min[i] - o) / d, b = (max[i] - o) / d;
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// Overlap and ray tests treat the sphere as a cube of side twice the radius, where Unity
        /// tests the sphere itself.
        /// </summary>
        internal override Vector3 half => new(radius, radius, radius);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 half => size / 2;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2;
        internal override Vector3 half => new(radius, height / 2, radius);
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2;
        internal override Vector3 half => new(radius, height / 2, radius);
        /// <summary>
        /// Move shifts the position by the whole motion with no collision or sliding, unlike
        /// Unity's CharacterController.Move.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public enum ForceMode { Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1;
        Vector3 change;

        public void AddForce(Vector3 force, ForceMode mode) => change += mode == ForceMode.Impulse ? force / mass : force;
        public void AddForce(float x, float y, float z, ForceMode mode) => AddForce(new Vector3(x, y, z), mode);

        internal void Step(float dt)
        {
            velocity += change;
            change = Vector3.zero;
            if (!isKinematic) transform.position += velocity * dt;
        }
    }

    public static class Physics
    {
        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            var h = new Vector3(radius, radius, radius);
            return Engine.Colliders(layerMask).Any(c => c.Overlaps(position - h, position + h));
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var c in Engine.Colliders(layerMask))
                if (c.Hit(ray, out float d) && d <= maxDistance && d < best) best = d;
            if (best == float.MaxValue) return false;
            // Only the point is filled in; Unity's RaycastHit also carries the collider, distance
            // and normal.
            hitInfo.point = ray.GetPoint(best);
            return true;
        }
    }

    public class Camera : Behaviour
    {
        // One unit a pixel, no perspective.
        public Ray ScreenPointToRay(Vector3 p) => new(transform.position + transform.right * p.x + transform.up * p.y, transform.forward);
    }
}

namespace UnityEngine.AI
{
    // Goes straight toward its destination, by at most speed x deltaTime a frame, landing on it;
    // it stands once within stoppingDistance.
    public class NavMeshAgent : Behaviour
    {
        public float speed, stoppingDistance;
        public Vector3 velocity;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // Always returns true, where Unity returns false when the destination cannot be
            // requested.
            return true;
        }

        internal void Step(float dt)
        {
            if (destination is not Vector3 to) return;
            var from = transform.position;
            var way = to - from;
            if (way.magnitude > stoppingDistance)
                transform.position = way.magnitude <= speed * dt ? to : from + way.normalized * (speed * dt);
            velocity = dt > 0 ? (transform.position - from) / dt : Vector3.zero;
        }
    }
}
