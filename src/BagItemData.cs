/*
 * Holds the player's item list and hero list, filling the item list from a server hashtable.
 * deserializeBagItems replaces the whole list with what ItemDataManager builds. Lookup and removal
 * match on item_guid and act only on the first match. Clear empties the items and each hero's
 * equipment_list but keeps the heroes.
 */
using System.Collections.Generic;
using System.Collections;
using Inv;

public class BagItemData
{
	public List<Item> items;
	// 	hero
	public List<HeroData> heros;

	public CryptoIntVar capacity = 0;
	public CryptoIntVar next_decompose_ts = 0;

	public BagItemData ()
	{
		items = new List<Item> ();
		heros = new List<HeroData> ();
		// Every new bag starts with two heroes, with objectID 1000 and 2000.
		addHerosWithDebug ();
	}

	public void Clear ()
	{
		items.Clear ();
		foreach (HeroData h in heros) {
			h.equipment_list.Clear ();
		}
	}

	public void AddHero (HeroData hero)
	{
		// Heroes are deduplicated by objectID. A hero whose ID is already present is dropped, not
		// merged.
		bool isRepeat = false;
		foreach (HeroData heroRef in heros) {
			if (heroRef.objectID == hero.objectID) {
				isRepeat = true;
				break;
			}
		}
		if (!isRepeat) {
			heros.Add (hero);
		}
	}

	public Inv.Item getItemByGuid (string item_guid)
	{
		foreach (Item itRef in items) {
			if (item_guid == itRef.item_guid) {
				return itRef;
			}
		}
		return null;
	}

	/// <summary>
	/// nothing but debug
	/// </summary>
	public void addHerosWithDebug ()
	{
		HeroData heroRef = null;
		heroRef = new HeroData ();
		heroRef.objectID = 1000;
		heros.Add (heroRef);

		heroRef = new HeroData ();
		heroRef.objectID = 2000;
		heros.Add (heroRef);
	}

	public void deserializeBagItems (Hashtable hs)
	{
		ArrayList hero_items = null;
		if (hs.ContainsKey ("capacity")) {
			capacity = System.Convert.ToInt32 (hs ["capacity"]);
		}
		if (hs.ContainsKey ("next_decompose_ts")) {
			next_decompose_ts = System.Convert.ToInt32 (hs ["next_decompose_ts"]);
		}
		// If "items" is missing or not an ArrayList, null is passed on. capacity and
		// next_decompose_ts keep their old values when their keys are absent.
		hero_items = hs ["items"] as ArrayList;
		items = ItemDataManager.Instance.deserializeItems (hero_items);
	}

	public void removeItem (Inv.Item itRef)
	{
		removeItem (itRef.item_guid);
	}

	public void removeItem (string item_guid)
	{
		foreach (Item itRef in items) {
			if (item_guid == itRef.item_guid) {
				// Calling Remove inside foreach works only because the loop breaks at once;
				// continuing the loop would make the enumerator throw.
				items.Remove (itRef);
				break;
			}
		}
	}
}
