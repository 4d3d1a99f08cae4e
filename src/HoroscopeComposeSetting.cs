/*
 * Builds and manages the compose quality settings. init instantiates one HoroscopeComposeSelect
 * per listed SettingType and subscribes to each. A click on any option is routed back here, so
 * that only the clicked option stays checked and its value becomes MaxQuality. SetQuality re-syncs
 * the checks from outside, and Clear unsubscribes and destroys the options. init must run before
 * SetQuality, Clear or any click.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HoroscopeComposeSetting : NewEventDispatcher {

	public enum SettingType { Eat = 0, White = 1, Green = 2, Blue = 3, Purple = 4, Yellow = 5}

	public UILabel Title;
	public UISprite TitleBG;
	public HoroscopeComposeSelect SelectPrefab;
	public Transform SelectPanel;
    
	private List<HoroscopeComposeSelect> listSelects;
	private int maxQuality;

	public void init(int maxQuality) {
		this.maxQuality = maxQuality;
		listSelects = new List<HoroscopeComposeSelect>();

		Array values = Enum.GetValues(typeof(SettingType));
		// Walks the enum from its last value down and stops before index 1. With the six values
		// here it creates Yellow, Purple, Blue and Green in that order; Eat and White get no
		// option.
		for(int i = values.Length-1; i > 1; i--) {
			SettingType type = (SettingType)values.GetValue(i);
			if(type < SettingType.White)break;
			HoroscopeComposeSelect select = GameObject.Instantiate<HoroscopeComposeSelect>(SelectPrefab);
			select.transform.SetParent(SelectPanel);
			select.transform.localScale = Vector3.one;
			select.transform.localPosition = Vector3.zero;
			select.init(type);

			// The option whose type equals the passed number starts checked; if none matches, all
			// options start unchecked.
			if(type == (SettingType)maxQuality) {
				select.SetClick(true);
			}
			else {
				select.SetClick(false);
			}
			select.AddEventListener(HoroscopeSelectEvent.SETTING_CLICK, onClickSelectHandler);
			this.listSelects.Add(select);
		}

		Title.text = Conf.LangMappingKeys.MSG_BLESS_COMPOSE_SETTING;
	}

	public void SetQuality(int maxQuality) {
		this.maxQuality = maxQuality;
		foreach(HoroscopeComposeSelect select in listSelects){
			if(select.Type == maxQuality) {
				select.SetClick(true);
			}
			else {
				select.SetClick(false);
			}
		}
	}

	private void onClickSelectHandler(NewBaseEvent evt){
		HoroscopeComposeSelect select = evt.target as HoroscopeComposeSelect;

		foreach(HoroscopeComposeSelect item in listSelects){
			if(select == item) {
				item.SetClick(true);
				// Quilty is read after SetClick(true), so it is the option's type and never the 0
				// of an unchecked option.
				maxQuality = item.Quilty;
			}
			else {
				item.SetClick(false);
			}
		}
	}

	public void Clear(){
		foreach(HoroscopeComposeSelect select in listSelects){
			select.RemoveEventListener(HoroscopeSelectEvent.SETTING_CLICK, onClickSelectHandler);
			Destroy(select.gameObject);
		}
		listSelects = null;
	}
	private void OnCloseClick() {
		DispatchEvent(new HoroscopeSelectEvent(HoroscopeSelectEvent.CLOSE_SETTING));
	}
	public int MaxQuality {
		get {
			return maxQuality;
		}
	}
}
