/*
 * Server request for a guild raid VIP sweep, built like the dungeon sweep. encode sends the API
 * name and raid id, and Data parses the response once. LootItems uses DungeonSweepEvent's net-gain
 * computation. The response also carries star, usage and donation counts that SweepUI copies onto
 * the player.
 */
using UnityEngine;
using System.Collections.Generic;
using Inv;
using SgJson;

public class RaidSweepEvent : NSSnsEvent
{
	public List<Inv.Item> LootItems
	{
		get
		{
			return mLootItems;
		}
	}
	//~~~~~~~~~~~~~~private~~~~~~~~~~~
	protected string api_name = "vip.raidUnion";

	string DungeonID = string.Empty;
	//~~~~~~~~~~~~~~core~~~~~~~~~~~~
	public class RaidData
	{
		public int code;
		public List<Inv.Item> items;
		public PrivilegeData privilege;
		public int usr_cnt;
		public int donate_cnt;
		public int star;
		public int raid_star;
	}

	public RaidSweepEvent(string raidID)
		: base()
	{
		DungeonID = raidID;
	}

	public override void encode()
	{
		base.encode();

		addJsonData("api_name", api_name);
		addJsonData("id", DungeonID);
	}

	public override void decode()
	{
		base.decode();

	}
	//~~~~~~~~~~~~~~core~~~~~~~~~~~~
	RaidData mRaidDt;
	List<Inv.Item> mLootItems;

	public RaidData Data
	{
		get
		{
			if (mRaidDt == null)
			{
				mRaidDt = JsonDataReflector.Instance.getCustomObjectFromJsonData<RaidData>(RecvData);
				if (mRaidDt.items != null)
				{
					// Uses the same net-gain rule as dungeon sweeps, so loot shows only stacks
					// above what is already held.
					mLootItems = DungeonSweepEvent.DeserializeLootItems(mRaidDt.items);
				}
			}
			return mRaidDt;
		}
	}
}
