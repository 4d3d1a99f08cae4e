/*
 * Internal helpers through which pool code in this assembly sets and reads a GameObject's active
 * state.
 */
#region using
using UnityEngine;
#endregion

namespace PathologicalGames
{
    public static class PoolManagerUtils
    {
        internal static void SetActive(GameObject obj, bool state)
        {
            obj.SetActive(state);
        }

        /// <summary>
        /// Returns false whenever any parent is inactive, even if the object itself is active.
        /// </summary>
        internal static bool activeInHierarchy(GameObject obj)
        {
            return obj.activeInHierarchy;
        }
    }
}
