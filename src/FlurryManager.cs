using System.Collections.Generic;
using Sdk;

/// <summary>
/// Sends the game's analytics events to Flurry: the session starts with the third-party start at
/// login, and each event goes with its optional parameter.
/// </summary>
public class FlurryManager
{
    public enum FEvent
    {
        StartGame,
        EnterGame,
        FirstPvp,
        FirstPve,
        PvpSearch,
        PveSearch,
        PvpBattleSucceed,
        PvpBattleFailed,
        PveBattleSucceed,
        PveBattleFailed,
        StartBattle,
        EndBattle,
        ChangeOpponent,
        ChallengeSingleDungeon,
        ChallengeEmpireDungeon,
        DonateEmpire,
        DonateEmpireStar,
        CreateBuilding,
        UpgradeBuilding,
        UpgradeWall,
        UpgradeArmy,
        AccelerateBuilding,
        AccelerateArmy,
        AccelerateResearch,
        BuyHut,
        LuxuryBuildings,
        BuyShield,
        BuyResource,
        CutScenesOne,
        CutScenesTwo,
        TutorialFinished,
        OfflinePoint,
        AntiAddiction,
    }

    private static FlurryManager sInstance = null;
    public static FlurryManager Instance
    {
        get
        {
            if (null == sInstance)
            {
                sInstance = new FlurryManager();
            }
            return sInstance;
        }
    }

    private bool mStarted = false;

    /// <summary>
    /// Tells the analytics the game's version, once it is known.
    /// </summary>
    public void Init()
    {
        FlurryAgent.SetAppVersion(PrefabAssets.Instance.version);
    }

    public void StartFlurry()
    {
        if (mStarted)
            return;
        mStarted = true;
        FlurryAgent.StartSession();
    }

    public void StartGame()
    {
        LogEvent(FEvent.StartGame);
    }

    public void EnterGame()
    {
        LogEvent(FEvent.EnterGame);
    }

    public void LogEvent(FEvent evt)
    {
        FlurryAgent.LogEvent(evt.ToString(), null);
    }

    public void LogEvent(FEvent evt, string key, string value)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters[key] = value;
        FlurryAgent.LogEvent(evt.ToString(), parameters);
    }
}
