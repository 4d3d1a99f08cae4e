/// <summary>
/// Saves a home map layout to a numbered slot through "map.saveHomeMapSettingSlot". SetData adds
/// the api name, map list, uid and slot to the request.
/// </summary>
public class SaveHomeMapSettingEvent : NSSnsEvent
{
	private const string api_name = "map.saveHomeMapSettingSlot";
	
	public SaveHomeMapSettingEvent()
	{
		
	}
	
	public void SetData(string uid, System.Collections.ArrayList map, int slot)
	{
		addJsonData("api_name", api_name);
		addJsonData("mapSetting", map);
		addJsonData("uid", uid);
		addJsonData("slot", slot);
	}
	
	public override void encode() {
        base.encode();
    }

    public override void decode() {
        base.decode();
    }
}
