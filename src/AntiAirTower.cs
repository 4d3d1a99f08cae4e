/*
 * After the base upgrade, passes two ids, each paired with 1, to UpdateRecAchievements.
 */
using UnityEngine;

public class AntiAirTower : Defence {

	protected override void CompleteUpgrade() {
		base.CompleteUpgrade();
		PlayerManager.instance.UpdateRecAchievements(new int[2] {57, 71}, new int[2] {1, 1}, objectID);
	}
}
