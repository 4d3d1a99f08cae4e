/// <summary>
/// 更新任务事件.
/// </summary>

using System.Collections;
using SgJson;

public class UpdateMissionEvent : NSSnsEvent 
{
	private const string api_name = "api.updateMission";
	
	MissionData mData;
	
	public UpdateMissionEvent()
	{
		
	}
	
	/// <summary>
	/// True if any entry in achievements or recAchievements is dirty. It returns as soon as the
	/// first collection has a dirty entry, without scanning the second.
	/// </summary>
	static public bool HasNewMission
	{
		get {
			bool ret = false;
			foreach (WOEAchievementData data in PlayerManager.instance.achievements.Values)
			{
				if (data.isDirty)
				{
					ret = true;
					break;
				}
			}
			
			if (ret) {
				return true;
			}
			
			ret = false;
			foreach (WOEAchievementData data in PlayerManager.instance.recAchievements.Values)
			{
				if (data.isDirty)
				{
					ret = true;
					break;
				}
			}
			return ret;
		}
	}
	
	/// <summary>
	/// Queues every dirty achievement as an id/compelete_lv/value table under mission_list, and
	/// every dirty recAchievement under newer_mission_list. Each dirty flag is cleared as it is
	/// queued, so calling this again before new changes adds no entries.
	/// </summary>
	public void SetMissions()
	{
		foreach (WOEAchievementData data in PlayerManager.instance.achievements.Values)
		{
			if (data.isDirty)
			{
				Hashtable table = new Hashtable();
				table["id"] = data.Id;
				table["compelete_lv"] = data.CompletedStep;
				table["value"] = data.CurrentValue;
				addJsonDataArray("mission_list", table);
				data.isDirty = false;
			}

		}
		bool dirtyNewAdd = false;
		foreach (WOEAchievementData data in PlayerManager.instance.recAchievements.Values)
		{
			if (data.isDirty)
			{
				Hashtable table = new Hashtable();
				table["id"] = data.Id;
				table["compelete_lv"] = data.CompletedStep;
				table["value"] = data.CurrentValue;
				addJsonDataArray("newer_mission_list", table);
				data.isDirty = false;
				dirtyNewAdd = true;
			}

		}
		
		// cur_index is sent only when at least one newer mission was queued.
		if (dirtyNewAdd)
		{
			addJsonData("cur_index", PlayerManager.instance.curRecAchieveIndex);
		}
		
	}
	
	public class MissionData
	{
		public int code;
		public ServerResData res;
	}
	
	public MissionData Data
	{
		get {
			// Parsed from RecvData on first access and cached, so later reads return the same
			// object.
			if (mData == null)
			{
				mData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<MissionData>(RecvData);
			}
			return mData;
		}
	}

}
