/*
 * Server request for a single-dungeon VIP sweep. encode writes the API name and dungeon id. After
 * the response arrives, the Data getter parses RecvData once into RaidData and derives LootItems
 * from it. Loot is the difference between each stack in the response and the stack the item
 * manager already holds, so only net gains are listed.
 */
using UnityEngine;
using System.Collections.Generic;
using Inv;
using SgJson;

public class DungeonSweepEvent : NSSnsEvent
{
	/// <summary>
	/// Stays null until Data has been read and the response carried an items list.
	/// </summary>
	public List<Inv.Item> LootItems
	{
		get
		{
			return mLootItems;
		}
	}
	//~~~~~~~~~~~~~~private~~~~~~~~~~~
	protected string api_name = "vip.raidSingle";

	string DungeonID = string.Empty;
	//~~~~~~~~~~~~~~core~~~~~~~~~~~~
	public class RaidData
	{
		public int code;
		public List<Inv.Item> items;
		public int energy;
		public PrivilegeData privilege;
	}

	public DungeonSweepEvent(string id)
		: base()
	{
		DungeonID = id;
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
				// Parsed only on first access; later reads return the cached object.
				mRaidDt = JsonDataReflector.Instance.getCustomObjectFromJsonData<RaidData>(RecvData);
				if (mRaidDt.items != null)
				{
					mLootItems = DeserializeLootItems(mRaidDt.items);
				}
			}
			return mRaidDt;
		}
	}

	/// <summary>
	/// Treats each response stack as the new total for that guid and subtracts the held stack.
	/// Example: response stack 15 with 10 held yields a new default item with stack 5; 15 or more
	/// held yields nothing. Items with no held match count in full.
	/// </summary>
	public static List<Inv.Item> DeserializeLootItems(List<Inv.Item> items)
	{
		int count = 0;
		Inv.Item oneItem = null;
		ItemDataManager mgr = null;
		List<Inv.Item> outList = null;
		Inv.Item oldItem = null;
		mgr = ItemDataManager.Instance;
		outList = new List<Inv.Item>();
		// The check follows the list allocation, so null input returns null rather than an empty
		// list.
		if(items == null)
		{
			 return null;
		}
		foreach (var item in items)
		{
			count = item.stack;
			oldItem = mgr.getItemByGuid(item.item_guid);
			if (null != oldItem)
			{
				count -= oldItem.stack;
			}
			if (count > 0)
			{
				// A fresh default item carries only the gain, not the total.
				oneItem = mgr.newDefaultItem(item.item_code, item.level);
				oneItem.stack = count;
				outList.Add(oneItem);
			}
		}
		return outList;

	}
}
