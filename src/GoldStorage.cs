/*
 * Gold storage that feeds its level into achievement tracking each time an upgrade completes.
 */
using UnityEngine;

/// <summary>
/// 金库建筑
/// </summary>
public class GoldStorage : ResourceGarage {
    protected override void CompleteUpgrade() {
        base.CompleteUpgrade();

        // achievement
        if (mLevel > PlayerManager.instance.achievements[5].CurrentValue) {
            PlayerManager.instance.achievements[5].CurrentValue = (int)mLevel;
            PlayerManager.instance.achievements[5].isDirty = true;
            CocGameManager.instance.buildUI.CheckAchievemnet();
        }

        PlayerManager.instance.UpdateRecAchievements(new int[] { 12, 23, 41, 53, 64, 69 }, new int[] { 2, 3, 5, 6, 7, 8 }, objectID);

        if (mLevel == 1) {
            PlayerManager.instance.UpdateRecAchievements(new int[] { 2, 7 }, false);
        }
    }
}
