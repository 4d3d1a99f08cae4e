/*
 * Holds tutorial mission types: an observer notified with the changed WoeMissionData, the mission
 * categories, and the tutorial kinds, where None is the default value.
 */
namespace WoeTut
{
    public interface IMissionDataObserver
    {
        void OnMissionDataChanged(WoeMissionData dt);
    }

    public enum TutCategory
    {
        Build,
        Upgrade,
        Train,
        TutPVE,
        PVE,
        TutPVP,
        PVP,
        Guild,
        Research,
        Hero,
        Item,
        Use
    }

    public enum TutorialType
    {
        None,
        Main,
        Side
    }
}
