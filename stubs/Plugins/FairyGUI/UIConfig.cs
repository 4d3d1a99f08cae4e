// Stand-in for FairyGUI's runtime: UIConfig, the settings shared by all FairyGUI screens.
using UnityEngine;

namespace FairyGUI
{
    public static class UIConfig
    {
        public static string defaultFont = "";
        public static string verticalScrollBar;
        public static string horizontalScrollBar;
        public static string popupMenu;
        public static AudioClip buttonSound;
    }
}
