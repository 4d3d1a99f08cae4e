// Stand-in for the Unity engine: colliders, layers and physics on a machine with no physics: a ray hits nothing.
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
        /// <summary>There is no physics world: the ray hits nothing.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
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
