/*
 * Fills the info pop-up for one blessing item from two configs read by reflection. The quality's
 * exp table gives the level cap (field LV_<level>) and the base exp (LV_EAT_1). The item config
 * gives the per-level effect value (field lv_<level>). Items of config type 3 show the base exp in
 * their description instead.
 */
using UnityEngine;
using Conf;

public class PopBlessItemInfo : MonoBehaviour {

	public UILabel TxtInfo;

	public UILabel TxtExp;
	public UILabel TxtBaseExp;

	public void SetInfo(BlessingItemData data) {
		Conf.BlessingData confData = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(data.item_code);
		
		System.Type type_HB = confData.GetType();
		
		Conf.BlessingExpData exp = BaseConf<BleesingConfigManager>.Instance.GetExpData((int)data.quality);

		System.Type type_Exp = exp.GetType();
		System.Reflection.FieldInfo fieldInfo_Exp = type_Exp.GetField("LV_"+data.level);
		int maxExp = (int)fieldInfo_Exp.GetValue(exp);

		System.Reflection.FieldInfo fieldInfo_Exp_eat = type_Exp.GetField("LV_EAT_1");
		int baseExp = (int)fieldInfo_Exp_eat.GetValue(exp);

		// Shows current exp against this level's cap; for example, EXP. 40 / 100.
		TxtExp.text = "EXP. "+data.exp+" / "+maxExp;
		TxtBaseExp.text = LangMappingKeys.GetString("BS_BASE_EXP")+baseExp;
		

		string str = LangMappingKeys.GetString("BS_Info_"+confData.ID);
		if((int)confData.type == 3){
			TxtInfo.text = string.Format(str, baseExp);
		}else{
			System.Reflection.FieldInfo fieldInfo_HB_value = type_HB.GetField("lv_"+data.level);
			
			string value = fieldInfo_HB_value.GetValue(confData).ToString();
			TxtInfo.text = string.Format(str, value);
		}
	}
	public void ClearInfo() {
		TxtExp.text = string.Empty;
		TxtInfo.text = string.Empty;
	}
}
