// Stand-in for FairyGUI's runtime: GObject, GComponent, GTextField and GImage, the objects of a FairyGUI screen; they keep what is set and draw nothing.
using System.Collections.Generic;

namespace FairyGUI
{
    public class GObject
    {
        public string name = "";

        /// <summary>The URL or name of the picture the object shows.</summary>
        public virtual string icon { get; set; }

        public GTextField asTextField { get { return this as GTextField; } }

        public GImage asImage { get { return this as GImage; } }
    }

    public class GComponent : GObject
    {
        readonly List<GObject> mChildren = new List<GObject>();

        /// <summary>The first child of that name, or null.</summary>
        public GObject GetChild(string name)
        {
            foreach (GObject child in mChildren) if (child.name == name) return child;
            return null;
        }
    }

    public class GTextField : GObject
    {
        public string text = "";
    }

    public class GImage : GObject
    {
    }
}
