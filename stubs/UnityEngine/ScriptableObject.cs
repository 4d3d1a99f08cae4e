// Stand-in for the Unity engine: ScriptableObject, a data asset (loaded from JSON of its fields by Resources).
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
