// Stand-in for the Unity player: the game's scenes as names, each with its root objects and the classes on them.
using System.Collections.Generic;

namespace Player
{
    public static class Scenes
    {
        /// <summary>A root object of a scene: its name and the classes (full names) put on it.</summary>
        public class Root
        {
            public string name;
            public string[] classes;

            public Root(string name, params string[] classes) { this.name = name; this.classes = classes; }
        }

        /// <summary>The scenes in build order; index 0 is the boot scene.</summary>
        public static readonly List<KeyValuePair<string, Root[]>> All = new List<KeyValuePair<string, Root[]>>
        {
            new KeyValuePair<string, Root[]>("Gateway", new[] { new Root("LuaGateway", "LuaFramework.LuaGateway") }),
        };
    }
}
