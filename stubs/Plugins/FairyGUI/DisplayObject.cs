// Stand-in for FairyGUI's runtime: DisplayObject, Container and Stage, the engine-side nodes of FairyGUI's display tree; each has a GameObject and draws nothing.
using UnityEngine;

namespace FairyGUI
{
    public class DisplayObject
    {
        public GameObject gameObject { get; protected set; }

        public DisplayObject() { gameObject = new GameObject(GetType().Name); }
    }

    public class Container : DisplayObject
    {
        /// <summary>Whether the container's children are drawn in shared batches.</summary>
        public bool fairyBatching;
    }

    public class Stage : Container
    {
        static Stage sInst;

        /// <summary>The root of the display tree, made on first use with its content scaler.</summary>
        public static Stage inst
        {
            get
            {
                if (sInst == null || sInst.gameObject == null)
                {
                    sInst = new Stage();
                    Object.DontDestroyOnLoad(sInst.gameObject);
                    sInst.gameObject.AddComponent<UIContentScaler>();
                }
                return sInst;
            }
        }
    }
}
