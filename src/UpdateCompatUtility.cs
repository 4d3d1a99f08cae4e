/*
 * Runs one-off data repair methods after an app update, once per player. Private static methods
 * carry attributes that name a site and a bundle version. CheckIncompatData collects the methods
 * matching the current site, sorts them by version text, and runs each one whose version is above
 * the player's stored version, or all of them when nothing is stored. The highest version that ran
 * is only held in memory until UpdateCompatBundleVersion writes it to PlayerPrefs under the
 * player's GUID. UpdateCurrentBundleVersion writes the installed bundle version instead.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;

public class UpdateCompatUtility
{
	/// <summary>
	/// AllowMultiple lets one method be registered for several sites, each with its own version.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	private class CompatAttribute : Attribute {
		private PlatformConfig.SITE_ID mSiteID;
		public PlatformConfig.SITE_ID Site {
			get { return mSiteID; }
			set { mSiteID = value; }
		}
		private string mBundleVersion;
		public string BundleVersion {
			get { return mBundleVersion; }
			set { mBundleVersion = value; }
		}
	}
	private class CompatHandler: IComparable<CompatHandler> {
		string mBundleVersion;
		Action mHandler;
		public CompatHandler(string bundleVersion, MethodInfo method) {
			mBundleVersion = bundleVersion;
			// CreateDelegate requires the method to be static, void and parameterless, otherwise
			// it throws.
			mHandler = Delegate.CreateDelegate(typeof(Action), method) as Action;
			
		}
		public int CompareTo(CompatHandler ch) {
			// Versions compare as strings character by character, so "3.10" sorts before "3.9".
			return mBundleVersion.CompareTo(ch.mBundleVersion);
		}
		/// <summary>
		/// Returns the handler's version when it ran and null when it was skipped. Example: a
		/// stored "3.05" against a handler at "3.10" compares negative, so the handler runs; a
		/// stored "3.10" skips it.
		/// </summary>
		public string CompareAndExecute(string lastUpdatedBundleVersion) {
			if(string.IsNullOrEmpty(lastUpdatedBundleVersion)) {
				mHandler();
				return mBundleVersion;
			}
			int cmp =lastUpdatedBundleVersion.CompareTo(mBundleVersion);
			if(cmp < 0) {
				mHandler();
				return mBundleVersion;
			}
			return null;

		}
		public override string ToString() {
			return mHandler.Method.Name;
		}
	}
	private const string kPrefPref = "LUBV_";
	private static string sUpdatedBundleVersion = null;
	public static void CheckIncompatData() {
		PlatformConfig.SITE_ID siteID = AssetsHelper.Instance.SvConfig.platformCf.site_id;
		// The null default means a player with no stored version gets every matching handler run.
		string lastUpdatedBundleVersion = PlayerPrefs.GetString(kPrefPref + PlayerManager.instance.Player.GUID, null);
		Type utilityType = typeof(UpdateCompatUtility);
		// Only non-public static methods are scanned, which is where the handler methods are
		// declared.
		MethodInfo[] methods = utilityType.GetMethods(BindingFlags.NonPublic|BindingFlags.Static);
		List<CompatHandler> handlerList = new List<CompatHandler>();
		foreach(MethodInfo method in methods) {
			
			CompatAttribute[] cas = method.GetCustomAttributes(typeof(CompatAttribute), true) as CompatAttribute[];
			foreach(CompatAttribute ca in cas) {
				// One handler is added per matching attribute; attributes for other sites are
				// ignored.
				if(ca.Site == siteID) {
					handlerList.Add(new CompatHandler(ca.BundleVersion, method));
				}
			}
		}
		// Ascending order means the last handler to run leaves the highest version in the pending
		// field.
		handlerList.Sort();
		
		foreach(CompatHandler h in handlerList) {
			string updatedBundleVersion = h.CompareAndExecute(lastUpdatedBundleVersion);
			if(updatedBundleVersion != null) { 
				//更新最新的版本
				//这里先储存到临时变量了，接下来要执行swf初始化，只有执行成功后才能更新player prefs
				sUpdatedBundleVersion = updatedBundleVersion;
				Debug.Log(("Apply compat function completed: " + h));
			}
		}
	}

	/// <summary>
	/// Writes the pending version only if a handler ran since the last write, then clears it so a
	/// second call does nothing.
	/// </summary>
	public static void UpdateCompatBundleVersion() {
		if(sUpdatedBundleVersion != null) {
			PlayerPrefs.SetString(kPrefPref + PlayerManager.instance.Player.GUID, sUpdatedBundleVersion);
			PlayerPrefs.Save();
			Debug.Log("Update compat bundle version to " + sUpdatedBundleVersion);
			sUpdatedBundleVersion = null;
		}
	}

	/// <summary>
	/// Marks the player as current with the installed bundle, so handlers whose version is not
	/// above it won't run later. It also drops any pending value.
	/// </summary>
	public static void UpdateCurrentBundleVersion() {
		string curBundleVersion = AssetsHelper.Instance.SvConfig.platformCf.bundleVersion;
		PlayerPrefs.SetString(kPrefPref + PlayerManager.instance.Player.GUID, curBundleVersion);
		sUpdatedBundleVersion = null;
		PlayerPrefs.Save();
		Debug.Log("Update compat bundle version to " + curBundleVersion);
	}
	#region attributes
	[CompatAttribute(Site=PlatformConfig.SITE_ID.DEVELOP, BundleVersion="3.10")]
	[CompatAttribute(Site=PlatformConfig.SITE_ID.ND91, BundleVersion="3.10")]
	static void CheckRecommendAchievements_2014_2_26() {
		// Recomputes progress for recommended achievements against the buildings now in the base.
		// It starts at the player's current index and runs through index 27, setting isDirty only
		// on records whose value changes.
		PlayerManager player = PlayerManager.instance;
		Dictionary< int, WOEAchievementData > recComplete = player.recAchievements;
		List<Conf.RecAchievementConf> conf = Conf.BaseConf< Conf.AchievementConfManager >.Instance.cnf_recachievement_cnfs;
		BuildSceneManager buildManager = WOECamera.instance.buildSceneManager;
		// The loop stops only on reaching 28, so it needs a start of 27 or less.
		if ( player.curRecAchieveIndex > 27 )
		{
			//成就已全部完成
			return;
		}
		
		//试探数据
		for ( int nCurIndex = player.curRecAchieveIndex; nCurIndex != 28; ++nCurIndex )
		{
			int nType = 0;//0 无判断要求，1代表计算数目 2计算等级 3 数目和等级 4 建到20
			WOEObjectID id = WOEObjectID.ID_None;
			int nLevel = 0;
			WOEAchievementData data = null;
			// Each index picks a building type and a rule. Indices 22 to 26, and any other
			// unlisted index, fall to default with rule 0 and are skipped. The config list must
			// hold an entry at every index that reaches a lookup.
			switch ( nCurIndex )
			{
			case 0:
				id = WOEObjectID.BID_GoldMine;
				nType = 1;
				break;
			case 1:
				id = WOEObjectID.BID_GoldStorage;
				nType = 1;
				break;
			case 2:
				id = WOEObjectID.BID_Farm;
				nType = 1;
				break;
			case 3:
				id = WOEObjectID.BID_Barn;
				nType = 1;
				break;
			case 4:
				id = WOEObjectID.BID_TownCenter;
				nType = 2;
				break;
			case 5:
				id = WOEObjectID.BID_GoldMine;
				nType = 1;
				break;
			case 6:
				id = WOEObjectID.BID_GoldStorage;
				nType = 1;
				break;
			case 7:
				id = WOEObjectID.BID_Farm;
				nType = 1;
				break;
			case 8:
				id = WOEObjectID.BID_Barn;
				nType = 1;
				break;
			case 9:
				id = WOEObjectID.BID_BallistaTower;
				nType = 1;
				break;
			case 10:
				id = WOEObjectID.BID_GoldMine;
				nType = 3;
				nLevel = 3;
				break;
			case 11:
				id = WOEObjectID.BID_GoldStorage;
				nType = 3;
				nLevel= 2;
				break;
			case 12:
				id = WOEObjectID.BID_Farm;
				nType = 3;
				nLevel = 3;
				break;
			case 13:
				id = WOEObjectID.BID_Barn;
				nType = 3;
				nLevel = 2;
				break;
			case 14:
				id = WOEObjectID.BID_TownCenter;
				nType = 2;
				break;
			case 15:
				id = WOEObjectID.BID_Barn;
				nType = 3;
				nLevel = 4;
				break;
			case 16:
				id = WOEObjectID.BID_Barracks;
				nType = 3;
				nLevel = 3;
				break;
			case 17:
				{
					id = WOEObjectID.BID_Barracks;
					nType = 0;
					// Index 17 is handled here in full: the barracks count less one becomes the
					// progress, so 3 barracks store 2. Rule 0 then skips the shared step below.
					int nRecId = conf[ nCurIndex ].id;
					// Without a stored record for this achievement, there is nothing to repair.
					if ( !recComplete.TryGetValue( nRecId, out data ) )
					{
						continue;
					}
					int nCount = buildManager.GetBuildingCount( id );
					//兵营-1
					nCount--;
					if ( nCount != data.CurrentValue )
					{
						data.CurrentValue = nCount;
						data.isDirty = true;
					}
				}
				break;
			case 18:
				id = WOEObjectID.BID_Shrine;
				nType = 1;
				break;
			case 19:
				nType = 4;
				break;
			case 20:
				id = WOEObjectID.BID_EmpireCastle;
				nType = 2;
				break;
			case 21:
				nType = 4;
				break;
			case 27:
				id = WOEObjectID.BID_Wall;
				nType = 1;
				break;
			default:
				break;
			}
			if ( nType == 0 )
			{
				continue;
			}
			// The config entry at the same index supplies the achievement ID that keys the
			// player's records.
			int nALLId = conf[ nCurIndex ].id;
			if ( !recComplete.TryGetValue( nALLId, out data ) )
			{
				continue;
			}
			switch( nType )
			{
			case 1://只有数目限定
				{
					// Rule 1: progress is the number of buildings of this type.
					int nNum = buildManager.GetBuildingCount( id );
					if( nNum != data.CurrentValue )
					{
						data.CurrentValue = nNum;
						data.isDirty = true;
					}
				}
				break;
			case 2://只有等级限定
				{
					List<WOEObject> tempBuild = buildManager.GetBuilding( id );
					// Rule 2: progress is the highest level among those buildings, or 0 if there
					// are none.
					int nMaxLevel = 0;
					foreach( WOEObject building in tempBuild )
					{
						if( building.level > nMaxLevel )
						{
							nMaxLevel = building.level;
						}
					}
					if( nMaxLevel != data.CurrentValue )
					{
						data.CurrentValue = nMaxLevel;
						data.isDirty = true;
					}
				}
				break;
			case 3://有等级和等级限定
				{
					List<WOEObject> tempBuild = buildManager.GetBuilding( id );
					// Rule 3 counts buildings at or above nLevel. Example: gold mines at levels 2,
					// 3 and 5 with nLevel 3 give 2.
					int nNum = 0;
					foreach( WOEObject building in tempBuild )
					{
						if( building.level >= nLevel )
						{
							nNum++;
						}
					}
					if( nNum != data.CurrentValue )
					{
						data.CurrentValue = nNum;
						data.isDirty = true;
					}
				}
				break;
			case 4://大本营等级达到20
				{
					// Rule 4 resets progress to 0 without looking at any buildings.
					if( data.CurrentValue != 0 )
					{
						data.CurrentValue = 0;
						data.isDirty = true;
					}
				}
				break;
			default:
				break;
			}
		}
	}
	#endregion
}
