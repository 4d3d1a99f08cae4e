// Stand-in for FairyGUI's runtime: UIPanel, the component that shows one FairyGUI screen (a package's component) in the scene; no package is loaded, so it shows none.
using UnityEngine;

namespace FairyGUI
{
    public class UIPanel : MonoBehaviour
    {
        public string packageName;
        public string componentName;

        /// <summary>How the screen fits the screen: a FairyGUI.FitScreen, which is declared in the game's FairyGUI/FitScreen.cs, out of this assembly's sight.</summary>
        public System.Enum fitScreen;

        Container mContainer;

        /// <summary>The display node the screen is put in.</summary>
        public Container container
        {
            get
            {
                if (mContainer == null) mContainer = new Container();
                return mContainer;
            }
        }

        /// <summary>The screen made from the package's component: none, as no package is loaded.</summary>
        public GComponent ui { get { return null; } }
    }
}
