/*
 * Plays back a recorded battle. The star and damage displays are capped by the recorded
 * replayResult, so playback never shows more than the stored outcome. FixedReplayResult sets both
 * displays to the recorded values. The hero methods hide enemy heroes and re-key them under new
 * uids taken from rename events.
 */
using System.Collections.Generic;
using Conf;
using Algorithm;

public class ReplaySceneManager : HighLimitSceneManger
{
    public BattleResult replayResult;

    public override void OnPress(UnityEngine.GameObject obj, UnityEngine.Vector3 hitPos)
    {
    }

    public override void OnCreate(List<ObjectData> initData)
    {
        base.OnCreate(initData);
        List<WOEBuilding> buildingList = GetBattleBuildingList();
        // The total is reset here and then rebuilt from every battle building except walls, adding
        // each building's configured destoryRate.
        mBuildingTotalDestoryRate = 0;
        foreach (WOEBuilding temp in buildingList)
        {
            if(temp.objectID == WOEObjectID.BID_Wall)
            {
                continue;
            }
            mBuildingTotalDestoryRate += (int)Conf.BaseConf<BuildingConfManager>.Instance.GetData(temp.objectID).destoryRate;
        }

        AssignResourceToStorages(Resource.RESOURCE_Gold, mOpponentData.GetGold(), true);
        AssignResourceToStorages(Resource.RESOURCE_Food, mOpponentData.GetFood(), true);
        AssignResourceToStorages(Resource.RESOURCE_Iron, mOpponentData.GetIron(), true);
        BFSManager.CrossWallConf _conf = BFSManager.Instance.CrossConf;
        // The path map is initialised only when the config allows crossing walls.
        if (_conf.canTrojanCrossWall > 0)
        {
            int[,] map = BattleMapNodes;
            BFSManager.Instance.InitMap(map);
        }

    }

    protected override void UpdateStarCount(int star)
    {
        if (replayResult != null)
        {
            // Caps the shown value at the recorded one: a live count of 3 against a recorded 2
            // shows 2. Without a replayResult the value passes through unchanged.
            if (star > replayResult.star)
            {
                star = replayResult.star;
            }
        }
        CocGameManager.instance.ReplayUI.UpdateOverallDamageStars(star);
    }

    protected override void UpdateDamagePercent(int percent)
    {
        if (replayResult != null)
        {
            if (percent > replayResult.damageRatio)
                percent = replayResult.damageRatio;
        }
        CocGameManager.instance.ReplayUI.UpdateOverallDamagePercent(percent);
    }

    public void FixedReplayResult()
    {
        if (replayResult == null) { return; }
        UpdateStarCount(replayResult.star);
        UpdateDamagePercent(replayResult.damageRatio);
    }

    public void HideHeros()
    {
        foreach (WOEObject army in RealEnemyArmyDict.Values)
        {
            if (WOEObjectID.HID_Begin < army.objectID && WOEObjectID.HID_End > army.objectID)
            {
                army.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// An unknown receiver gets a new replay hero from the shrine. A known hero is removed under
    /// its old key, reactivated, set idle and re-added under evt.newUid. Removing it first keeps
    /// Add from throwing when the new uid equals the old one.
    /// </summary>
    public void FixedHeroUids(RenameHeroEvent evt)
    {
        WOEObject hero = null;
        RealEnemyArmyDict.TryGetValue(evt.recvier, out hero);
        if (null == hero)
        {
            hero = WOECamera.instance.activeSceneManager.shrine.CreateReplayHero(evt.recvier, evt.newUid);
        }
        else
        {
            RealEnemyArmyDict.Remove(evt.recvier);
            hero.gameObject.SetActive(true);
            (hero as Hero).StateIdle();
            hero.uID = evt.newUid;
            RealEnemyArmyDict.Add(hero.uID, hero);
        }
    }
}
