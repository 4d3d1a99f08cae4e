/*
 * Dungeon sweep variant that switches to the challenge API name and adds a challenge_id field
 * alongside the id the base sends.
 */
using UnityEngine;

// Vip sweep dungeon V2

public class DungeonSweepEventV2 : DungeonSweepEvent
{
	string api_name_v2 = "vip.raidSingleChallenge";
	public DungeonSweepEventV2(string challenge_id) : base(challenge_id)
	{
		api_name = api_name_v2;

		addJsonData("challenge_id", challenge_id);
	}
}
