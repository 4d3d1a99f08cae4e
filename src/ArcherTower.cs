/*
 * After the base upgrade, passes three ids, each paired with 1, plus objectID to
 * UpdateRecAchievements.
 */
using UnityEngine;

public class ArcherTower : Defence {

	protected override void CompleteUpgrade() {
		base.CompleteUpgrade();
		PlayerManager.instance.UpdateRecAchievements(new int[3] {40, 54, 68}, new int[3] {1, 1, 1}, objectID);
	}
}
