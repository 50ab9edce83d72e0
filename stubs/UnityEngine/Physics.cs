// Stand-in for the Unity engine: sphere colliders and raycasts against them.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            var ray = direction.normalized;
            // Only sphere colliders are tested here; Unity's raycast also hits box, capsule and
            // mesh colliders.
            foreach (var sphere in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<SphereCollider>()))
            {
                var toCentre = sphere.transform.position - origin;
                float along = Vector3.Dot(toCentre, ray);
                float inside = sphere.radius * sphere.radius - Vector3.Dot(toCentre, toCentre) + along * along;
                float distance = along - (float)Math.Sqrt(inside);
                if (sphere.enabled && inside >= 0 && distance >= 0 && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo = new RaycastHit { collider = sphere, point = origin + ray * distance };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
