/*
 * After the base upgrade, passes four ids, each paired with 1, to UpdateRecAchievements; at the
 * Forth level it also passes id 10.
 */
using UnityEngine;

public class BallistaTower : RotateDefence {

	protected override void CompleteUpgrade() {
		base.CompleteUpgrade();
		PlayerManager.instance.UpdateRecAchievements(new int[4] {42, 52, 61, 70}, new int[4] {1, 1, 1, 1}, objectID);
		if (mLevel == BuildingLevel.Forth)
			PlayerManager.instance.UpdateRecAchievements(new int[1] {10}, false);
	}
}
