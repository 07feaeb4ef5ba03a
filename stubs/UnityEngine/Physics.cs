// Stand-in for the Unity engine (not the engine): box colliders around their objects, rays, spheres,
// the camera and the character controller, as far as the scripts call them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }

    public class Collider : Component
    {
    }

    // An axis-aligned box around its object's position.
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal Vector3 min => transform.position - size / 2f;
        internal Vector3 max => transform.position + size / 2f;
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            velocity += force / mass;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;

        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.GetComponentInParent<Rigidbody>();
    }

    public static class Physics
    {
        internal static IEnumerable<BoxCollider> Boxes(int layerMask) => Engine.objects
            .Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
            .SelectMany(o => o.components.OfType<BoxCollider>());

        // The nearest box that the ray enters within the distance; a box around the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (BoxCollider box in Boxes(layerMask))
            {
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                Vector3 normal = Vector3.zero;
                for (int i = 0; i < 3; i++)
                {
                    float o = origin[i], d = direction[i], low = box.min[i], high = box.max[i];
                    if (d == 0)
                    {
                        enter = o < low || o > high ? float.PositiveInfinity : enter;
                        continue;
                    }
                    float toLow = (low - o) / d, toHigh = (high - o) / d, near = Math.Min(toLow, toHigh);
                    exit = Math.Min(exit, Math.Max(toLow, toHigh));
                    if (near > enter)
                    {
                        enter = near;
                        normal = new Vector3(i == 0 ? -Math.Sign(d) : 0, i == 1 ? -Math.Sign(d) : 0, i == 2 ? -Math.Sign(d) : 0);
                    }
                }
                if (enter >= 0 && enter <= exit && enter <= maxDistance && (hitInfo.collider == null || enter < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = box, point = origin + direction * enter, normal = normal, distance = enter };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) => Boxes(layerMask).Any(box =>
        {
            Vector3 min = box.min, max = box.max;
            Vector3 nearest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
            return Vector3.Distance(position, nearest) <= radius;
        });
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        // Every script asks for the centre of the view: the ray goes along the camera's forward.
        public Ray ViewportPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
    }

    // A capsule of the given height centred on its object; it does not collide sideways.
    public class CharacterController : Component
    {
        public float height = 2f;

        // Moves the object, stopping it on top of a box below it.
        public void Move(Vector3 motion)
        {
            Vector3 next = transform.position + motion;
            foreach (BoxCollider box in Physics.Boxes(-1))
            {
                Vector3 min = box.min, max = box.max;
                bool over = next.x >= min.x && next.x <= max.x && next.z >= min.z && next.z <= max.z;
                if (over && transform.position.y >= max.y && next.y - height / 2f < max.y)
                {
                    next.y = max.y + height / 2f;
                }
            }
            transform.position = next;
        }
    }
}
