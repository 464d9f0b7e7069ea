// Engine stand-in: Unity's Physics; keeps gravity, and its raycasts test the ray against the active, enabled
// box, sphere and capsule colliders whose layer is in the mask (a capsule stands along its local y axis
// about its object's origin, Unity's default); other colliders and forces are not simulated. As in Unity, a
// collider holding the ray's origin is not hit.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            // The nearest of all hits.
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (RaycastHit hit in RaycastAll(origin, direction, maxDistance, layerMask))
            {
                if (!found || Vector3.Distance(origin, hit.point) < Vector3.Distance(origin, hitInfo.point))
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 d = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                float t = Distance(c, origin, d);
                if (t >= 0f && t <= maxDistance)
                {
                    hits.Add(new RaycastHit { point = origin + d * t, collider = c });
                }
            }
            return hits.ToArray();
        }

        // How far along the unit direction the ray enters the collider; -1 for a miss.
        private static float Distance(Collider c, Vector3 origin, Vector3 d)
        {
            Transform t = c.transform;
            Vector3 s = t.lossyScale;
            BoxCollider box = c as BoxCollider;
            if (box != null)
            {
                // In the box's local space, where it is axis-aligned (a slab test); the ray's parameter
                // is the same there as in the world.
                Vector3 o = t.InverseTransformPoint(origin);
                Vector3 ld = t.InverseTransformPoint(origin + d) - o;
                Vector3 min = box.center - box.size * 0.5f;
                Vector3 max = box.center + box.size * 0.5f;
                float near = float.NegativeInfinity;
                float far = float.PositiveInfinity;
                bool hit = Slab(o.x, ld.x, min.x, max.x, ref near, ref far)
                    && Slab(o.y, ld.y, min.y, max.y, ref near, ref far)
                    && Slab(o.z, ld.z, min.z, max.z, ref near, ref far);
                return hit && near >= 0f ? near : -1f;
            }
            SphereCollider sphere = c as SphereCollider;
            if (sphere != null)
            {
                float r = sphere.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
                return SphereDistance(origin, d, t.TransformPoint(sphere.center), r);
            }
            CapsuleCollider capsule = c as CapsuleCollider;
            if (capsule != null)
            {
                // The segment between the two cap centres, and the ray against its cylinder and caps.
                float r = capsule.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
                Vector3 axis = t.up * Mathf.Max(capsule.height * Mathf.Abs(s.y) * 0.5f - r, 0f);
                Vector3 a = t.position - axis;
                Vector3 b = t.position + axis;
                Vector3 ab = b - a;
                float along = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(origin - a, ab) / ab.sqrMagnitude) : 0f;
                if ((a + ab * along - origin).sqrMagnitude <= r * r)
                {
                    return -1f;
                }
                float best = Nearest(SphereDistance(origin, d, a, r), SphereDistance(origin, d, b, r));
                Vector3 n = ab.normalized;
                Vector3 dp = d - n * Vector3.Dot(d, n);
                Vector3 op = origin - a - n * Vector3.Dot(origin - a, n);
                float qa = dp.sqrMagnitude;
                float qb = Vector3.Dot(op, dp);
                float h = qb * qb - qa * (op.sqrMagnitude - r * r);
                if (qa > 1e-9f && h >= 0f)
                {
                    float tc = (-qb - Mathf.Sqrt(h)) / qa;
                    float y = Vector3.Dot(origin + d * tc - a, n);
                    if (tc >= 0f && y >= 0f && y * y <= ab.sqrMagnitude)
                    {
                        best = Nearest(best, tc);
                    }
                }
                return best;
            }
            return -1f;
        }

        // Narrows [near, far] to where the ray is between the two planes of one axis; false once it is empty.
        private static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Mathf.Abs(d) < 1e-9f)
            {
                return o >= min && o <= max;
            }
            float t1 = (min - o) / d;
            float t2 = (max - o) / d;
            near = Mathf.Max(near, Mathf.Min(t1, t2));
            far = Mathf.Min(far, Mathf.Max(t1, t2));
            return near <= far;
        }

        private static float SphereDistance(Vector3 origin, Vector3 d, Vector3 centre, float r)
        {
            Vector3 oc = origin - centre;
            float b = Vector3.Dot(oc, d);
            float c = oc.sqrMagnitude - r * r;
            float h = b * b - c;
            if (c < 0f || h < 0f)
            {
                return -1f;
            }
            float t = -b - Mathf.Sqrt(h);
            return t >= 0f ? t : -1f;
        }

        private static float Nearest(float t1, float t2)
        {
            return t1 < 0f ? t2 : t2 < 0f ? t1 : Mathf.Min(t1, t2);
        }
    }
}
