// Stand-in for the Unity engine: ScriptableObject, a data asset (loaded from JSON of its fields by Resources).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        /// <summary>A new asset of type T holding its fields' initial values.</summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }
}
