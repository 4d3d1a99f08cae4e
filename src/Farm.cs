/*
 * Farm resource collector that updates achievement progress from its building count on each
 * completed upgrade and plays accelerate particles whenever the accelerate state changes.
 */
using UnityEngine;

/// <summary>
/// 农场建筑
/// </summary>
public class Farm : ResourceCollector {
    public ParticleSystem accParticle;

    protected override void CompleteUpgrade() {
        base.CompleteUpgrade();

        // Achievement slot 4 takes the number of buildings with this object id in the active
        // scene, then the UI rechecks achievements.
        int count = WOECamera.instance.activeSceneManager.GetBuildingCount(objectID);
        PlayerManager.instance.achievements[4].CurrentValue = count;
        PlayerManager.instance.achievements[4].isDirty = true;
        CocGameManager.instance.buildUI.CheckAchievemnet();

        PlayerManager.instance.UpdateRecAchievements(new int[] { 13, 29, 33, 39, 51, 62 }, new int[] { 3, 1, 5, 1, 1, 1 }, objectID);

        if (mLevel == 1) {
            PlayerManager.instance.UpdateRecAchievements(new int[] { 3, 8 }, false);
        }
    }


    protected override void SetAccState(bool isPlay) {
        base.SetAccState(isPlay);
        PlayAccParticle(accParticle, isPlay);

        RefreshProduction();
    }

    #region MonoBehaviour Event
    /// <summary>
    /// Each frame the base production update runs before the accelerate status check.
    /// </summary>
    private void Update() {
        // update solt production
        base.Update();
        // update virtual acc
        UpdateAccStatus();
    }
    #endregion
}
