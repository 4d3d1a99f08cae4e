/*
 * Keeps one BagItemData in a static field and stores it as a JSON string under a PlayerPrefs key,
 * saving default data when nothing is stored yet.
 */
using System.Collections;
using UnityEngine;
using Inv;
using SgJson;
using Hashtable = System.Collections.Hashtable;

/// <summary>
/// Item data tester.
/// </summary>
public class ItemDataTester {
	const string BAG_ITEM_NAME = "BagItem";

	static BagItemData sBagItemData = null;

	/// <summary>
	/// if there is no player data, created it.
	/// </summary>
	public static void checkProfile() {
		loadData();
		if(sBagItemData == null) {
			Debug.Log("===>Save default data.");
			saveData();
		}
	}

	public static BagItemData debugBagItemData() {
		return sBagItemData;
	}

	/// <summary>
	/// Does nothing once data is in memory. Otherwise it decodes the stored JSON into a Hashtable,
	/// deserializes it and raises any capacity below 12 to 12; with no stored key, sBagItemData
	/// stays null.
	/// </summary>
	public static void loadData() {
		string jsonString = null;
		Hashtable hashData = null;
		if(sBagItemData != null) {
			return;
		}
		if( PlayerPrefs.HasKey(BAG_ITEM_NAME) ) {
			jsonString = PlayerPrefs.GetString(BAG_ITEM_NAME);
			Debug.Log("saveData==>" + jsonString);
			hashData = NSSnsProxy.Instance.jsonDecode( jsonString ) as Hashtable;
			sBagItemData = new BagItemData();
			sBagItemData.deserializeBagItems(hashData);
			if(sBagItemData.capacity < 12) {
				sBagItemData.capacity = 12;
			}
		}
	}

	/// <summary>
	/// Saves the data.
	/// </summary>
	public static void saveData() {
		string jsonString = null;
		Hashtable jsonData = null;
		// With nothing loaded, a new empty BagItemData is saved, so the key exists after the first
		// save.
		if(sBagItemData == null) {
			sBagItemData = new BagItemData();
		}
		jsonData = JsonDataReflector.Instance.getJsonDataFromObject(sBagItemData);
		jsonString = NSSnsProxy.Instance.jsonEncode(jsonData);
		Debug.Log ("saveData==>" + jsonString);
		PlayerPrefs.SetString(BAG_ITEM_NAME, jsonString);
	}
}
