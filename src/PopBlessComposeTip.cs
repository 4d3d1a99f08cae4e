/*
 * Shows the confirmation before composing blessing items and reports the choice. The VIP overload
 * only sets fixed texts and clears both guids. The two-item overload builds a message that names
 * which item absorbs which and how much experience is gained, with each name wrapped in colour
 * markup for its quality. onClickOK dispatches VIP_COMPOSE or COMPOSE depending on which init ran
 * last. UsedGuid and TargetGuid let the listener build the request.
 */
using UnityEngine;
using Conf;

public class PopBlessComposeTip : NewEventDispatcher {
	
	public UILabel LabTitle;
	public UILabel LabMsg;

	private bool isVip;

	private string usedGuid = string.Empty;
	private string targetGuid = string.Empty;

	public void init(int quailty) {
		LabTitle.text = Conf.LangMappingKeys.MSG_BLESS_COMPOSE_TIP_TITLE;
		LabMsg.text = Conf.LangMappingKeys.MSG_BLESS_VIP_COMPOSE_TIP_MSG;

		usedGuid = string.Empty;
		targetGuid = string.Empty;

		isVip = true;
	}

	public void init(BlessingItemData used, BlessingItemData target) {
		usedGuid = used.item_guid;
		targetGuid = target.item_guid;

		Conf.BaseConf<Conf.CnfBlessingExpManager>.Instance.GetConfig();

		Conf.BlessingData usedConf = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(used.item_code);
		Conf.BlessingData targetConf = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(target.item_code);

		string usedName = getItemName(usedConf);
		string targetName = getItemName(targetConf);

		int usedExp = getExp(used);
		int targetExp = getExp(target);
		// Equal quality counts as the target absorbing the used item, so the message lists the
		// target first with the used item's experience. Otherwise the roles and the experience
		// shown swap.
		if(isTargetEatUsed(used, target)) {
			LabMsg.text = string.Format(Conf.LangMappingKeys.MSG_BLESS_COMPOSE_TIP_MSG, targetName, usedName, usedExp);
		}
		else {
			LabMsg.text = string.Format(Conf.LangMappingKeys.MSG_BLESS_COMPOSE_TIP_MSG, usedName, targetName, targetExp);
		}

		LabTitle.text = Conf.LangMappingKeys.MSG_BLESS_COMPOSE_TIP_TITLE;
		isVip = false;
	}

	private bool isTargetEatUsed(BlessingItemData usedData, BlessingItemData targetData) {
		bool isEat = false;
		if(targetData.quality >= usedData.quality) {
			isEat = true;
		}
		else if(targetData.quality < usedData.quality) {
			isEat = false;
		}
		return isEat;
	}

	private string getItemName(Conf.BlessingData data) {
		string itemName = LangMappingKeys.GetString("BS_Name_"+data.ID);
		int quaility = (int)data.quality;
		string color = getColor(quaility);
		// Builds NGUI colour markup: white brackets around the name, the name in its quality
		// colour, and white restored after the name.
		itemName = "[FFFFFF][" + color + itemName + "[FFFFFF]]";
		return itemName;
	}

	private int getExp(BlessingItemData data) {
		int exp = 0;
		// Reads the field LV_EAT_<level> by reflection and adds the item's own accumulated exp;
		// for example, level 3 reads LV_EAT_3. A level without such a field makes GetField return
		// null, and the read then throws.
		Conf.BlessingExpData bExp = BaseConf<BleesingConfigManager>.Instance.GetExpData((int)data.quality);
		System.Type type = bExp.GetType();
		System.Reflection.FieldInfo fieldInfo = type.GetField("LV_EAT_"+data.level);
		exp = (int)fieldInfo.GetValue(bExp) + (int)data.exp;
		return exp;
	}

	private string getColor(int quality) {
		string color = "[000000]";
		Color c = BlessingUI.GetBlessingColor(quality);
		string red = getColorToOX(c.r);
		string green = getColorToOX(c.g);
		string blue = getColorToOX(c.b);
		
		color = "[" + red+green+blue + "]";
		
		return color;
	}
	private string getColorToOX(float rgb) {
		// Converts a 0..1 channel to two uppercase hex digits, truncating; for example, 0.5 gives
		// 127, which becomes 7F.
		int rgb255 = (int)(rgb*255f);
		string ox = (rgb255==0)?"00":rgb255.ToString("X2");
		return ox;
	}
	public void Clear() {
		Destroy(this.gameObject);
	}
	public void onClickOK() {
		if(isVip) {
			DispatchEvent(new HoroscopeItemEvent(HoroscopeItemEvent.VIP_COMPOSE));
		}
		else {
			DispatchEvent(new HoroscopeItemEvent(HoroscopeItemEvent.COMPOSE));
		}
	}
	public void onClickCancel() {
		DispatchEvent(new HoroscopeItemEvent(HoroscopeItemEvent.CLOSE));
	}

	public string UsedGuid {
		get {
			return usedGuid;
		}
	}
	public string TargetGuid {
		get {
			return targetGuid;
		}
	}
}
