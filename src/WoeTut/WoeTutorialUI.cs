/*
 * Concrete tutorial panel type; its static Close deactivates the cached instance when one is open.
 */
namespace WoeTut
{
    public class WoeTutorialUI : WoeTutorialSkeletonUI
    {
        public const string cUIName = "WoeTutorialUI";

        public WoeTutorialUI() { }

        public static void Close()
        {
            WoeTutorialSkeletonUI ui = WoeTutorialSkeletonUI.Instance<WoeTutorialUI>();
            if (null != ui) ui.OnCloseClick();
        }
    }
}
