/*
 * Loads HeroSkillAssets from Resources on first access and indexes battleEffectConfList by alias
 * in a static dictionary. Both lookups fall back to the WOEObjectID.ID_None entry when a hero has
 * none.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
public class HeroSkillAssets:ScriptableObject{
	public const string RES_NAME = "HeroSkillAssets";
	static Dictionary<WOEObjectID, BattleEffectConf> confDic;
	public List<BattleEffectConf> battleEffectConfList;
	private static HeroSkillAssets sInstance = null;

	public static HeroSkillAssets Instance
	{
		get{
			if (null == sInstance){
				sInstance = Resources.Load(RES_NAME) as HeroSkillAssets;
				sInstance.InitDic ();
			}
			return sInstance;
		}
	}

	void InitDic(){
		confDic = new Dictionary<WOEObjectID, BattleEffectConf> ();
		foreach (BattleEffectConf bec in battleEffectConfList) {
			// Indexer assignment means that when two entries share an alias, the later one in the
			// list wins.
			confDic [bec.alias] = bec;
		}
	}

	public SkillEffectConf GetSkillConf(WOEObjectID hero){
		BattleEffectConf conf = null;
		if (confDic.ContainsKey (hero)) {
			conf=confDic[hero];
		}
		// An unknown hero gets the ID_None entry. If that entry is missing as well, the dictionary
		// indexer throws KeyNotFoundException.
		if (conf == null) {
			conf = confDic [WOEObjectID.ID_None];
		}
		SkillEffectConf tempCoof = null;
		// Any exception raised while reading skillEffect is swallowed and null is returned.
		try{
			tempCoof = conf.skillEffect;
		}catch(System.Exception){
			
		}
		return tempCoof;
	}

	public BattleEffectConf GetHeroConf(WOEObjectID hero){
		BattleEffectConf conf = null;
		if (confDic.ContainsKey (hero)) {
			conf = confDic [hero];
		}
		if (conf == null) {
			conf = confDic [WOEObjectID.ID_None];
		}
		return conf;
	}

}
/// <summary>
/// Serializable so that the list can be filled in the asset.
/// </summary>
[Serializable]
public class BattleEffectConf{
	public WOEObjectID alias;
	public SkillEffectConf skillEffect;
	public string effectName=string.Empty;
}
[Serializable]
public class SkillEffectConf{
	public BaseParticleControl SkillEffect;
}
