/*
 * One toggleable quality option in the compose-setting list. init labels and colours it for a
 * SettingType and stores the type's number. A click flips the checked mark and dispatches
 * SETTING_CLICK, so the owning list can enforce a single selection through SetClick.
 */
using UnityEngine;

public class HoroscopeComposeSelect : NewEventDispatcher {

	public GameObject Btn_Clicked;
	public UILabel Label;

	private bool isClicked;
	private int quilty;

	public void init(HoroscopeComposeSetting.SettingType type) {
		isClicked = false;
		Btn_Clicked.SetActive(false);
		Label.text = Conf.LangMappingKeys.GetString(EnumExAttribute.GetName(type));
		switch(type){
			case HoroscopeComposeSetting.SettingType.Green:{
				Label.text = Conf.LangMappingKeys.ITEM_BLESS_COMPOSE_SETTING_GREEN;
				Label.color = new Color(50f/255f,178f/255f,37f/255f);
			}
			break;
			case HoroscopeComposeSetting.SettingType.Blue:{
				Label.text = Conf.LangMappingKeys.ITEM_BLESS_COMPOSE_SETTING_BLUE;
				Label.color = new Color(4f/255f, 130f/255f, 255f/255f);
			}
			break;
            case HoroscopeComposeSetting.SettingType.Purple:{
                Label.text = Conf.LangMappingKeys.ITEM_BLESS_COMPOSE_SETTING_MAGENTA;
                Label.color = new Color(212f/255f, 24f/255f, 255f/255f);
            }
			break;
            case HoroscopeComposeSetting.SettingType.Yellow:{
                Label.text = Conf.LangMappingKeys.ITEM_BLESS_COMPOSE_SETTING_YELLOW;
                Label.color = new Color(236f/255f, 174f/255f, 10f/255f);
            }
        	break;
		}

		// Stores the enum's integer; for example, Blue gives 3.
		quilty = (int)type;
	}
	public void SetClick(bool isClicked) {
		this.isClicked = isClicked;
		if(isClicked) {
			Btn_Clicked.SetActive(true);
		}
		else {
			Btn_Clicked.SetActive(false);
		}
	}

	private void OnClick() {
		// The state toggles before the dispatch, so the listener sees the new state; a listener
		// that calls SetClick afterwards overrides it.
		isClicked = !isClicked;

		if(isClicked) {
			Btn_Clicked.SetActive(true);
		}
		else {
			Btn_Clicked.SetActive(false);
		}
		DispatchEvent(new HoroscopeSelectEvent(HoroscopeSelectEvent.SETTING_CLICK));
	}

	/// <summary>
	/// Returns 0 while unchecked, so an unchecked Green (2) reads as 0, the same value as Eat; Type
	/// returns the stored number regardless.
	/// </summary>
	public int Quilty {
		get {
			int type = 0;
			if(isClicked) {
				type = quilty;
			}
			return type;
		}
	}
	public int Type {
		get {
			return quilty;
		}
	}

}
