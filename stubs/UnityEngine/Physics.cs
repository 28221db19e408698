// Stand-in for Unity: box colliders with trigger messages (sent by Engine), the raycast and the camera's ray.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;

        internal abstract void Bounds(out Vector3 min, out Vector3 max);

        internal bool Overlaps(Collider other)
        {
            Bounds(out Vector3 min, out Vector3 max);
            other.Bounds(out Vector3 otherMin, out Vector3 otherMax);
            for (int i = 0; i < 3; i++)
                if (min[i] >= otherMax[i] || otherMin[i] >= max[i]) return false;
            return true;
        }
    }

    /// <summary>An axis-aligned box in world space, scaled by its transform.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Ignores the transform's rotation and keeps the box axis-aligned, unlike Unity, where a
        /// box collider turns with its transform.
        /// </summary>
        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale, middle = transform.position + Vector3.Scale(scale, center), scaled = Vector3.Scale(scale, size);
            Vector3 half = new Vector3(Math.Abs(scaled.x), Math.Abs(scaled.y), Math.Abs(scaled.z)) / 2;
            min = middle - half;
            max = middle + half;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest non-trigger collider that the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float nearest = maxDistance;
            // Skips trigger colliders in every query, unlike Unity, whose default query hits
            // triggers unless queriesHitTriggers is turned off.
            foreach (Collider collider in Object.FindObjectsOfType<Collider>().Where(c => !c.isTrigger))
            {
                collider.Bounds(out Vector3 min, out Vector3 max);
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float t1 = (min[i] - ray.origin[i]) / ray.direction[i], t2 = (max[i] - ray.origin[i]) / ray.direction[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hit = new RaycastHit { point = ray.origin + ray.direction * enter, collider = collider };
                }
            }
            return hit.collider != null;
        }
    }

    public class Camera : Component
    {
        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>A perspective ray from the camera, 60 degrees of vertical field of view, through the pixel.</summary>
        public Ray ScreenPointToRay(Vector3 pixel)
        {
            // Uses a fixed 60 degree vertical field of view, unlike Unity, which reads the
            // camera's fieldOfView.
            float tan = MathF.Tan(30 * Mathf.Deg2Rad);
            var local = new Vector3((pixel.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height, (pixel.y / Screen.height * 2 - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
