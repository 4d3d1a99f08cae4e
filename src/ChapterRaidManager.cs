/// <summary>
/// The chapter raids of the scene: how many automatic raids are left (SBExploringStepPanel shows
/// the count on its auto-fight button).
/// </summary>
public class ChapterRaidManager : SSSingleton<ChapterRaidManager>
{
    private int mAutoRaidTimes;

    public int GetAutoRaidTimes()
    {
        return mAutoRaidTimes;
    }
}
