// Stand-in for FairyGUI's runtime: UIContentScaler, which scales FairyGUI screens to the screen's size; it keeps its settings and scales nothing drawn.
using UnityEngine;

namespace FairyGUI
{
    public class UIContentScaler : MonoBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
            ConstantPhysicalSize,
        }

        public enum ScreenMatchMode
        {
            MatchWidthOrHeight,
            MatchWidth,
            MatchHeight,
        }

        public ScaleMode scaleMode;
        public ScreenMatchMode screenMatchMode;
        public int designResolutionX;
        public int designResolutionY;
        public bool ignoreOrientation;

        /// <summary>Applies the settings to the screens; with nothing drawn there is nothing to rescale.</summary>
        public void ApplyChange()
        {
        }
    }
}
