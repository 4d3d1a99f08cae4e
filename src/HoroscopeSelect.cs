/*
 * A selectable entry for a hero, building or army unit, showing a name resolved by ModelType and
 * the object's level. Clicks use a two-phase flag. onClick marks a pending isClick and dispatches
 * CLICK. Choose later commits the pending flag to isClicked and dims the background to half alpha
 * while the entry is chosen. Once chosen, further clicks are ignored until a Choose call with no
 * pending click clears the choice.
 */
using UnityEngine;
using System;
using Conf;

public class HoroscopeSelect : NewEventDispatcher {

	public UISprite BG;
	public UILabel TxtName;
	public UILabel TxtLv;

	private HoroscopeUIRoot.ModelType type;
	private WOEObjectID currObjectId;
	private ObjectData data;
	private bool isClick;
	private bool isClicked;

	public void init(WOEObjectID id, ObjectData data, HoroscopeUIRoot.ModelType type) {
		this.currObjectId = id;
		this.data = data;
		this.type = type;
		string txt = string.Empty;
		if(type == HoroscopeUIRoot.ModelType.Hero){
			// The mercenary hero shows the player's nickname. Other heroes use their id name, with
			// the HID_ prefix swapped to HM_, as the lookup key.
			if(id == WOEObjectID.HID_Mercenary){
				txt = PlayerManager.instance.Player.GetNickName();
			}else{
				txt = LangMappingKeys.GetString(id.ToString().Replace("HID_", "HM_"));
			}
		}
		else if(type == HoroscopeUIRoot.ModelType.Building) {
			BuildingConf buildData = BaseConf<BuildingConfManager>.Instance.GetData(id);
			// A building with no config leaves the name empty.
			if(buildData != null){
				txt = LangMappingKeys.GetString(buildData.name);
			}
		}
		else if(type == HoroscopeUIRoot.ModelType.Army){
			AvatarConf ac = BaseConf<AvatarConfManager>.Instance.GetConf(id);
			txt = CocUIUtility.ConvertSoldierName(ac.name);
		}
		isClick = false;
		isClicked = false;
		TxtName.text = txt;
		TxtLv.text = string.Format(LangMappingKeys.IET_PRE_LV,data.level);
	}

	public void onClick() {
		if(isClicked) {
			return;
		}
		isClick = true;
		HoroscopeSelectEvent evt = new HoroscopeSelectEvent(HoroscopeSelectEvent.CLICK);
		evt.isClick = true;
		DispatchEvent(evt);
	}

	public void Choose() {
		// Copies the pending flag and then clears it, so calling Choose without a fresh onClick
		// deselects the entry.
		this.isClicked = this.isClick;
		this.isClick = false;
		Color color = BG.color;
		if(isClicked){
			color.a = 0.5f;
			BG.color = color;
		}else{
			color.a = 1;
			BG.color = color;
		}
	}
	public bool IsClick {
		get {
			return isClick;
		}
	}
	public WOEObjectID ObjectId {
		get {
			return currObjectId;
		}
	}

	public ObjectData Data {
		get {
			return data;
		}
	}

	public HoroscopeUIRoot.ModelType Type {
		get {
			return type;
		}
	}
}
//////////////////////////////////////////////
public class HoroscopeSelectEvent:NewBaseEvent {
	public bool isClick;
	public HoroscopeSelectEvent(string type):base(type){}
	public static string CLICK = "CLICK";
	
	public static string SETTING_CLICK = "SETTING_CLICK";
	
	public static string CLOSE_SETTING = "CLOSE_SETTING";
}
