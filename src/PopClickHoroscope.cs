/*
 * Action pop-up for a clicked HoroscopeItem. init shows the sell button, and also the pick-up
 * button when the item's quality may go to the bag. It then fills a quality-coloured description.
 * The buttons and the background dispatch SELL, PICK_UP or CLICK_BG.
 */
using UnityEngine;
using System;
using Conf;

public class PopClickHoroscope : NewEventDispatcher {

	public UILabel txtInfo;
	public GameObject BtnSell;
	public GameObject BtnPickUp;

	private HoroscopeItem item;


	private Vector3 BtnSellPos;
	public void init(HoroscopeItem item) {
		this.item = item;
		// The sell button's home position is captured only while pick-up is visible, so centring
		// it at x 0 never overwrites the saved spot. A later init that shows pick-up restores that
		// position.
		if(BtnPickUp.activeSelf){
			BtnSellPos = BtnSell.transform.localPosition;
		}
		if(item.Data == null || !BlessingItemManager.Instance.CanToBag((int)item.Data.quality) ) {
			BtnPickUp.SetActive(false);
			Vector3 pos = BtnSellPos;
			pos.x = 0;
			BtnSell.transform.localPosition = pos;
		}else{
			BtnPickUp.SetActive(true);
			BtnSell.transform.localPosition = BtnSellPos;
		}
		if(item.Data != null) {
			BlessingItemData data = item.Data;
			txtInfo.color = BlessingUI.GetBlessingColor((int)data.quality);
			Conf.BlessingData confData = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(data.item_code);

			string str = LangMappingKeys.GetString("BS_Info_"+confData.ID);
			// Type 3 items describe their base exp (LV_EAT_1 of the quality's exp table) rather
			// than a per-level value.
			if((int)confData.type == 3){
				Conf.BlessingExpData exp = BaseConf<BleesingConfigManager>.Instance.GetExpData((int)data.quality);

				System.Type type_Exp = exp.GetType();
				System.Reflection.FieldInfo fieldInfo_Exp_eat = type_Exp.GetField("LV_EAT_1");
				int baseExp = (int)fieldInfo_Exp_eat.GetValue(exp);
				txtInfo.text = string.Format(str, baseExp);
			}else{
				txtInfo.text = string.Format(str, confData.GetLevelVal((int)data.level));
			}
		}
	}

	private void OnClickBG() {
		DispatchEvent(new HoroscopeItemEvent(HoroscopeItemEvent.CLICK_BG));
	}
	private void onClickSell() {
		DispatchEvent(new HoroscopeItemEvent(HoroscopeItemEvent.SELL));
	}
	private void onClickPickUp() {
		DispatchEvent(new HoroscopeItemEvent(HoroscopeItemEvent.PICK_UP));
	}

	public HoroscopeItem Item {
		get {
			return item;
		}
	}
}
