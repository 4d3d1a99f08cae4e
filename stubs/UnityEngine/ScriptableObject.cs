// Stand-in for the Unity engine: ScriptableObject, a data asset (loaded from JSON of its fields by Resources).
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        /// <summary>A new blank instance of the class, its fields at their initial values.</summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)System.Activator.CreateInstance(typeof(T), true); }
    }
}
