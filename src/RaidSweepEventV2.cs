using UnityEngine;

/// <summary>
///  Vip sweep raid v2
/// </summary>

public class RaidSweepEventV2 : RaidSweepEvent
{
	string api_name_v2 = "vip.raidNewUnion";
	public RaidSweepEventV2(string challenge_id) : base(challenge_id)
	{
		api_name = api_name_v2;

		addJsonData("challenge_id", challenge_id);
	}
}
