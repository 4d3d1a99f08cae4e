// Stand-in for the Unity engine: colliders, layers and the physics scene's raycast against box colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Transform transform { get; set; }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled BoxCollider of an active object on a layer of layerMask that the ray enters within maxDistance; as in Unity, a box the ray starts inside is not hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
            {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                // the ray in the box's own space, where the box spans center +- size / 2 along its axes; a point at
                // distance t along the ray is at t along the mapped direction there
                Matrix4x4 toLocal = box.transform.worldToLocalMatrix;
                Vector3 o = toLocal.MultiplyPoint3x4(ray.origin) - box.center;
                Vector3 d = toLocal.MultiplyPoint3x4(ray.origin + ray.direction) - box.center - o;
                float enter = float.MinValue, exit = float.MaxValue;
                float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, half = { Math.Abs(box.size.x) / 2f, Math.Abs(box.size.y) / 2f, Math.Abs(box.size.z) / 2f };
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    if (ds[i] == 0f)
                    {
                        if (Math.Abs(os[i]) > half[i]) exit = float.MinValue;
                        continue;
                    }
                    float t1 = (-half[i] - os[i]) / ds[i], t2 = (half[i] - os[i]) / ds[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter > exit || enter < 0f || enter > maxDistance || enter >= nearest) continue;
                nearest = enter;
                hitInfo.point = ray.GetPoint(enter);
                hitInfo.transform = box.transform;
            }
            return hitInfo.transform != null;
        }
    }

    public struct LayerMask
    {
        static readonly List<string> sLayers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }

        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }

        /// <summary>The layer's number: the engine's own layers first, then the game's, numbered from 8 as they are first named; -1 when all 32 are taken.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = sLayers.IndexOf(layerName);
            if (i >= 0) return i;
            if (sLayers.Count >= 32) return -1;
            sLayers.Add(layerName);
            return sLayers.Count - 1;
        }
    }
}
